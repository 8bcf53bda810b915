using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataConvert1
{
	/// <summary>
	/// Lists the isothermal ranges of a data set, one row each, so the user can choose which of
	/// them feed the time drift fit and which the temperature shift fit.
	/// </summary>
	public class IsothermSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button DoneButton;

		private ExperimentalData.DSCData expData;
		private int numberOfIsothermalRanges;
		private int[] startRange;
		private int[] endRange;
		private double[] tempOfRange;
		private bool[] tempChecked;
		private bool[] timeChecked;

		/// <summary>
		/// Row i feeds index i of TimeChecked and TempChecked.
		/// </summary>
		private System.Windows.Forms.CheckBox[] TimeCheckBox;
		private System.Windows.Forms.CheckBox[] TempCheckBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IsothermSelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ExperimentalData.DSCData ExpData
		{
			set { this.expData = value; }
			get { return expData; }
		}

		public int[] StartRange
		{
			set { this.startRange = value; }
			get { return startRange; }
		}

		public int[] EndRange
		{
			set { this.endRange = value; }
			get { return endRange; }
		}

		public double[] TempOfRange
		{
			set { this.tempOfRange = value; }
			get { return tempOfRange; }
		}

		public bool[] TempChecked
		{
			set { this.tempChecked = value; }
			get { return tempChecked; }
		}

		public bool[] TimeChecked
		{
			set { this.timeChecked = value; }
			get { return timeChecked; }
		}

		public int NumberOfIsothermalRanges
		{
			// Builds one row per range from ExpData, StartRange, EndRange and TempOfRange, so
			// those are set first. Every row starts ticked, and so do both arrays.
			set
			{
				this.numberOfIsothermalRanges = value;
				tempChecked = new bool[numberOfIsothermalRanges];
				timeChecked = new bool[numberOfIsothermalRanges];
				TimeCheckBox = new System.Windows.Forms.CheckBox[numberOfIsothermalRanges];
				TempCheckBox = new System.Windows.Forms.CheckBox[numberOfIsothermalRanges];
				Control[] ctrls = new Control[3*numberOfIsothermalRanges];

				for (int i = 0; i < numberOfIsothermalRanges; ++i)
				{
					Label rangeLabel = new System.Windows.Forms.Label();
					rangeLabel.Location = new System.Drawing.Point(8, 48 + i*24);
					rangeLabel.Size = new System.Drawing.Size(312, 20);
					rangeLabel.Text = "Range " + i.ToString() + ": " + tempOfRange[i].ToString("F2") + " C, from " +
						expData.Time[startRange[i]].ToString("F1") + " to " + expData.Time[endRange[i]].ToString("F1") + " s";
					ctrls[3*i] = rangeLabel;

					TimeCheckBox[i] = new System.Windows.Forms.CheckBox();
					TimeCheckBox[i].Location = new System.Drawing.Point(336, 48 + i*24);
					TimeCheckBox[i].Size = new System.Drawing.Size(16, 20);
					TimeCheckBox[i].Checked = true;
					ctrls[3*i + 1] = TimeCheckBox[i];

					TempCheckBox[i] = new System.Windows.Forms.CheckBox();
					TempCheckBox[i].Location = new System.Drawing.Point(400, 48 + i*24);
					TempCheckBox[i].Size = new System.Drawing.Size(16, 20);
					TempCheckBox[i].Checked = true;
					ctrls[3*i + 2] = TempCheckBox[i];

					tempChecked[i] = true;
					timeChecked[i] = true;
				}

				DoneButton.Location = new System.Drawing.Point(360, 56 + numberOfIsothermalRanges*24);
				this.ClientSize = new System.Drawing.Size(456, 88 + numberOfIsothermalRanges*24);
				this.Controls.AddRange(ctrls);
			}
			get { return numberOfIsothermalRanges; }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TitleLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.DoneButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// TitleLabel
			//
			this.TitleLabel.Location = new System.Drawing.Point(8, 8);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(440, 16);
			this.TitleLabel.TabIndex = 1;
			this.TitleLabel.Text = "Each fit is a line through the ends of the ticked ranges: tick two or more.";
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Isothermal range";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(320, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Time drift";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(384, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Temp shift";
			//
			// DoneButton
			//
			this.DoneButton.Location = new System.Drawing.Point(360, 56);
			this.DoneButton.Name = "DoneButton";
			this.DoneButton.TabIndex = 5;
			this.DoneButton.Text = "Adjust";
			this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
			//
			// IsothermSelector
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 88);
			this.Controls.Add(this.DoneButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TitleLabel);
			this.Name = "IsothermSelector";
			this.Text = "Isothermal ranges";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Stores the ticks of every row, then closes; callers read TimeChecked and TempChecked
		/// after ShowDialog returns.
		/// </summary>
		private void DoneButton_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < numberOfIsothermalRanges; ++i)
			{
				this.timeChecked[i] = this.TimeCheckBox[i].Checked;
				this.tempChecked[i] = this.TempCheckBox[i].Checked;
			}
			this.Close();
		}
	}
}
