/*
 * Holds one row of settings for a calibration file: a file name, a flag for restricting to a
 * temperature range, the range's bounds, and cooling and heating flags. Each change handler copies
 * its control's current value into a backing field, and the public properties return those fields,
 * so a caller reads the row after the user has edited it. Setting a property does not change what
 * the controls show, except Title, which also relabels the row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataDataAdjuster
{
	/// <summary>
	/// Summary description for GetCpCalibrationFileAndConditionsControl.
	/// </summary>
	public class GetCpCalibrationFileAndConditionsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox ExtractRangeCheckBox;
		private System.Windows.Forms.TextBox MinTempTextBox;
		private System.Windows.Forms.TextBox MaxTempTextBox;

		/// <summary>
		/// These start at null, false and 0 and change only when a handler fires or a property is
		/// set; fileName stays null until the name box's text changes, because its initial text is
		/// assigned before its handler is attached.
		/// </summary>
		private string fileName;
		private string title;
		private bool useRange;
		private double tempMin;
		private double tempMax;

		private bool useCooling;
		private bool useHeating;
		private System.Windows.Forms.CheckBox UseCoolingRangeCheckBox;
		private System.Windows.Forms.CheckBox UseHeatingRangeCheckBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string Title
		{
			set {this.title = value; this.label1.Text = title;}
			get { return title;}
		}

		public string FileName
		{
			set {this.fileName = value;}
			get { return fileName;}
		}

		public bool UseRange
		{
			set {this.useRange = value;}
			get { return useRange;}
		}

		public bool UseCooling
		{
			set{ this.useCooling = value;}
			get{ return useCooling;}
		}

		public bool UseHeating
		{
			set{ this.useHeating = value;}
			get{ return useHeating;}
		}

		public double TempMax
		{
			set {this.tempMax = value;}
			get {return tempMax;}
		}

		public double TempMin
		{
			set {this.tempMin = value;}
			get {return tempMin;}
		}

		public GetCpCalibrationFileAndConditionsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FileNameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ExtractRangeCheckBox = new System.Windows.Forms.CheckBox();
			this.MinTempTextBox = new System.Windows.Forms.TextBox();
			this.MaxTempTextBox = new System.Windows.Forms.TextBox();
			this.UseCoolingRangeCheckBox = new System.Windows.Forms.CheckBox();
			this.UseHeatingRangeCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// FileNameTextBox
			// 
			this.FileNameTextBox.Location = new System.Drawing.Point(80, 8);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.Size = new System.Drawing.Size(184, 20);
			this.FileNameTextBox.TabIndex = 0;
			this.FileNameTextBox.Text = "File Name";
			this.FileNameTextBox.TextChanged += new System.EventHandler(this.FileNameTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Cp file:";
			// 
			// ExtractRangeCheckBox
			// 
			this.ExtractRangeCheckBox.Location = new System.Drawing.Point(288, 8);
			this.ExtractRangeCheckBox.Name = "ExtractRangeCheckBox";
			this.ExtractRangeCheckBox.Size = new System.Drawing.Size(16, 24);
			this.ExtractRangeCheckBox.TabIndex = 2;
			this.ExtractRangeCheckBox.Text = "checkBox1";
			this.ExtractRangeCheckBox.CheckedChanged += new System.EventHandler(this.ExtractRangeCheckBox_CheckedChanged);
			// 
			// MinTempTextBox
			// 
			this.MinTempTextBox.Location = new System.Drawing.Point(320, 8);
			this.MinTempTextBox.Name = "MinTempTextBox";
			this.MinTempTextBox.Size = new System.Drawing.Size(64, 20);
			this.MinTempTextBox.TabIndex = 3;
			this.MinTempTextBox.Text = "0";
			this.MinTempTextBox.TextChanged += new System.EventHandler(this.MinTempTextBox_TextChanged);
			// 
			// MaxTempTextBox
			// 
			this.MaxTempTextBox.Location = new System.Drawing.Point(392, 8);
			this.MaxTempTextBox.Name = "MaxTempTextBox";
			this.MaxTempTextBox.Size = new System.Drawing.Size(64, 20);
			this.MaxTempTextBox.TabIndex = 4;
			this.MaxTempTextBox.Text = "0";
			this.MaxTempTextBox.TextChanged += new System.EventHandler(this.MaxTempTextBox_TextChanged);
			// 
			// UseCoolingRangeCheckBox
			// 
			this.UseCoolingRangeCheckBox.Location = new System.Drawing.Point(472, 8);
			this.UseCoolingRangeCheckBox.Name = "UseCoolingRangeCheckBox";
			this.UseCoolingRangeCheckBox.Size = new System.Drawing.Size(16, 24);
			this.UseCoolingRangeCheckBox.TabIndex = 5;
			this.UseCoolingRangeCheckBox.Text = "checkBox1";
			this.UseCoolingRangeCheckBox.CheckedChanged += new System.EventHandler(this.UseCoolingRangeCheckBox_CheckedChanged);
			// 
			// UseHeatingRangeCheckBox
			// 
			this.UseHeatingRangeCheckBox.Location = new System.Drawing.Point(512, 8);
			this.UseHeatingRangeCheckBox.Name = "UseHeatingRangeCheckBox";
			this.UseHeatingRangeCheckBox.Size = new System.Drawing.Size(16, 24);
			this.UseHeatingRangeCheckBox.TabIndex = 6;
			this.UseHeatingRangeCheckBox.Text = "checkBox1";
			this.UseHeatingRangeCheckBox.CheckedChanged += new System.EventHandler(this.UseHeatingRangeCheckBox_CheckedChanged);
			// 
			// GetCpCalibrationFileAndConditionsControl
			// 
			this.Controls.Add(this.UseHeatingRangeCheckBox);
			this.Controls.Add(this.UseCoolingRangeCheckBox);
			this.Controls.Add(this.MaxTempTextBox);
			this.Controls.Add(this.MinTempTextBox);
			this.Controls.Add(this.ExtractRangeCheckBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.FileNameTextBox);
			this.Name = "GetCpCalibrationFileAndConditionsControl";
			this.Size = new System.Drawing.Size(544, 32);
			this.ResumeLayout(false);

		}
		#endregion

		private void FileNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			this.fileName = this.FileNameTextBox.Text;
		}

		private void ExtractRangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UseRange = this.ExtractRangeCheckBox.Checked;
		}

		/// <summary>
		/// Text that does not parse leaves TempMin at its last parsed value; e.g. typing "-5" first
		/// sees "-", which fails and keeps 0, then "-5", which sets -5.
		/// </summary>
		private void MinTempTextBox_TextChanged(object sender, System.EventArgs e)
		{
			double value;
			if (double.TryParse(this.MinTempTextBox.Text, out value))
				this.TempMin = value;
		}

		/// <summary>
		/// As with the minimum, only text that parses updates TempMax.
		/// </summary>
		private void MaxTempTextBox_TextChanged(object sender, System.EventArgs e)
		{
			double value;
			if (double.TryParse(this.MaxTempTextBox.Text, out value))
				this.TempMax = value;
		}

		private void UseCoolingRangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UseCooling = this.UseCoolingRangeCheckBox.Checked;
		}

		private void UseHeatingRangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UseHeating = this.UseHeatingRangeCheckBox.Checked;
		}
	}
}
