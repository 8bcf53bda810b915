/*
 * Loads up to four DSC measurement sets (baseline, sapphire, unsubtracted sample and subtracted
 * sample), corrects their working copies step by step, plots them and writes the results to files.
 * Each loaded set is kept unchanged as an original, and ResetData rebuilds a working copy from it
 * by scaling time and computing the temperature rate. The correction buttons, or "Do all
 * adjustments" in a fixed order, change only the working copies of sets whose Adjust box is
 * ticked, using index 1 of each pair as scratch. The dataTypesRead flags gate every step, and
 * corrections pile up on the working copies until Reset Data or a new load rebuilds them. Save
 * divides heat flow by mass for every set except the baseline before writing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using MNEdit;

namespace DataConvert1
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.TextBox NewFileNameTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox NumberOfDataTextBox;
		private System.Windows.Forms.Button GetDataButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button ResetDataButton;
		private System.Windows.Forms.Button ZeroStartTimeButton;
		private System.Windows.Forms.TextBox MultiplyTimeByTextBox;
		private System.Windows.Forms.Button FindConstantTempRangesButton;
		/// <summary>
		/// Each original is the set exactly as the load dialog returned it and is never modified
		/// here; plots of original data and every ResetData call read from these.
		/// </summary>
		private ExperimentalData.DSCData originalExpData;    // This is the original data
		/// <summary>
		/// Index 0 of each pair is the working copy that corrections change and that plots and
		/// saves read; index 1 is scratch, where a result is built before being copied back into
		/// index 0 or divided by mass for saving.
		/// </summary>
		private ExperimentalData.DSCData[] expData = new ExperimentalData.DSCData[2];
		private ExperimentalData.DSCData originalSapphireExpData;    // This is the original data
		private ExperimentalData.DSCData[] sapphireExpData = new ExperimentalData.DSCData[2];
		private ExperimentalData.DSCData originalSapphireTheoreticalData;    // This is the original data
		private ExperimentalData.DSCData[] sapphireTheoreticalData = new ExperimentalData.DSCData[2];
		private ExperimentalData.DSCData originalBaselineExpData;    // This is the original data
		private ExperimentalData.DSCData[] baselineExpData = new ExperimentalData.DSCData[2];
		private ExperimentalData.DSCData originalSubtractedExpData;    // This is the original data
		private ExperimentalData.DSCData[] subtractedExpData = new ExperimentalData.DSCData[2];
		/// <summary>
		/// True plots time on the x axis and false plots temperature; the button only flips it, so
		/// it takes effect on the next plot.
		/// </summary>
		private bool xTimeTempToggle;
		private System.Windows.Forms.Button PlotAllButton;
		private System.Windows.Forms.CheckBox PlotBaselineCheckBox;
		private System.Windows.Forms.Button PlotOriginalDataButton;
		private System.Windows.Forms.CheckBox PlotSapphireCheckBox;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.CheckBox PlotUnsubtractedCheckBox;
		private System.Windows.Forms.CheckBox PlotSubtractedCheckBox;
		private System.Windows.Forms.CheckBox AdjustDataBaselineCheckBox;
		private System.Windows.Forms.CheckBox AdjustDataSapphireCheckBox;
		private System.Windows.Forms.CheckBox AdjustDataUnsubtractedCheckBox;
		private System.Windows.Forms.CheckBox AdjustDataSubtractedCheckBox;
		private System.Windows.Forms.Button XTimeTempButton;
		private System.Windows.Forms.Button SubtractBaselineButton;
		private System.Windows.Forms.Button SapphireCorrectionButton;
		private System.Windows.Forms.Button AdjustAllButton;
		private System.Windows.Forms.Button PlotModifiedDataButton;
		private System.Windows.Forms.TextBox PlotMagnificationTextBox;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.CheckBox UseSmoothThetaDotCheckBox;
		private System.Windows.Forms.CheckBox UseSmoothTempCheckBox;
		private System.Windows.Forms.TextBox SmoothTempMaxChangeTextBox;
		private System.Windows.Forms.TextBox SmoothTempMaxRateTextBox;
		private System.Windows.Forms.TextBox SmoothTempMinTimeTextBox;
		private System.Windows.Forms.TextBox SmoothTempMinPointsTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox SmoothTempRateMinPointsTextBox;
		private System.Windows.Forms.TextBox SmoothTempRateMinTimeTextBox;
		private System.Windows.Forms.TextBox SmoothTempRateMaxRateTextBox;
		private System.Windows.Forms.TextBox SmoothTempRateMaxChangeTextBox;
		private System.Windows.Forms.Button SmoothConstantTempRateRangesButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.CheckBox PlotSapphireTheoreticalCheckBox;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckedListBox TemperatureRateCalculationCheckedListBox;
		/// <summary>
		/// One flag per DSCData.DataTypes name, indexed by casting the enum value to int, so every
		/// enum value must be below the number of names; a set is used anywhere in the form only
		/// while its flag is true.
		/// </summary>
		bool[] dataTypesRead;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox NPointRegressionTextBox;
		private System.Windows.Forms.TextBox WeightFor5PointRegression0TextBox;
		private System.Windows.Forms.TextBox WeightFor5PointRegression1TextBox;
		private System.Windows.Forms.TextBox WeightFor5PointRegression2TextBox;
		private System.Windows.Forms.TextBox WeightFor5PointRegression3TextBox;
		private System.Windows.Forms.TextBox WeightFor5PointRegression4TextBox;
		private System.Windows.Forms.CheckBox PlotInNewWindowCheckBox;
		private System.Windows.Forms.PictureBox PlotPictureBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Temperature-rate method titles in the order ResetData tests them; it indexes entries 0
		/// to 9, so DSCData must supply at least ten.
		/// </summary>
		string[] tempRateTitles;
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The flag array is sized from the enum so that it can be handed to the load dialog
			// and indexed there with the same casts.
			string[] dtNames = System.Enum.GetNames(typeof(ExperimentalData.DSCData.DataTypes));
			dataTypesRead = new bool[dtNames.Length];

			// Placeholder sets keep every slot non-null before any load; loading replaces index 0
			// through ResetData, and the steps that build results replace index 1.
			expData[0] = new ExperimentalData.DSCData();
			expData[1] = new ExperimentalData.DSCData();

			baselineExpData[0] = new ExperimentalData.DSCData();
			baselineExpData[1] = new ExperimentalData.DSCData();

			sapphireExpData[0] = new ExperimentalData.DSCData();
			sapphireExpData[1] = new ExperimentalData.DSCData();

			sapphireTheoreticalData[0] = new ExperimentalData.DSCData();
			sapphireTheoreticalData[1] = new ExperimentalData.DSCData();

			subtractedExpData[0] = new ExperimentalData.DSCData();
			subtractedExpData[1] = new ExperimentalData.DSCData();

			xTimeTempToggle = true;
			this.XTimeTempButton.Text = "x-Time";

			// Setup Temp Rate Calculations CheckedListBox
			tempRateTitles = expData[0].TemperatureRateCalculationTitles();
			// The list items are replaced with the titles from DSCData, so the checked items are
			// the same strings that ResetData looks up with Contains.
			this.TemperatureRateCalculationCheckedListBox.Items.Clear();
			this.TemperatureRateCalculationCheckedListBox.Items.AddRange(tempRateTitles);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when disposing is true; the base call always
			// runs so the form releases its own handle.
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
			this.label1 = new System.Windows.Forms.Label();
			this.FileNameTextBox = new System.Windows.Forms.TextBox();
			this.NewFileNameTextBox = new System.Windows.Forms.TextBox();
			this.NumberOfDataTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.GetDataButton = new System.Windows.Forms.Button();
			this.PlotAllButton = new System.Windows.Forms.Button();
			this.SaveButton = new System.Windows.Forms.Button();
			this.MultiplyTimeByTextBox = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ResetDataButton = new System.Windows.Forms.Button();
			this.ZeroStartTimeButton = new System.Windows.Forms.Button();
			this.PlotBaselineCheckBox = new System.Windows.Forms.CheckBox();
			this.FindConstantTempRangesButton = new System.Windows.Forms.Button();
			this.PlotOriginalDataButton = new System.Windows.Forms.Button();
			this.PlotSapphireCheckBox = new System.Windows.Forms.CheckBox();
			this.PlotUnsubtractedCheckBox = new System.Windows.Forms.CheckBox();
			this.PlotSubtractedCheckBox = new System.Windows.Forms.CheckBox();
			this.label19 = new System.Windows.Forms.Label();
			this.PlotModifiedDataButton = new System.Windows.Forms.Button();
			this.SubtractBaselineButton = new System.Windows.Forms.Button();
			this.XTimeTempButton = new System.Windows.Forms.Button();
			this.label21 = new System.Windows.Forms.Label();
			this.AdjustDataBaselineCheckBox = new System.Windows.Forms.CheckBox();
			this.AdjustDataSapphireCheckBox = new System.Windows.Forms.CheckBox();
			this.AdjustDataUnsubtractedCheckBox = new System.Windows.Forms.CheckBox();
			this.AdjustDataSubtractedCheckBox = new System.Windows.Forms.CheckBox();
			this.SapphireCorrectionButton = new System.Windows.Forms.Button();
			this.AdjustAllButton = new System.Windows.Forms.Button();
			this.PlotMagnificationTextBox = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.UseSmoothThetaDotCheckBox = new System.Windows.Forms.CheckBox();
			this.UseSmoothTempCheckBox = new System.Windows.Forms.CheckBox();
			this.SmoothTempMaxChangeTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempMaxRateTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempMinTimeTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempMinPointsTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.SmoothTempRateMinPointsTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempRateMinTimeTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempRateMaxRateTextBox = new System.Windows.Forms.TextBox();
			this.SmoothTempRateMaxChangeTextBox = new System.Windows.Forms.TextBox();
			this.SmoothConstantTempRateRangesButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.PlotSapphireTheoreticalCheckBox = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.TemperatureRateCalculationCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.NPointRegressionTextBox = new System.Windows.Forms.TextBox();
			this.WeightFor5PointRegression0TextBox = new System.Windows.Forms.TextBox();
			this.WeightFor5PointRegression1TextBox = new System.Windows.Forms.TextBox();
			this.WeightFor5PointRegression2TextBox = new System.Windows.Forms.TextBox();
			this.WeightFor5PointRegression3TextBox = new System.Windows.Forms.TextBox();
			this.WeightFor5PointRegression4TextBox = new System.Windows.Forms.TextBox();
			this.PlotPictureBox = new System.Windows.Forms.PictureBox();
			this.PlotInNewWindowCheckBox = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "File name";
			// 
			// FileNameTextBox
			// 
			this.FileNameTextBox.Location = new System.Drawing.Point(120, 8);
			this.FileNameTextBox.Name = "FileNameTextBox";
			this.FileNameTextBox.Size = new System.Drawing.Size(168, 20);
			this.FileNameTextBox.TabIndex = 0;
			this.FileNameTextBox.Text = "isot 215.csv";
			// 
			// NewFileNameTextBox
			// 
			this.NewFileNameTextBox.Location = new System.Drawing.Point(120, 32);
			this.NewFileNameTextBox.Name = "NewFileNameTextBox";
			this.NewFileNameTextBox.Size = new System.Drawing.Size(168, 20);
			this.NewFileNameTextBox.TabIndex = 1;
			this.NewFileNameTextBox.Text = "isot 215.csv";
			// 
			// NumberOfDataTextBox
			// 
			this.NumberOfDataTextBox.Location = new System.Drawing.Point(120, 80);
			this.NumberOfDataTextBox.Name = "NumberOfDataTextBox";
			this.NumberOfDataTextBox.ReadOnly = true;
			this.NumberOfDataTextBox.Size = new System.Drawing.Size(168, 20);
			this.NumberOfDataTextBox.TabIndex = 3;
			this.NumberOfDataTextBox.Text = "0";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Number of Data";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "New file name";
			// 
			// GetDataButton
			// 
			this.GetDataButton.BackColor = System.Drawing.Color.DarkGray;
			this.GetDataButton.Location = new System.Drawing.Point(296, 8);
			this.GetDataButton.Name = "GetDataButton";
			this.GetDataButton.Size = new System.Drawing.Size(104, 23);
			this.GetDataButton.TabIndex = 15;
			this.GetDataButton.Text = "Get Data";
			this.GetDataButton.Click += new System.EventHandler(this.GetDataButton_Click);
			// 
			// PlotAllButton
			// 
			this.PlotAllButton.Location = new System.Drawing.Point(768, 80);
			this.PlotAllButton.Name = "PlotAllButton";
			this.PlotAllButton.Size = new System.Drawing.Size(56, 23);
			this.PlotAllButton.TabIndex = 19;
			this.PlotAllButton.Text = "Plot All";
			this.PlotAllButton.Click += new System.EventHandler(this.PlotAllButton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.BackColor = System.Drawing.Color.DarkGray;
			this.SaveButton.Location = new System.Drawing.Point(296, 56);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(104, 23);
			this.SaveButton.TabIndex = 20;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// MultiplyTimeByTextBox
			// 
			this.MultiplyTimeByTextBox.Location = new System.Drawing.Point(120, 56);
			this.MultiplyTimeByTextBox.Name = "MultiplyTimeByTextBox";
			this.MultiplyTimeByTextBox.Size = new System.Drawing.Size(168, 20);
			this.MultiplyTimeByTextBox.TabIndex = 2;
			this.MultiplyTimeByTextBox.Text = "60";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(100, 16);
			this.label12.TabIndex = 35;
			this.label12.Text = "Multiply time by";
			// 
			// ResetDataButton
			// 
			this.ResetDataButton.Location = new System.Drawing.Point(296, 32);
			this.ResetDataButton.Name = "ResetDataButton";
			this.ResetDataButton.Size = new System.Drawing.Size(104, 23);
			this.ResetDataButton.TabIndex = 36;
			this.ResetDataButton.Text = "Reset Data";
			this.ResetDataButton.Click += new System.EventHandler(this.ResetDataButton_Click);
			// 
			// ZeroStartTimeButton
			// 
			this.ZeroStartTimeButton.Location = new System.Drawing.Point(8, 336);
			this.ZeroStartTimeButton.Name = "ZeroStartTimeButton";
			this.ZeroStartTimeButton.Size = new System.Drawing.Size(96, 23);
			this.ZeroStartTimeButton.TabIndex = 37;
			this.ZeroStartTimeButton.Text = "Zero start time";
			this.ZeroStartTimeButton.Click += new System.EventHandler(this.ZeroStartTimeButton_Click);
			// 
			// PlotBaselineCheckBox
			// 
			this.PlotBaselineCheckBox.Location = new System.Drawing.Point(496, 8);
			this.PlotBaselineCheckBox.Name = "PlotBaselineCheckBox";
			this.PlotBaselineCheckBox.Size = new System.Drawing.Size(72, 24);
			this.PlotBaselineCheckBox.TabIndex = 39;
			this.PlotBaselineCheckBox.Text = "Baseline";
			// 
			// FindConstantTempRangesButton
			// 
			this.FindConstantTempRangesButton.Location = new System.Drawing.Point(112, 336);
			this.FindConstantTempRangesButton.Name = "FindConstantTempRangesButton";
			this.FindConstantTempRangesButton.Size = new System.Drawing.Size(168, 23);
			this.FindConstantTempRangesButton.TabIndex = 55;
			this.FindConstantTempRangesButton.Text = "Adjust for time and temp drifts";
			this.FindConstantTempRangesButton.Click += new System.EventHandler(this.FindConstantTempRangesButton_Click);
			// 
			// PlotOriginalDataButton
			// 
			this.PlotOriginalDataButton.Location = new System.Drawing.Point(600, 56);
			this.PlotOriginalDataButton.Name = "PlotOriginalDataButton";
			this.PlotOriginalDataButton.Size = new System.Drawing.Size(112, 23);
			this.PlotOriginalDataButton.TabIndex = 56;
			this.PlotOriginalDataButton.Text = "Plot Original Data";
			this.PlotOriginalDataButton.Click += new System.EventHandler(this.PlotOriginalDataButton_Click);
			// 
			// PlotSapphireCheckBox
			// 
			this.PlotSapphireCheckBox.Location = new System.Drawing.Point(568, 8);
			this.PlotSapphireCheckBox.Name = "PlotSapphireCheckBox";
			this.PlotSapphireCheckBox.Size = new System.Drawing.Size(72, 24);
			this.PlotSapphireCheckBox.TabIndex = 57;
			this.PlotSapphireCheckBox.Text = "Sapphire";
			// 
			// PlotUnsubtractedCheckBox
			// 
			this.PlotUnsubtractedCheckBox.Location = new System.Drawing.Point(640, 8);
			this.PlotUnsubtractedCheckBox.Name = "PlotUnsubtractedCheckBox";
			this.PlotUnsubtractedCheckBox.Size = new System.Drawing.Size(96, 24);
			this.PlotUnsubtractedCheckBox.TabIndex = 58;
			this.PlotUnsubtractedCheckBox.Text = "Unsubtracted";
			// 
			// PlotSubtractedCheckBox
			// 
			this.PlotSubtractedCheckBox.Location = new System.Drawing.Point(744, 8);
			this.PlotSubtractedCheckBox.Name = "PlotSubtractedCheckBox";
			this.PlotSubtractedCheckBox.Size = new System.Drawing.Size(88, 24);
			this.PlotSubtractedCheckBox.TabIndex = 59;
			this.PlotSubtractedCheckBox.Text = "Subtracted";
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label19.Location = new System.Drawing.Point(432, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(64, 16);
			this.label19.TabIndex = 60;
			this.label19.Text = "Plot Data:";
			// 
			// PlotModifiedDataButton
			// 
			this.PlotModifiedDataButton.Location = new System.Drawing.Point(712, 56);
			this.PlotModifiedDataButton.Name = "PlotModifiedDataButton";
			this.PlotModifiedDataButton.Size = new System.Drawing.Size(112, 23);
			this.PlotModifiedDataButton.TabIndex = 61;
			this.PlotModifiedDataButton.Text = "Plot Modified Data";
			this.PlotModifiedDataButton.Click += new System.EventHandler(this.PlotModifiedDataButton_Click);
			// 
			// SubtractBaselineButton
			// 
			this.SubtractBaselineButton.Location = new System.Drawing.Point(288, 336);
			this.SubtractBaselineButton.Name = "SubtractBaselineButton";
			this.SubtractBaselineButton.Size = new System.Drawing.Size(112, 23);
			this.SubtractBaselineButton.TabIndex = 63;
			this.SubtractBaselineButton.Text = "Subtract baseline";
			this.SubtractBaselineButton.Click += new System.EventHandler(this.SubtractBaselineButton_Click);
			// 
			// XTimeTempButton
			// 
			this.XTimeTempButton.Location = new System.Drawing.Point(528, 56);
			this.XTimeTempButton.Name = "XTimeTempButton";
			this.XTimeTempButton.Size = new System.Drawing.Size(64, 23);
			this.XTimeTempButton.TabIndex = 64;
			this.XTimeTempButton.Text = "x-Time";
			this.XTimeTempButton.Click += new System.EventHandler(this.XTimeTempButton_Click);
			// 
			// label21
			// 
			this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label21.Location = new System.Drawing.Point(8, 208);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(100, 16);
			this.label21.TabIndex = 66;
			this.label21.Text = "Adjust Data:";
			// 
			// AdjustDataBaselineCheckBox
			// 
			this.AdjustDataBaselineCheckBox.Location = new System.Drawing.Point(88, 200);
			this.AdjustDataBaselineCheckBox.Name = "AdjustDataBaselineCheckBox";
			this.AdjustDataBaselineCheckBox.Size = new System.Drawing.Size(72, 24);
			this.AdjustDataBaselineCheckBox.TabIndex = 67;
			this.AdjustDataBaselineCheckBox.Text = "Baseline";
			// 
			// AdjustDataSapphireCheckBox
			// 
			this.AdjustDataSapphireCheckBox.Location = new System.Drawing.Point(160, 200);
			this.AdjustDataSapphireCheckBox.Name = "AdjustDataSapphireCheckBox";
			this.AdjustDataSapphireCheckBox.Size = new System.Drawing.Size(88, 24);
			this.AdjustDataSapphireCheckBox.TabIndex = 68;
			this.AdjustDataSapphireCheckBox.Text = "Sapphire";
			// 
			// AdjustDataUnsubtractedCheckBox
			// 
			this.AdjustDataUnsubtractedCheckBox.Location = new System.Drawing.Point(248, 200);
			this.AdjustDataUnsubtractedCheckBox.Name = "AdjustDataUnsubtractedCheckBox";
			this.AdjustDataUnsubtractedCheckBox.Size = new System.Drawing.Size(96, 24);
			this.AdjustDataUnsubtractedCheckBox.TabIndex = 69;
			this.AdjustDataUnsubtractedCheckBox.Text = "Unsubtracted";
			// 
			// AdjustDataSubtractedCheckBox
			// 
			this.AdjustDataSubtractedCheckBox.Location = new System.Drawing.Point(336, 200);
			this.AdjustDataSubtractedCheckBox.Name = "AdjustDataSubtractedCheckBox";
			this.AdjustDataSubtractedCheckBox.Size = new System.Drawing.Size(88, 24);
			this.AdjustDataSubtractedCheckBox.TabIndex = 70;
			this.AdjustDataSubtractedCheckBox.Text = "Subtracted";
			// 
			// SapphireCorrectionButton
			// 
			this.SapphireCorrectionButton.Location = new System.Drawing.Point(8, 368);
			this.SapphireCorrectionButton.Name = "SapphireCorrectionButton";
			this.SapphireCorrectionButton.Size = new System.Drawing.Size(176, 23);
			this.SapphireCorrectionButton.TabIndex = 71;
			this.SapphireCorrectionButton.Text = "Sapphire correction";
			this.SapphireCorrectionButton.Click += new System.EventHandler(this.SapphireCorrectionButton_Click);
			// 
			// AdjustAllButton
			// 
			this.AdjustAllButton.BackColor = System.Drawing.Color.DarkGray;
			this.AdjustAllButton.Location = new System.Drawing.Point(288, 368);
			this.AdjustAllButton.Name = "AdjustAllButton";
			this.AdjustAllButton.Size = new System.Drawing.Size(112, 23);
			this.AdjustAllButton.TabIndex = 72;
			this.AdjustAllButton.Text = "Do all adjustments";
			this.AdjustAllButton.Click += new System.EventHandler(this.AdjustAllButton_Click);
			// 
			// PlotMagnificationTextBox
			// 
			this.PlotMagnificationTextBox.Location = new System.Drawing.Point(504, 56);
			this.PlotMagnificationTextBox.Name = "PlotMagnificationTextBox";
			this.PlotMagnificationTextBox.Size = new System.Drawing.Size(16, 20);
			this.PlotMagnificationTextBox.TabIndex = 73;
			this.PlotMagnificationTextBox.Text = "1";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(432, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(72, 16);
			this.label22.TabIndex = 74;
			this.label22.Text = "Magnification";
			// 
			// UseSmoothThetaDotCheckBox
			// 
			this.UseSmoothThetaDotCheckBox.Location = new System.Drawing.Point(112, 304);
			this.UseSmoothThetaDotCheckBox.Name = "UseSmoothThetaDotCheckBox";
			this.UseSmoothThetaDotCheckBox.Size = new System.Drawing.Size(120, 24);
			this.UseSmoothThetaDotCheckBox.TabIndex = 75;
			this.UseSmoothThetaDotCheckBox.Text = "Smooth temp rate";
			// 
			// UseSmoothTempCheckBox
			// 
			this.UseSmoothTempCheckBox.Location = new System.Drawing.Point(8, 304);
			this.UseSmoothTempCheckBox.Name = "UseSmoothTempCheckBox";
			this.UseSmoothTempCheckBox.Size = new System.Drawing.Size(96, 24);
			this.UseSmoothTempCheckBox.TabIndex = 76;
			this.UseSmoothTempCheckBox.Text = "Smooth temp ";
			// 
			// SmoothTempMaxChangeTextBox
			// 
			this.SmoothTempMaxChangeTextBox.Location = new System.Drawing.Point(144, 248);
			this.SmoothTempMaxChangeTextBox.Name = "SmoothTempMaxChangeTextBox";
			this.SmoothTempMaxChangeTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempMaxChangeTextBox.TabIndex = 77;
			this.SmoothTempMaxChangeTextBox.Text = "0.1";
			// 
			// SmoothTempMaxRateTextBox
			// 
			this.SmoothTempMaxRateTextBox.Location = new System.Drawing.Point(200, 248);
			this.SmoothTempMaxRateTextBox.Name = "SmoothTempMaxRateTextBox";
			this.SmoothTempMaxRateTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempMaxRateTextBox.TabIndex = 78;
			this.SmoothTempMaxRateTextBox.Text = "0.002";
			// 
			// SmoothTempMinTimeTextBox
			// 
			this.SmoothTempMinTimeTextBox.Location = new System.Drawing.Point(288, 248);
			this.SmoothTempMinTimeTextBox.Name = "SmoothTempMinTimeTextBox";
			this.SmoothTempMinTimeTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempMinTimeTextBox.TabIndex = 79;
			this.SmoothTempMinTimeTextBox.Text = "50";
			// 
			// SmoothTempMinPointsTextBox
			// 
			this.SmoothTempMinPointsTextBox.Location = new System.Drawing.Point(344, 248);
			this.SmoothTempMinPointsTextBox.Name = "SmoothTempMinPointsTextBox";
			this.SmoothTempMinPointsTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempMinPointsTextBox.TabIndex = 80;
			this.SmoothTempMinPointsTextBox.Text = "10";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(104, 224);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 81;
			this.label3.Text = "Max:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(256, 224);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 82;
			this.label4.Text = "Min:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(144, 224);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 83;
			this.label5.Text = "Change";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(200, 224);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 84;
			this.label7.Text = "Rate";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(280, 224);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 16);
			this.label8.TabIndex = 85;
			this.label8.Text = "Time";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(344, 224);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(48, 16);
			this.label9.TabIndex = 86;
			this.label9.Text = "Points";
			// 
			// SmoothTempRateMinPointsTextBox
			// 
			this.SmoothTempRateMinPointsTextBox.Location = new System.Drawing.Point(344, 280);
			this.SmoothTempRateMinPointsTextBox.Name = "SmoothTempRateMinPointsTextBox";
			this.SmoothTempRateMinPointsTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempRateMinPointsTextBox.TabIndex = 90;
			this.SmoothTempRateMinPointsTextBox.Text = "5";
			// 
			// SmoothTempRateMinTimeTextBox
			// 
			this.SmoothTempRateMinTimeTextBox.Location = new System.Drawing.Point(288, 280);
			this.SmoothTempRateMinTimeTextBox.Name = "SmoothTempRateMinTimeTextBox";
			this.SmoothTempRateMinTimeTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempRateMinTimeTextBox.TabIndex = 89;
			this.SmoothTempRateMinTimeTextBox.Text = "0";
			// 
			// SmoothTempRateMaxRateTextBox
			// 
			this.SmoothTempRateMaxRateTextBox.Location = new System.Drawing.Point(200, 280);
			this.SmoothTempRateMaxRateTextBox.Name = "SmoothTempRateMaxRateTextBox";
			this.SmoothTempRateMaxRateTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempRateMaxRateTextBox.TabIndex = 88;
			this.SmoothTempRateMaxRateTextBox.Text = "0.02";
			// 
			// SmoothTempRateMaxChangeTextBox
			// 
			this.SmoothTempRateMaxChangeTextBox.Location = new System.Drawing.Point(144, 280);
			this.SmoothTempRateMaxChangeTextBox.Name = "SmoothTempRateMaxChangeTextBox";
			this.SmoothTempRateMaxChangeTextBox.Size = new System.Drawing.Size(56, 20);
			this.SmoothTempRateMaxChangeTextBox.TabIndex = 87;
			this.SmoothTempRateMaxChangeTextBox.Text = "0.05";
			// 
			// SmoothConstantTempRateRangesButton
			// 
			this.SmoothConstantTempRateRangesButton.Location = new System.Drawing.Point(224, 304);
			this.SmoothConstantTempRateRangesButton.Name = "SmoothConstantTempRateRangesButton";
			this.SmoothConstantTempRateRangesButton.Size = new System.Drawing.Size(176, 23);
			this.SmoothConstantTempRateRangesButton.TabIndex = 91;
			this.SmoothConstantTempRateRangesButton.Text = "Smooth const temp rate ranges";
			this.SmoothConstantTempRateRangesButton.Click += new System.EventHandler(this.SmoothConstantTempRateRangesButton_Click);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 248);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 16);
			this.label13.TabIndex = 92;
			this.label13.Text = "Const temp condition";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 280);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(136, 16);
			this.label14.TabIndex = 93;
			this.label14.Text = "Const temp rate condition";
			// 
			// PlotSapphireTheoreticalCheckBox
			// 
			this.PlotSapphireTheoreticalCheckBox.Location = new System.Drawing.Point(568, 32);
			this.PlotSapphireTheoreticalCheckBox.Name = "PlotSapphireTheoreticalCheckBox";
			this.PlotSapphireTheoreticalCheckBox.Size = new System.Drawing.Size(136, 24);
			this.PlotSapphireTheoreticalCheckBox.TabIndex = 94;
			this.PlotSapphireTheoreticalCheckBox.Text = "Sapphire (theoretical)";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label15.Location = new System.Drawing.Point(8, 112);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(216, 16);
			this.label15.TabIndex = 95;
			this.label15.Text = "Calculate temperature rate based on:";
			// 
			// TemperatureRateCalculationCheckedListBox
			// 
			this.TemperatureRateCalculationCheckedListBox.AllowDrop = true;
			this.TemperatureRateCalculationCheckedListBox.CheckOnClick = true;
			this.TemperatureRateCalculationCheckedListBox.Items.AddRange(new object[] {
																						  "Central Difference",
																						  "Backward Difference",
																						  "Forward Difference",
																						  "Linear 3-Point Regression",
																						  "Linear 5-Point Regression",
																						  "Linear N-Point Regression",
																						  "Quadratic 3-Point Regression",
																						  "Quadratic 5-Point Regression",
																						  "Quadratic N-Point Regression",
																						  "Weighted Quadratic 5-Point Regression"});
			this.TemperatureRateCalculationCheckedListBox.Location = new System.Drawing.Point(224, 112);
			this.TemperatureRateCalculationCheckedListBox.Name = "TemperatureRateCalculationCheckedListBox";
			this.TemperatureRateCalculationCheckedListBox.Size = new System.Drawing.Size(184, 19);
			this.TemperatureRateCalculationCheckedListBox.TabIndex = 96;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16, 136);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(216, 16);
			this.label16.TabIndex = 97;
			this.label16.Text = "Number of points for N-Point Regression:";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(16, 152);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(216, 16);
			this.label17.TabIndex = 98;
			this.label17.Text = "Weights for Weighted 5-Point Regression:";
			// 
			// NPointRegressionTextBox
			// 
			this.NPointRegressionTextBox.Location = new System.Drawing.Point(224, 136);
			this.NPointRegressionTextBox.Name = "NPointRegressionTextBox";
			this.NPointRegressionTextBox.Size = new System.Drawing.Size(56, 20);
			this.NPointRegressionTextBox.TabIndex = 99;
			this.NPointRegressionTextBox.Text = "7";
			// 
			// WeightFor5PointRegression0TextBox
			// 
			this.WeightFor5PointRegression0TextBox.Location = new System.Drawing.Point(176, 168);
			this.WeightFor5PointRegression0TextBox.Name = "WeightFor5PointRegression0TextBox";
			this.WeightFor5PointRegression0TextBox.Size = new System.Drawing.Size(40, 20);
			this.WeightFor5PointRegression0TextBox.TabIndex = 100;
			this.WeightFor5PointRegression0TextBox.Text = "1";
			// 
			// WeightFor5PointRegression1TextBox
			// 
			this.WeightFor5PointRegression1TextBox.Location = new System.Drawing.Point(224, 168);
			this.WeightFor5PointRegression1TextBox.Name = "WeightFor5PointRegression1TextBox";
			this.WeightFor5PointRegression1TextBox.Size = new System.Drawing.Size(40, 20);
			this.WeightFor5PointRegression1TextBox.TabIndex = 101;
			this.WeightFor5PointRegression1TextBox.Text = "2";
			// 
			// WeightFor5PointRegression2TextBox
			// 
			this.WeightFor5PointRegression2TextBox.Location = new System.Drawing.Point(272, 168);
			this.WeightFor5PointRegression2TextBox.Name = "WeightFor5PointRegression2TextBox";
			this.WeightFor5PointRegression2TextBox.Size = new System.Drawing.Size(40, 20);
			this.WeightFor5PointRegression2TextBox.TabIndex = 102;
			this.WeightFor5PointRegression2TextBox.Text = "3";
			// 
			// WeightFor5PointRegression3TextBox
			// 
			this.WeightFor5PointRegression3TextBox.Location = new System.Drawing.Point(320, 168);
			this.WeightFor5PointRegression3TextBox.Name = "WeightFor5PointRegression3TextBox";
			this.WeightFor5PointRegression3TextBox.Size = new System.Drawing.Size(40, 20);
			this.WeightFor5PointRegression3TextBox.TabIndex = 103;
			this.WeightFor5PointRegression3TextBox.Text = "2";
			// 
			// WeightFor5PointRegression4TextBox
			// 
			this.WeightFor5PointRegression4TextBox.Location = new System.Drawing.Point(368, 168);
			this.WeightFor5PointRegression4TextBox.Name = "WeightFor5PointRegression4TextBox";
			this.WeightFor5PointRegression4TextBox.Size = new System.Drawing.Size(40, 20);
			this.WeightFor5PointRegression4TextBox.TabIndex = 104;
			this.WeightFor5PointRegression4TextBox.Text = "1";
			// 
			// PlotPictureBox
			// 
			this.PlotPictureBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PlotPictureBox.Location = new System.Drawing.Point(440, 112);
			this.PlotPictureBox.Name = "PlotPictureBox";
			this.PlotPictureBox.Size = new System.Drawing.Size(396, 326);
			this.PlotPictureBox.TabIndex = 105;
			this.PlotPictureBox.TabStop = false;
			// 
			// PlotInNewWindowCheckBox
			// 
			this.PlotInNewWindowCheckBox.Location = new System.Drawing.Point(440, 80);
			this.PlotInNewWindowCheckBox.Name = "PlotInNewWindowCheckBox";
			this.PlotInNewWindowCheckBox.Size = new System.Drawing.Size(160, 24);
			this.PlotInNewWindowCheckBox.TabIndex = 106;
			this.PlotInNewWindowCheckBox.Text = "Plot a copy in new window";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(296, 80);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 23);
			this.button1.TabIndex = 107;
			this.button1.Text = "Help";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 416);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(240, 16);
			this.label10.TabIndex = 108;
			this.label10.Text = "Copyright Zalribex Ralratix (2003)";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(848, 445);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.PlotInNewWindowCheckBox);
			this.Controls.Add(this.PlotPictureBox);
			this.Controls.Add(this.WeightFor5PointRegression4TextBox);
			this.Controls.Add(this.WeightFor5PointRegression3TextBox);
			this.Controls.Add(this.WeightFor5PointRegression2TextBox);
			this.Controls.Add(this.WeightFor5PointRegression1TextBox);
			this.Controls.Add(this.WeightFor5PointRegression0TextBox);
			this.Controls.Add(this.NPointRegressionTextBox);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.TemperatureRateCalculationCheckedListBox);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.PlotSapphireTheoreticalCheckBox);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.SmoothConstantTempRateRangesButton);
			this.Controls.Add(this.SmoothTempRateMinPointsTextBox);
			this.Controls.Add(this.SmoothTempRateMinTimeTextBox);
			this.Controls.Add(this.SmoothTempRateMaxRateTextBox);
			this.Controls.Add(this.SmoothTempRateMaxChangeTextBox);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.SmoothTempMinPointsTextBox);
			this.Controls.Add(this.SmoothTempMinTimeTextBox);
			this.Controls.Add(this.SmoothTempMaxRateTextBox);
			this.Controls.Add(this.SmoothTempMaxChangeTextBox);
			this.Controls.Add(this.UseSmoothTempCheckBox);
			this.Controls.Add(this.UseSmoothThetaDotCheckBox);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.PlotMagnificationTextBox);
			this.Controls.Add(this.AdjustAllButton);
			this.Controls.Add(this.SapphireCorrectionButton);
			this.Controls.Add(this.AdjustDataSubtractedCheckBox);
			this.Controls.Add(this.AdjustDataUnsubtractedCheckBox);
			this.Controls.Add(this.AdjustDataSapphireCheckBox);
			this.Controls.Add(this.AdjustDataBaselineCheckBox);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.XTimeTempButton);
			this.Controls.Add(this.SubtractBaselineButton);
			this.Controls.Add(this.PlotModifiedDataButton);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.PlotSubtractedCheckBox);
			this.Controls.Add(this.PlotUnsubtractedCheckBox);
			this.Controls.Add(this.PlotSapphireCheckBox);
			this.Controls.Add(this.PlotOriginalDataButton);
			this.Controls.Add(this.FindConstantTempRangesButton);
			this.Controls.Add(this.PlotBaselineCheckBox);
			this.Controls.Add(this.ZeroStartTimeButton);
			this.Controls.Add(this.ResetDataButton);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.MultiplyTimeByTextBox);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.PlotAllButton);
			this.Controls.Add(this.GetDataButton);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.NumberOfDataTextBox);
			this.Controls.Add(this.NewFileNameTextBox);
			this.Controls.Add(this.FileNameTextBox);
			this.Controls.Add(this.label1);
			this.Name = "Form1";
			this.Text = "DSC Data Adjuster ";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// STAThread on Main is needed because Windows Forms requires a single-threaded
			// apartment; Run blocks until this form closes.
			Application.Run(new Form1());
		}

		/// <summary>
		/// Opens the load dialog, then copies back whichever sets it reports as read, rebuilds
		/// their working copies and refreshes the name and count boxes.
		/// </summary>
		private void GetDataButton_Click(object sender, System.EventArgs e)
		{
			ExperimentalData.AddData getDSCData = new ExperimentalData.AddData();
			getDSCData.FileName = this.FileNameTextBox.Text;
			// Convert.ToInt32 throws on text that is not a whole number; the box is read-only and
			// starts at "0", and is later filled from the loaded count.
			getDSCData.NumberOfDataPoints = Convert.ToInt32(this.NumberOfDataTextBox.Text);

			// Below: the existing optional Data is passed to get new data and show that old
			// data in the form so that the user may reenter it or accept what is currently
			// in the memory.  IMPORTANT: This should remain above "getDSCData.ShowDialog()"
			// command. 
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				// Sets already in memory go into the dialog so that it can show them and the user
				// can keep or replace each one.
				getDSCData.BaselineExpData = originalBaselineExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				getDSCData.SapphireExpData = originalSapphireExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				getDSCData.ExpData = originalExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				getDSCData.SubtractedExpData = originalSubtractedExpData;
			}
			// The same flag array is handed over, so the dialog sees which sets exist and returns
			// the updated flags after ShowDialog closes.
			getDSCData.DataTypesRead = dataTypesRead;
			// Contains methods and fields above data form
			getDSCData.ShowDialog();

			// Now upon loading the new data, the program must use this to see if it shold
			// replace the data or not.
			dataTypesRead = getDSCData.DataTypesRead;
			// Only sets flagged after the dialog are copied back; a set whose flag is false keeps
			// whatever original was already in memory.
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				originalBaselineExpData = getDSCData.BaselineExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				originalSapphireExpData = getDSCData.SapphireExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				originalExpData = getDSCData.ExpData;
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				originalSubtractedExpData = getDSCData.SubtractedExpData;
			}

			// Every flagged set gets a fresh working copy, so corrections made before the load are
			// discarded even for sets the user kept.
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				ResetData(originalBaselineExpData, out baselineExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				ResetData(originalSapphireExpData, out sapphireExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				ResetData(originalExpData, out expData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				ResetData(originalSubtractedExpData, out subtractedExpData[0]);
			}


			// The name and count come from the sample set, or from another set when no sample
			// set has been loaded.
			ExperimentalData.DSCData shownExpData = originalExpData ?? originalSubtractedExpData ?? originalSapphireExpData ?? originalBaselineExpData;
			// The ?? chain picks the first loaded set in the order sample, subtracted, sapphire,
			// baseline; when nothing is loaded it is null and the boxes are left unchanged.
			if(shownExpData != null)
			{
				this.FileNameTextBox.Text = shownExpData.FileName;
				this.NewFileNameTextBox.Text = "Modified-" + shownExpData.FileName;
				this.NumberOfDataTextBox.Text = Convert.ToString(shownExpData.NumberOfDataPoints);
			}
		}

		private void CleanTimeButton_Click(object sender, System.EventArgs e)
		{
			expData[1] = new ExperimentalData.DSCData();

			int number = 0;
			for(int k = 0; k < expData[0].NumberOfDataPoints-1; k++)
			{
				if(expData[0].Time[k]>= expData[0].Time[k+1])
				{
					int start = k+1;
					for(int j = k+1; j < expData[0].NumberOfDataPoints-1; j++)
					{
						if(expData[0].Time[k] < expData[0].Time[j])
						{
							start = j;
							break;
						}
					}	
					k = start - 1;
				}
				number++;
			}

			if(expData[0].Time[expData[0].NumberOfDataPoints-2]< expData[0].Time[expData[0].NumberOfDataPoints-1])
				number++;

			expData[1].NumberOfDataPoints = number;

			number = 0;
			for(int k = 0; k < expData[0].NumberOfDataPoints-1; k++)
			{
				if(expData[0].Time[k]< expData[0].Time[k+1])
				{
					expData[1].Time[number] = expData[0].Time[k];
					expData[1].HeatFlow[number] = expData[0].HeatFlow[k];
					expData[1].Temp[number] = expData[0].Temp[k];

				}
				else
				{
					int start = k;
					int end = k+1;
					for(int j =k+1; j < expData[0].NumberOfDataPoints; j++)
					{
						if(expData[0].Time[k] < expData[0].Time[j])
						{
							end = j;
							break;
						}
					}
					double heatSum = 0;
					double tempSum = 0;
					for(int j = start; j < end; j++)
					{
						heatSum += expData[0].HeatFlow[j];
						tempSum += expData[0].Temp[j];
					}
					double sum = Convert.ToDouble(end-start);
					expData[1].Time[number] = expData[0].Time[k];
					expData[1].HeatFlow[number] = heatSum/sum;
					expData[1].Temp[number] = tempSum/sum;
					k = end-1;
				}
				number++;
			}
			if(expData[0].Time[expData[0].NumberOfDataPoints-2]< expData[0].Time[expData[0].NumberOfDataPoints-1])
			{
				expData[1].Time[number] = expData[0].Time[expData[0].NumberOfDataPoints-1];
				expData[1].HeatFlow[number] = expData[0].HeatFlow[expData[0].NumberOfDataPoints-1];
				expData[1].Temp[number] = expData[0].Temp[expData[0].NumberOfDataPoints-1];
				number++;
			}
			MessageBox.Show("Initial number of data: " + Convert.ToString(expData[0].NumberOfDataPoints) +
						"\n Final number of data: " + Convert.ToString(expData[1].NumberOfDataPoints), "Clean Data");
			SetExpDataEqualToOtherExpData(expData[1], out expData[0]);
		}

		/// <summary>
		/// Builds a new DSCData and copies the count, metadata and the time, heat flow, temperature
		/// and rate arrays element by element, so later edits to the copy's arrays leave the source
		/// unchanged. Because the out target is assigned before any read of setValue, a call such
		/// as (x, out x) still reads the old object.
		/// </summary>
		private void SetExpDataEqualToOtherExpData(ExperimentalData.DSCData setValue,  out ExperimentalData.DSCData outValue)
		{
			outValue = new ExperimentalData.DSCData();
			outValue.NumberOfDataPoints = setValue.NumberOfDataPoints;
			outValue.DSCDataType = setValue.DSCDataType;
			outValue.FileName = setValue.FileName;
			outValue.Mass = setValue.Mass;
			// The operations log string is carried over, so steps that append to it keep the full
			// history of the source.
			outValue.OperationsConductedOnData = setValue.OperationsConductedOnData;
			// The copy writes into the new object's arrays right after setting its count, so those
			// arrays must hold NumberOfDataPoints entries once the count is set.
			for(int i = 0; i < setValue.NumberOfDataPoints; i++)
			{
				outValue.Time[i] = setValue.Time[i];
				outValue.HeatFlow[i] = setValue.HeatFlow[i];
				outValue.Temp[i] = setValue.Temp[i];
				outValue.TempRate[i] = setValue.TempRate[i];
			}
		}

		private void GetFieldsFromExpdata(ExperimentalData.DSCData ed, out int number, out double[] time, out double[] temp, out double[] heatFlow)
		{
			number = ed.NumberOfDataPoints;
			time = new double[number];
			heatFlow = new double [number];
			temp = new double [number];

			for(int i = 0; i < ed.NumberOfDataPoints; i++)
			{
				time[i] = ed.Time[i];
				heatFlow[i] = ed.HeatFlow[i];
				temp[i] = ed.Temp[i];
			}
		}

		private void AdjustZeroButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Divides heat flow by Mass in place and returns the same object, so callers pass a copy
		/// when the working set must stay undivided. A mass of zero gives infinity or NaN under
		/// double division rather than an exception.
		/// </summary>
		private ExperimentalData.DSCData DivideDataByMass(ExperimentalData.DSCData data)
		{
			double mass = data.Mass;
			for(int i = 0; i < data.NumberOfDataPoints; i++)
			{
				data.HeatFlow[i] = data.HeatFlow[i]/mass;
			}
			return data;
		}


		/// <summary>
		/// Writes one file per loaded set, whether or not any correction has been applied; names
		/// are a fixed prefix plus the text of the File name box.
		/// </summary>
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			string modifiedFileName;

			// The baseline is written straight from its working copy without dividing by mass.
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				modifiedFileName = "Modified-Baseline-" + FileNameTextBox.Text;
				baselineExpData[0].WriteDataToFile(modifiedFileName);
			}

			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				// The working copy is first copied into scratch index 1 and only that copy is
				// divided, so saving twice does not divide the working data twice.
				SetExpDataEqualToOtherExpData(sapphireExpData[0], out sapphireExpData[1]);
				sapphireExpData[1] = DivideDataByMass(sapphireExpData[1]);
				modifiedFileName = "Modified-Sapphire-" + FileNameTextBox.Text;
				sapphireExpData[1].WriteDataToFile(modifiedFileName);
			}

			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				SetExpDataEqualToOtherExpData(expData[0], out expData[1]);
				expData[1] = DivideDataByMass(expData[1]);
				modifiedFileName = "Modified-HeatFlow-" + FileNameTextBox.Text;
				expData[1].WriteDataToFile(modifiedFileName);
			}

			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				SetExpDataEqualToOtherExpData(subtractedExpData[0], out subtractedExpData[1]);
				subtractedExpData[1] = DivideDataByMass(subtractedExpData[1]);
				modifiedFileName = "Modified-SubtractedHeatFlow-" + FileNameTextBox.Text;
				subtractedExpData[1].WriteDataToFile(modifiedFileName);
			}
		}

		/// <summary>
		/// Rebuilds a working set from an original: copy, scale every time by the Multiply time by
		/// value, then recompute the temperature rate. For example, with the default of 60, a time
		/// of 2.5 becomes 150, which matches the "Time, sec" axis label when the input is in
		/// minutes.
		/// </summary>
		private void ResetData(ExperimentalData.DSCData dIn, out ExperimentalData.DSCData dOut)
		{
			// The factor is read on every call, so changing the box and pressing Reset Data
			// rescales from the original rather than from the already-scaled copy.
			double timeMultiplication = Convert.ToDouble(MultiplyTimeByTextBox.Text);

			// dOut is a new copy, so the original's arrays are never scaled.
			SetExpDataEqualToOtherExpData(dIn, out dOut);
			
			for(int i = 0; i < dOut.NumberOfDataPoints; i++)
			{
				dOut.Time[i] = dOut.Time[i]*timeMultiplication;
			}
			// Plain assignment, not +=, starts a fresh operations log for each rebuilt working
			// set.
			dOut.OperationsConductedOnData = "Scaled time by " + timeMultiplication.ToString() + ", ";

			// Calculates temperature rate
			if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[0]))
			{
				// The first checked method in list order wins: if items 2 and 5 are both ticked,
				// only item 2's method runs, because the else-if chain stops at the first match.
				dOut.CalculateThetaDotCentralDif();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[0].ToString()+ ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[1]))
			{
				dOut.CalculateThetaDotBackwardDif();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[1].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[2]))
			{
				dOut.CalculateThetaDotForwardDif();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[2].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[3]))
			{
				dOut.CalculateThetaDotLinearRegression3Point();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[3].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[4]))
			{
				dOut.CalculateThetaDotLinearRegression5Point();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[4].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[5]))
			{
				// The N-point choice reads its point count from the text box at this moment;
				// non-numeric text throws here.
				int nPointRegression = Convert.ToInt32(this.NPointRegressionTextBox.Text);
				dOut.CalculateThetaDotLinearRegressionNPoint(nPointRegression);
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[5].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[6]))
			{
				dOut.CalculateThetaDotQuadraticRegression3Point();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[6].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[7]))
			{
				dOut.CalculateThetaDotQuadraticRegression5Point();
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[7].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[8]))
			{
				int nPointRegression = Convert.ToInt32(this.NPointRegressionTextBox.Text);
				dOut.CalculateThetaDotQuadraticRegressionNPoint(nPointRegression);
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[8].ToString() + ", ";
			}
			else if(TemperatureRateCalculationCheckedListBox.CheckedItems.Contains(tempRateTitles[9]))
			{
				// The five weights are read in box order 0 to 4; with the defaults this gives 1,
				// 2, 3, 2, 1.
				double[] weights = new double [5];
				weights[0] = Convert.ToDouble(this.WeightFor5PointRegression0TextBox.Text);
				weights[1] = Convert.ToDouble(this.WeightFor5PointRegression1TextBox.Text);
				weights[2] = Convert.ToDouble(this.WeightFor5PointRegression2TextBox.Text);
				weights[3] = Convert.ToDouble(this.WeightFor5PointRegression3TextBox.Text);
				weights[4] = Convert.ToDouble(this.WeightFor5PointRegression4TextBox.Text);
				dOut.CalculateThetaDotQuadratic5PointRegressionWeighted(weights);
				dOut.OperationsConductedOnData += "Calculated temperature rate using " + tempRateTitles[9].ToString() + ", ";
			}
			else
			{
				// With nothing ticked, the parameterless CalculateThetaDot of DSCData is used and
				// logged under the central-difference title.
				dOut.CalculateThetaDot();
				dOut.OperationsConductedOnData += "Calculated temperature rate using Central Difference, ";
			}
		}

		/// <summary>
		/// Discards every correction by rebuilding each loaded working set from its original with
		/// the current time factor and rate method.
		/// </summary>
		private void ResetDataButton_Click(object sender, System.EventArgs e)
		{
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				ResetData(originalBaselineExpData, out baselineExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				ResetData(originalSapphireExpData, out sapphireExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				ResetData(originalExpData, out expData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				ResetData(originalSubtractedExpData, out subtractedExpData[0]);
			}

			// Same selection as after loading: the first loaded set in sample, subtracted,
			// sapphire, baseline order fills the name and count boxes.
			ExperimentalData.DSCData shownExpData = originalExpData ?? originalSubtractedExpData ?? originalSapphireExpData ?? originalBaselineExpData;
			if(shownExpData != null)
			{
				this.FileNameTextBox.Text = shownExpData.FileName;
				this.NewFileNameTextBox.Text = "Modified-" + shownExpData.FileName;
				this.NumberOfDataTextBox.Text = Convert.ToString(shownExpData.NumberOfDataPoints);
			}
		}

		/// <summary>
		/// Shifts every time by the first time, so the set starts at zero. For example, times 30,
		/// 90, 150 become 0, 60, 120.
		/// </summary>
		private void ZeroDataStartTime(ExperimentalData.DSCData dIn, out ExperimentalData.DSCData dOut)
		{
			dOut = new ExperimentalData.DSCData();
			dOut.NumberOfDataPoints = dIn.NumberOfDataPoints;
			// This copy replaces the object created just above. Callers pass the same slot as dIn
			// and dOut, and dIn still holds the old object, so the loop below reads Time[0] from
			// unshifted data on every pass.
			SetExpDataEqualToOtherExpData(dIn, out dOut);

			for(int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				dOut.Time[i] = dIn.Time[i] - dIn.Time[0];
			}
			dOut.OperationsConductedOnData += "Zeroed start time, ";
		}

		private void ZeroStartTimeButton_Click(object sender, System.EventArgs e)
		{
			ZeroStartTime();
		}

		/// <summary>
		/// Applies the zero shift to each loaded set whose Adjust box is ticked; running it again
		/// is harmless because the first time is already zero.
		/// </summary>
		private void ZeroStartTime()
		{
			if(this.AdjustDataBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				ZeroDataStartTime(baselineExpData[0], out baselineExpData[0]);
			}
			if(this.AdjustDataSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				ZeroDataStartTime(sapphireExpData[0], out sapphireExpData[0]);
			}
			if(this.AdjustDataUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				ZeroDataStartTime(expData[0], out expData[0]);
			}
			if(this.AdjustDataSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				ZeroDataStartTime(subtractedExpData[0], out subtractedExpData[0]);
			}
		}

		private void CalculateXZeroPointsButton_Click(object sender, System.EventArgs e)
		{
		}

		private void CalculateYZeroPointsButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Finds near-constant temperature ranges, lets the user choose in a dialog which ranges
		/// drive the time and temperature corrections, then applies both corrections to a copy.
		/// </summary>
		private void FindConstantTempRanges(ExperimentalData.DSCData dIn, out ExperimentalData.DSCData dOut)
		{
			// Finds constant temperature ranges
			int NumberOfConstantThetaRanges;
			int[] Start, End;
			double[] TempOfRange;
			// Range indices come from dIn before any correction; both corrections change only heat
			// flow, so the indices stay valid for the corrected copies.
			FindConstantTempRanges(dIn, out NumberOfConstantThetaRanges, out Start, out End, out TempOfRange);
			
			// Below: adjusts for time and temp
			bool[] TempCorrect, TimeCorrect;
			// The selector gets the uncorrected set and the range bounds and average temperatures,
			// and ShowDialog blocks until the user closes it.
			IsothermSelector isothermSelector = new IsothermSelector();
			isothermSelector.ExpData = dIn;
			isothermSelector.StartRange = Start;
			isothermSelector.EndRange = End;
			isothermSelector.TempOfRange = TempOfRange;
			isothermSelector.NumberOfIsothermalRanges = NumberOfConstantThetaRanges;
			// The checked arrays returned by the selector are read by range index, so each must
			// have at least NumberOfConstantThetaRanges entries.
			isothermSelector.ShowDialog();
			TempCorrect = isothermSelector.TempChecked;
			TimeCorrect = isothermSelector.TimeChecked;

			
			dOut = new ExperimentalData.DSCData();
			// This copy replaces the object created just above and becomes the input to the time
			// correction.
			SetExpDataEqualToOtherExpData(dIn, out dOut);

			// The time drift is removed first, and the temperature correction then samples heat
			// flow from the already time-corrected data, so swapping these calls changes the
			// fitted line.
			CorrectForTimeTransient(dOut, out dOut, NumberOfConstantThetaRanges, 
									TimeCorrect, Start, End);
			CorrectForTempTransient(dOut, out dOut, NumberOfConstantThetaRanges, 
									TempCorrect, Start, End);
		}

		private void FindConstantTempRangesButton_Click(object sender, System.EventArgs e)
		{
			FindConstantTempRanges();
		}

		/// <summary>
		/// Runs the range search and both corrections for each loaded set whose Adjust box is
		/// ticked; each set opens its own selector dialog in the order baseline, sapphire,
		/// unsubtracted, subtracted.
		/// </summary>
		private void FindConstantTempRanges()
		{
			if(this.AdjustDataBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				FindConstantTempRanges(baselineExpData[0], out baselineExpData[0]);
			}
			
			if(this.AdjustDataSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				FindConstantTempRanges(sapphireExpData[0], out sapphireExpData[0]);
			}
			
			if(this.AdjustDataUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				FindConstantTempRanges(expData[0], out expData[0]);
			}
			
			if(this.AdjustDataSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				FindConstantTempRanges(subtractedExpData[0], out subtractedExpData[0]);
			}
		}

		/// <summary>
		/// Fits a line through (time, heat flow) at the last point of every range ticked for time
		/// correction and subtracts constP + slopeP*time from all heat flow. For example, ends at
		/// (100, 0.5) and (1100, 1.5) give slope 0.001 and constant 0.4, so heat flow 2.0 at time
		/// 600 becomes 2.0 - 1.0 = 1.0.
		/// </summary>
		private void CorrectForTimeTransient(ExperimentalData.DSCData dIn, out ExperimentalData.DSCData dOut,
							int NumberOfConstantThetaRanges, bool[] TimeCorrect, int[] StartOfRange, int[] EndOfRange)
		{
			// Finds the number of ranges that are going to be corrected for time drift
			int numberToCorrect = 0;
			// The count sizes the regression data before it is filled; it must match the number of
			// true entries, which the second loop also follows.
			for(int i = 0; i < NumberOfConstantThetaRanges; i++)
				if(TimeCorrect[i])
					numberToCorrect++;
			// Initializes the data class containing the end points of ranges to be corrected
			TaldeVan.XYData xyData = new TaldeVan.XYData();
			xyData.NumberOfData = numberToCorrect;
			int j = 0;
			// SHIFT WITH TIME
			for (int i = 0; i < NumberOfConstantThetaRanges; i++)
			{
				if(TimeCorrect[i])
				{
					// Only each range's end point is used, not its average.
					xyData.X[j] = dIn.Time[EndOfRange[i]];
					xyData.Y[j] = dIn.HeatFlow[EndOfRange[i]];
					j++;
				}
			}

			double constP, slopeP;
			// No check on the count happens here; with no ticked ranges the regression runs on an
			// empty set.
			xyData.CalculateLinearRegressionConstants(out constP, out slopeP);
			SetExpDataEqualToOtherExpData(dIn, out dOut);
			for(int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				// Reads dIn, not dOut, so the subtraction uses the uncorrected heat flow even when
				// the caller passed the same slot for both.
				dOut.HeatFlow[i] = dIn.HeatFlow[i] - (constP + slopeP*dIn.Time[i]);
			}
			dOut.OperationsConductedOnData += "Adjusted for drifts with time, ";

		}

		/// <summary>
		/// Same procedure as the time correction but with temperature on the x axis: fit heat flow
		/// against temperature at the ends of the ranges ticked for temperature, then subtract the
		/// line from every point.
		/// </summary>
		private void CorrectForTempTransient(ExperimentalData.DSCData dIn, out ExperimentalData.DSCData dOut,
							int NumberOfConstantThetaRanges, bool[] TempCorrect, int[] StartOfRange, int[] EndOfRange)
		{
			// Finds the number of ranges that are going to be corrected for temperature shift
			int numberToCorrect = 0;
			for(int i = 0; i < NumberOfConstantThetaRanges; i++)
				if(TempCorrect[i])
					numberToCorrect++;
			// Initializes the data class containing the end points of ranges to be corrected
			TaldeVan.XYData xyData = new TaldeVan.XYData();
			xyData.NumberOfData = numberToCorrect;
			int j = 0;
			// SHIFT WITH TEMPERATURE
			for (int i = 0; i < NumberOfConstantThetaRanges; i++)
			{
				if(TempCorrect[i])
				{
					// Temperatures come from dIn, which the time correction leaves unchanged, so
					// the x values are the same as in the range search.
					xyData.X[j] = dIn.Temp[EndOfRange[i]];
					xyData.Y[j] = dIn.HeatFlow[EndOfRange[i]];
					j++;
				}
			}

			double constP, slopeP;
			xyData.CalculateLinearRegressionConstants(out constP, out slopeP);

			// Below: y(adjusted) = y(measured) - (constP + slopeP*temp)
			
			SetExpDataEqualToOtherExpData(dIn, out dOut);
			for(int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				// As an example, a fit of constP = 0.2 and slopeP = 0.002 changes heat flow 1.0 at
				// 150 C to 1.0 - 0.5 = 0.5.
				dOut.HeatFlow[i] = dIn.HeatFlow[i] - (constP + slopeP*dIn.Temp[i]);
			}
			dOut.OperationsConductedOnData += "Adjusted for shifts with temperature, ";
		}
			

		/// <summary>
		/// Reads the "Const temp condition" boxes and searches temperature against time; the rate
		/// used is the numerical slope of temperature that FindConstantRanges computes, not the
		/// stored TempRate, so the method chosen in the list does not affect this search.
		/// </summary>
		private void FindConstantTempRanges(ExperimentalData.DSCData dIn, out int NumberOfConstantThetaRanges,
											out int[] Start, out int[] End, out double[] TempOfRange)
		{
			// The four boxes give, in order, the largest net temperature change allowed in a
			// range, the largest slope magnitude, the shortest time span and the minimum index
			// span; non-numeric text throws.
			double MaxDeltaTheta = Convert.ToDouble(this.SmoothTempMaxChangeTextBox.Text);
			double MaxThetaDot = Convert.ToDouble(this.SmoothTempMaxRateTextBox.Text);
			double MinDeltaTime = Convert.ToDouble(this.SmoothTempMinTimeTextBox.Text);
			int MinDataPoints = Convert.ToInt32(this.SmoothTempMinPointsTextBox.Text);

			FindConstantRanges(dIn.NumberOfDataPoints, dIn.Time, dIn.Temp, MaxDeltaTheta, MaxThetaDot,
								MinDeltaTime, MinDataPoints, out NumberOfConstantThetaRanges, out Start, out End, out TempOfRange);
		}
		
		/// <summary>
		/// Same search applied to TempRate against time with the "Const temp rate condition" boxes,
		/// so the rate must already have been computed by ResetData.
		/// </summary>
		private void FindConstantTempRateRanges(ExperimentalData.DSCData dIn, out int NumberOfConstantThetaDotRanges,
												out int[] Start, out int[] End, out double[] ThetaDotOfRange)
		{
			double MaxDeltaTheta = Convert.ToDouble(this.SmoothTempRateMaxChangeTextBox.Text);
			double MaxThetaDot = Convert.ToDouble(this.SmoothTempRateMaxRateTextBox.Text);
			double MinDeltaTime = Convert.ToDouble(this.SmoothTempRateMinTimeTextBox.Text);
			int MinDataPoints = Convert.ToInt32(this.SmoothTempRateMinPointsTextBox.Text);

			// Here the change limit applies to the net change of the rate and the slope limit
			// applies to the rate's own slope.
			FindConstantRanges(dIn.NumberOfDataPoints, dIn.Time, dIn.TempRate, MaxDeltaTheta, MaxThetaDot,
								MinDeltaTime, MinDataPoints, out NumberOfConstantThetaDotRanges, out Start, out End, out ThetaDotOfRange);
		}

		/// <summary>
		/// Scans for runs of consecutive points whose slope magnitude stays under MaxDYDX and keeps
		/// a run when its index span exceeds MinDataPointsInRange, its X span exceeds
		/// MinDeltaXOfRange and its net Y change is under MaxDeltaY. It runs two identical passes,
		/// one to count and one to fill the arrays, so both passes must stay in step.
		/// </summary>
		private void FindConstantRanges(int numberOfPoints, double[] X, double[] Y, double MaxDeltaY, double MaxDYDX, 
										double MinDeltaXOfRange, int MinDataPointsInRange, 
										out int NumberOfConstantYRanges, out int[] Start, out int[] End, out double[] YOfRange)
		{
			// Creates a vector of changes in Y
			double[] changeInY;
			// Holds differences Y[i+1] - Y[i], one entry fewer than Y.
			CalculateChangeInData(Y, out changeInY); 
			// Creates dyDx vector
			double[] dyDx;
			// The slope per point comes from XYData, built over X and Y as given.
			CalculateDyDx(X,Y,out dyDx);
			
			// Counts the number of constant ranges in this data set
			NumberOfConstantYRanges = 0;
			// A run can only begin at a point whose own slope is under the limit.
			for (int i=0; i < numberOfPoints; i++)
			{
				if(Math.Abs(dyDx[i]) < MaxDYDX)
				{
					int start = i;
					int end = i;
					double deltaTheta = 0;
						
					// The run grows until the first point whose slope reaches the limit, so end is
					// the last point below it, or the last data point when none does. deltaTheta
					// is skipped on the breaking step, so it adds up changeInY[start..end-1] and
					// equals Y[end] - Y[start]. For example, with the temperature defaults, points
					// 20 to 40 below 0.002 with point 41 above give end 40; the span 20 > 10, and
					// the range is kept if Time[40] - Time[20] > 50 and |Temp[40] - Temp[20]| <
					// 0.1.
					for(int j = (i + 1); j < numberOfPoints; j++)
					{
						if(Math.Abs(dyDx[j]) >= MaxDYDX)
						{
							end = j - 1;
							break;
						}
						else 
						{
							end = j;
						}

						// deltaTheta = sum of changes in range
						deltaTheta = deltaTheta + changeInY[j-1];
					}
					// Checks to see if the range is sufficiently long in X and Y
					if(((end - start) > MinDataPointsInRange) && ((X[end] - X[start]) > MinDeltaXOfRange) 
						&& (Math.Abs(deltaTheta) < MaxDeltaY))
					{
						// After a kept run the scan resumes at end + 1; after a rejected run it
						// moves on by one point, so a shorter run starting later inside the
						// rejected one can still pass.
						NumberOfConstantYRanges++;
						// Below: Ensures that the next start is above the current end to avoid
						// overlapping ranges.
						i = end;
					}
				}
			}
			// The arrays are sized from the first pass's count, and the counter is reset so the
			// second pass can use it as the write index.
			Start = new int[NumberOfConstantYRanges];
			End = new int[NumberOfConstantYRanges];
			YOfRange = new double[NumberOfConstantYRanges];

			NumberOfConstantYRanges = 0;
			for (int i=0; i < numberOfPoints; i++)
			{
				if(Math.Abs(dyDx[i]) < MaxDYDX)
				{
					int start = i;
					int end = i;
					double deltaTheta = 0;
						
					for(int j = (i + 1); j < numberOfPoints; j++)
					{
						if(Math.Abs(dyDx[j]) >= MaxDYDX)
						{
							end = j - 1;
							break;
						}
						else 
						{
							end = j;
						}

						// deltaTheta = sum of changes in range
						deltaTheta = deltaTheta + changeInY[j-1];
					}
					// Checks to see if the range is sufficiently long in X and Y
					if(((end - start) > MinDataPointsInRange) && ((X[end] - X[start]) > MinDeltaXOfRange) 
						&& (Math.Abs(deltaTheta) < MaxDeltaY))
					{
						Start[NumberOfConstantYRanges] = start;
						End[NumberOfConstantYRanges] = end;

						// The stored value is the mean of Y over start to end inclusive. For
						// example, rates 0.98, 1.00 and 1.02 give 1.00.
						double avgTempRateRange = 0;
						for(int j = start; j < end + 1; j++)
							avgTempRateRange += Y[j];
						YOfRange[NumberOfConstantYRanges] = avgTempRateRange/Convert.ToDouble(end-start + 1);

						NumberOfConstantYRanges++;
						// Below: Ensures that the next start is above the current end to avoid
						// overlapping ranges.
						i = end;
					}
				}
			}
		}

		private void FindConstantTempRanges(ExperimentalData.DSCData dIn, double MaxDeltaTheta, double MaxThetaDot, double MinDeltaTime,
											int MinDataPoints, out int NumberOfConstantThetaRanges,
											out int[] Start, out int[] End, out double[] TempOfRange)
		{
			// Creates a vector of temperature changes
			double[] changeInTheta;
			CalculateChangeInData(dIn.Temp, out changeInTheta); 
			double[] thetaDot;
			CalculateThetaDot(dIn, out thetaDot);
			thetaDot = dIn.TempRate;
			
			// Counts the number of constant temp ranges in this data set
			NumberOfConstantThetaRanges = 0;
			for (int i=0; i < dIn.NumberOfDataPoints; i++)
			{
				if(Math.Abs(thetaDot[i]) < MaxThetaDot)
				{
					int start = i;
					int end = i;
					double deltaTheta = 0;
						
					for(int j = (i + 1); j < dIn.NumberOfDataPoints; j++)
					{
						if(Math.Abs(thetaDot[j]) >= MaxThetaDot)
						{
							end = j - 1;
							break;
						}
						else 
						{
							end = j;
						}

						// deltaTheta = sum of temp changes in range
						deltaTheta = deltaTheta + changeInTheta[j-1];
					}
					// Checks to see if the temp range is sufficiently long in time and temp
					if(((end - start) > MinDataPoints) && ((dIn.Time[end] - dIn.Time[start]) > MinDeltaTime) 
						&& (Math.Abs(deltaTheta) < MaxDeltaTheta))
					{
						NumberOfConstantThetaRanges++;
						// Below: Ensures that the next start is above the current end to avoid
						// overlapping regions of constant temperature.
						i = end;
					}
				}
			}
			Start = new int[NumberOfConstantThetaRanges];
			End = new int[NumberOfConstantThetaRanges];
			TempOfRange = new double[NumberOfConstantThetaRanges];

			NumberOfConstantThetaRanges = 0;
			for (int i=0; i < dIn.NumberOfDataPoints; i++)
			{
				if(Math.Abs(thetaDot[i]) < MaxThetaDot)
				{
					int start = i;
					int end = i;
					double deltaTheta = 0;
						
					for(int j = (i + 1); j < dIn.NumberOfDataPoints; j++)
					{
						if(Math.Abs(thetaDot[j]) >= MaxThetaDot)
						{
							end = j - 1;
							break;
						}
						else 
						{
							end = j;
						}

						// deltaTheta = sum of temp changes in range
						deltaTheta = deltaTheta + changeInTheta[j-1];
					}
					// Checks to see if the temp range is sufficiently long in time and temp
					if(((end - start) > MinDataPoints) && ((dIn.Time[end] - dIn.Time[start]) > MinDeltaTime) 
						&& (Math.Abs(deltaTheta) < MaxDeltaTheta))
					{
						Start[NumberOfConstantThetaRanges] = start;
						End[NumberOfConstantThetaRanges] = end;

						double avgTempRange = 0;
						for(int j = start; j < end + 1; j++)
							avgTempRange += dIn.Temp[j];
						
						TempOfRange[NumberOfConstantThetaRanges] = avgTempRange/Convert.ToDouble(end-start + 1);

						NumberOfConstantThetaRanges++;
						// Below: Ensures that the next start is above the current end to avoid
						// overlapping regions of constant temperature.
						i = end;
					}
				}
			}
		}

		private void CalculateThetaDot(ExperimentalData.DSCData data, out double[] thetaDot)
		{
			thetaDot = new double[data.NumberOfDataPoints];
			thetaDot[0] = (data.Temp[1] - data.Temp[0])/(data.Time[1] - data.Time[0]);
			for(int i = 1; i < (data.NumberOfDataPoints - 1); i++)
				thetaDot[i] = (data.Temp[i + 1] - data.Temp[i-1])/(data.Time[i + 1] - data.Time[i-1]);
			thetaDot[data.NumberOfDataPoints - 1] = (data.Temp[data.NumberOfDataPoints - 1] - data.Temp[data.NumberOfDataPoints - 2])/
													(data.Time[data.NumberOfDataPoints -1] - data.Time[data.NumberOfDataPoints - 2]);
		}


		/// <summary>
		/// Wraps X and Y in XYData and returns its slope array; the arrays are assigned to XYData,
		/// not copied here.
		/// </summary>
		private void CalculateDyDx(double[] x, double[] y, out double[] DyDx)
		{
			// Sets up a constant XYData class
			TaldeVan.XYData data = new TaldeVan.XYData();
			data.NumberOfData = x.Length;
			data.X = x;
			data.Y = y;
			// Using the class I can use its methods and attributes
			data.CalculateDYDX(out DyDx);
		}

		/// <summary>
		/// Finds constant-rate ranges, reports them in a message box, and for each range with more
		/// than five points fits a line to temperature against time, replacing temperature and/or
		/// rate with the fit as the Smooth boxes choose. The working object is changed in place and
		/// returned.
		/// </summary>
		private ExperimentalData.DSCData SmoothConstantThetaDotRanges(ExperimentalData.DSCData data)
		{
			double[] thetaDot = new double[data.NumberOfDataPoints];
						
			int numberOfConstantRanges, q;
			int[] Start, End;
			double[] values;
			// The range search reads TempRate, so the rate method chosen at the last reset decides
			// which ranges are found.
			FindConstantTempRateRanges(data, out numberOfConstantRanges, out Start, out End, out values);

			string message = " numberOfConstantRanges " + data.DSCDataType + " = " + numberOfConstantRanges.ToString() + "\n";
			for(q = 0; q < numberOfConstantRanges; q++)
			{
				message = message + " Ranges = " + q.ToString() + " Temp rate = " + values[q].ToString() + "\n" +
					" start = " + Start[q].ToString() + " end = " + End[q].ToString() + "\n" +
					" start time = " + data.Time[Start[q]].ToString() + " end time = " + data.Time[End[q]].ToString() + "\n" +
					" start temp = " + data.Temp[Start[q]].ToString() + " end temp = " + data.Temp[End[q]].ToString() + "\n" ;				

				// Below: Converts temperature to smooth function and does it if we have a large enough range
				int rangeLength = End[q] - Start[q] + 1;
				// A kept range has end - start above the minimum-points box, so it holds at least
				// that value plus two points; with the default of 5 every range passes this check,
				// and it only excludes ranges when the box is set below 4.
				if(rangeLength > 5)
				{
					data = SmoothThetaAndThetaDotInRange(data, Start[q], End[q]);
				}
			}
			MessageBox.Show(message, "Temperature rate constant ranges");
			string message2 = "";
			// The log line records which Smooth boxes were ticked; with neither ticked nothing is
			// appended and the data is left unchanged.
			if(UseSmoothTempCheckBox.Checked)
			{
				if(UseSmoothThetaDotCheckBox.Checked)
				{
					message2 = "Smoothed temperature and temperature rate in constant temperature rate ranges, ";
				}
				else
				{
					message2 = "Smoothed temperature in constant temperature rate ranges, ";
				}
			}
			else if(UseSmoothThetaDotCheckBox.Checked)
			{
				message2 = "Smoothed temperature rate in constant temperature rate ranges, ";
			}
			data.OperationsConductedOnData += message2;
			return data;
		}

		/// <summary>
		/// Fits temperature against time over start to end inclusive and writes the fit back in
		/// place.
		/// </summary>
		private ExperimentalData.DSCData SmoothThetaAndThetaDotInRange(ExperimentalData.DSCData data, int start, int end)
		{
			// Determines the number of points to calculate linear regression constants
			TaldeVan.XYData dataSet = new TaldeVan.XYData();
			// For example, start 10 and end 16 give 7 points.
			dataSet.NumberOfData = end - start + 1;
			
			// Sets up the arrays for calculation of the linear regression constants
			int i = 0;
			for(int j = start; j < end + 1; j++)
			{
				dataSet.X[i] = data.Time[j];
				dataSet.Y[i] = data.Temp[j];
				i++;
			}

			// Determines the linear regression constants
			double constP, slopeP;
			// slopeP is the rate of the fitted line and constP its value at time zero, so the
			// fitted temperature at any time is constP + slopeP*time.
			dataSet.CalculateLinearRegressionConstants(out constP, out slopeP);

			// Calculates the regression temperature and thetaDots
			for(int j = start; j < (end + 1); j++)
			{
				// Below: if chosen, chooses the regression temp rate as the actual temp rate, otherwise unchanged
				if(UseSmoothThetaDotCheckBox.Checked)
				{
					// Every point in the range gets the same rate, the slope of the fit.
					data.TempRate[j] = slopeP;
				}
				// Below: if chosen, chooses the regression temp as the actual temp, otherwise unchanged
				if(UseSmoothTempCheckBox.Checked)
				{
					// The fitted temperature is evaluated at the point's own time, so the range
					// becomes a straight line in time.
					data.Temp[j] = constP + slopeP*data.Time[j];
				}
			}
			return data;
		}

		private void CalculateHeat(ExperimentalData.DSCData data, double initialHeat, out double[] heat)
		{
			heat = new double[data.NumberOfDataPoints];
			heat[0] = initialHeat;
			for(int i = 1; i < data.NumberOfDataPoints; i++)
				heat[i] = data.HeatFlow[i-1]*(data.Time[i] - data.Time[i-1]);
		}


		/// <summary>
		/// Returns the differences between neighbouring values; the input needs at least one
		/// element, since an empty array gives a length of -1.
		/// </summary>
		private void CalculateChangeInData(double[] data, out double[] changeInData)
		{
			changeInData = new double[data.Length-1];
			for (int i = 0; i < (data.Length - 1); i++)
				changeInData[i] = data[i + 1] - data[i];
		}

		private void SubtractBaselineButton_Click(object sender, System.EventArgs e)
		{
			SubtractBaseline();
		}

		/// <summary>
		/// Subtracts baseline heat flow point by point, matching by index, not by time, so both
		/// sets must be aligned and the baseline at least as long.
		/// </summary>
		private void SubtractBaseline()
		{
			// The sapphire set is corrected only when both the baseline and the sapphire are
			// loaded and the sapphire Adjust box is ticked; the baseline's own Adjust box is not
			// read here.
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline]&& dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire] && AdjustDataSapphireCheckBox.Checked)
			{
				sapphireExpData[1] = new ExperimentalData.DSCData();

				SetExpDataEqualToOtherExpData(sapphireExpData[0], out sapphireExpData[1]);

				// Points are matched by index, so the loop reads baseline heat flow at the same
				// indices as the sapphire set.
				for(int i = 0; i < sapphireExpData[0].NumberOfDataPoints; i++)
				{
					sapphireExpData[1].HeatFlow[i] = sapphireExpData[0].HeatFlow[i] - baselineExpData[0].HeatFlow[i];
				}
				
				sapphireExpData[1].OperationsConductedOnData += "Subtracted baseline, ";
				// The scratch result is copied back into the working slot, so a second run
				// subtracts the baseline again.
				SetExpDataEqualToOtherExpData(sapphireExpData[1], out sapphireExpData[0]);
			}

			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline] && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted]&& AdjustDataUnsubtractedCheckBox.Checked)
			{
				expData[1] = new ExperimentalData.DSCData();

				SetExpDataEqualToOtherExpData(expData[0], out expData[1]);

				for(int i = 0; i < expData[0].NumberOfDataPoints; i++)
				{
					expData[1].HeatFlow[i] = expData[0].HeatFlow[i] - baselineExpData[0].HeatFlow[i];
				}
				
				expData[1].OperationsConductedOnData += "Subtracted baseline, ";
				SetExpDataEqualToOtherExpData(expData[1], out expData[0]);
			}
		}

		/// <summary>
		/// Cubic in temperature: 5e-9*theta^3 - 5e-6*theta^2 + 0.0023*theta + 0.7238. For example,
		/// theta = 100 gives 0.005 - 0.05 + 0.23 + 0.7238 = 0.9088.
		/// </summary>
		private double SapphireTheoreticalHeatCapacity(double theta)
		{
			double heatCapatcity = 5*0.000000001*theta*theta*theta - 5*0.000001*theta*theta + 0.0023*theta + 0.7238;
			return heatCapatcity;
		}

		private void XTimeTempButton_Click(object sender, System.EventArgs e)
		{
			xTimeTempToggle = !xTimeTempToggle;			
			if(xTimeTempToggle)
			{
				this.XTimeTempButton.Text = "x-Time";
			}
			else
			{
				this.XTimeTempButton.Text = "x-Temp";
			}
		}

		private void SapphireCorrectionButton_Click(object sender, System.EventArgs e)
		{
			SapphireCorrection();
		}

		/// <summary>
		/// Builds the theoretical sapphire heat flow as heat capacity at each temperature times the
		/// temperature rate times the sapphire mass, then rescales sample heat flow by theoretical
		/// over measured sapphire heat flow, point by point and matched by index.
		/// </summary>
		private void SapphireCorrection()
		{
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				// The new array is replaced at once by a reference to the sapphire's TempRate, so
				// the loop reads the current working rate.
				double[] temp = new double[sapphireExpData[0].NumberOfDataPoints];
				temp = sapphireExpData[0].TempRate;

				// The theoretical set is rebuilt whenever a sapphire is loaded, even if no Adjust
				// box is ticked, so it can be plotted as "Sapphire (theoretical)".
				SetExpDataEqualToOtherExpData(sapphireExpData[0], out sapphireTheoreticalData[0]);
				for(int i = 0; i < sapphireExpData[0].NumberOfDataPoints; i++)
				{
					// For example, cp 0.9088 at 100 C, a rate of 0.1667 and a mass of 20 give
					// about 3.03.
					sapphireTheoreticalData[0].HeatFlow[i] = SapphireTheoreticalHeatCapacity(sapphireExpData[0].Temp[i])*temp[i]*(sapphireExpData[0].Mass);
				}

				// Below: Apply sapphire correction on actual Sapphire and unsubtracted data
				if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted]&& AdjustDataUnsubtractedCheckBox.Checked)
				{
					// The scratch copy starts equal to the working data, so a point skipped below
					// keeps its current heat flow.
					expData[1] = new ExperimentalData.DSCData();
					SetExpDataEqualToOtherExpData(expData[0], out expData[1]);
					for(int i = 0; i < expData[0].NumberOfDataPoints; i++)
					{
						// This if statement is not to allow division when experimental Sapphire response is 0
						if(Math.Abs(sapphireExpData[0].HeatFlow[i]) > 0.1)
						{
							// For example, sample 2.0, theoretical 3.0 and measured sapphire 2.5
							// give 2.4; points where the measured sapphire magnitude is 0.1 or
							// less keep their value.
							expData[1].HeatFlow[i] = (expData[0].HeatFlow[i]*sapphireTheoreticalData[0].HeatFlow[i])/
								sapphireExpData[0].HeatFlow[i];
						}
					}
					expData[1].OperationsConductedOnData += "Adjusted based on Sapphire response, ";
					SetExpDataEqualToOtherExpData(expData[1], out expData[0]);				
				}

				// Below: Apply sapphire correction on actual subtracted data
				if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted] && AdjustDataSubtractedCheckBox.Checked)
				{
					// The subtracted set is corrected only when it is loaded and its Adjust box is
					// ticked, independently of the unsubtracted set.
					subtractedExpData[1] = new ExperimentalData.DSCData();
					SetExpDataEqualToOtherExpData(subtractedExpData[0], out subtractedExpData[1]);
					for(int i = 0; i < subtractedExpData[0].NumberOfDataPoints; i++)
					{
						// This if statement is not to allow division when experimental Sapphire response is 0
						if(Math.Abs(sapphireExpData[0].HeatFlow[i]) > 0.001)
						{
							// The skip threshold here is 0.001, so more low-signal points are
							// rescaled than in the unsubtracted set.
							subtractedExpData[1].HeatFlow[i] = (subtractedExpData[1].HeatFlow[i]*sapphireTheoreticalData[0].HeatFlow[i])/
								sapphireExpData[0].HeatFlow[i];
						}
					}
					subtractedExpData[1].OperationsConductedOnData += "Adjusted based on Sapphire response, ";
					SetExpDataEqualToOtherExpData(subtractedExpData[1], out subtractedExpData[0]);				
				}
			}
		}

		/// <summary>
		/// The fixed order matters: smoothing runs first so that the sapphire step later uses
		/// smoothed temperature and rate, zeroing runs before the range search, and baseline
		/// subtraction precedes the sapphire correction, which therefore uses the
		/// baseline-subtracted sapphire. Each step acts only on ticked sets, and pressing it again
		/// repeats every correction on the already-corrected data.
		/// </summary>
		private void AdjustAllButton_Click(object sender, System.EventArgs e)
		{
			SmoothConstantTempRateRanges();
			ZeroStartTime();
			FindConstantTempRanges();
			SubtractBaseline();
			SapphireCorrection();
		}

		/// <summary>
		/// Puts the data into data set index of the plot: time or temperature, as the x toggle
		/// shows, against heat flow, with the data type as its legend.
		/// </summary>
		private IxdeVia.PlotData AddDataToPlot(IxdeVia.PlotData plotData, int index, ExperimentalData.DSCData data)
		{
			// The data set at this index is replaced with one sized to the set; index must be
			// below the NumberOfDataSets given to the plot.
			plotData.Data[index] = new IxdeVia.MyDataSet(data.NumberOfDataPoints);
			plotData.Data[index].NumberOfDataPoints = data.NumberOfDataPoints;
			for(int i = 0; i < data.NumberOfDataPoints; i++)
			{
				if(xTimeTempToggle)
					plotData.Data[index].Data[i,0] = data.Time[i];
				else
					plotData.Data[index].Data[i,0] = data.Temp[i];
				plotData.Data[index].Data[i,1] = data.HeatFlow[i];
			}
			plotData.Data[index].Legend.TextString = data.DSCDataType.ToString();
			return plotData;
		}

		/// <summary>
		/// Draws the untouched originals of the ticked and loaded sets into the picture box and,
		/// when asked, opens a copy in a new window.
		/// </summary>
		private void PlotOriginalDataButton_Click(object sender, System.EventArgs e)
		{
			// The count decides the number of plot slots; the filling block below must test the
			// same conditions in the same order, or the indices go past the slots or leave some
			// empty.
			int numberOfPlots = 0;
			if (this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				numberOfPlots++;
			}
			if (this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				numberOfPlots++;
			}
			if (this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				numberOfPlots++;
			}
			if (this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				numberOfPlots++;
			}

			// Magnification stays 1 for the picture box; the text box affects only the extra
			// window.
			IxdeVia.PlotData plotData = new IxdeVia.PlotData();
			plotData.Magnification = 1;
			plotData.NumberOfDataSets = numberOfPlots;
			
			// Slots are filled in baseline, sapphire, unsubtracted, subtracted order, skipping
			// unticked or unloaded sets.
			int plotDataSet = 0;

			if(this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalBaselineExpData);
				plotDataSet++;
			}
			if(this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalSapphireExpData);
				plotDataSet++;
			}
			if(this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalExpData);
				plotDataSet++;
			}
			if(this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalSubtractedExpData);
				plotDataSet++;
			}
			plotData.PlotTitles.Title.TextString = "Original Data";
			if(this.xTimeTempToggle)
				plotData.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else
				plotData.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			plotData.PlotTitles.YAxisTitle.TextString = "Heat Flow, mW";
			
			plotData.PlotLayout340x440();
			plotData.UseDefaultLinesAndSymbols();
			
			// The one-element array is what DisplayForm.Mf takes; the same metafile is shown in
			// both places.
			Metafile[] mf = new Metafile[1];
			mf[0] = plotData.DrawPlot();

			this.PlotPictureBox.Image = mf[0];
			// The magnification is parsed only when a new window is requested; non-numeric text
			// throws here.
			if(this.PlotInNewWindowCheckBox.Checked)
			{
				int magnification = Convert.ToInt32(this.PlotMagnificationTextBox.Text);
				DisplayForm displayForm = new DisplayForm(magnification);
				displayForm.NumberOfPlots = 1;
				displayForm.Location = new System.Drawing.Point(100, 100);
				displayForm.Mf = mf;
				displayForm.Show();
			}
		
		}

		/// <summary>
		/// Same as the original-data plot but reads the working copies at index 0 and can add the
		/// theoretical sapphire curve as a fifth set.
		/// </summary>
		private void PlotModifiedDataButton_Click(object sender, System.EventArgs e)
		{
			int numberOfPlots = 0;
			if (this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				numberOfPlots++;
			}
			if (this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				numberOfPlots++;
			}
			if (this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				numberOfPlots++;
			}
			if (this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				numberOfPlots++;
			}
			// The theoretical curve is gated by the sapphire flag; until a sapphire correction has
			// run, its slot still holds the empty placeholder.
			if (this.PlotSapphireTheoreticalCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				numberOfPlots++;
			}

			LinearAlgebra.Matrix[] xy;
			xy = new LinearAlgebra.Matrix[numberOfPlots];

			IxdeVia.PlotData plotData = new IxdeVia.PlotData();
			plotData.Magnification = 1;
			plotData.NumberOfDataSets = numberOfPlots;
			
			int plotDataSet = 0;

			if(this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, baselineExpData[0]);
				plotDataSet++;
			}
			if(this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, sapphireExpData[0]);
				plotDataSet++;
			}
			if(this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, expData[0]);
				plotDataSet++;
			}
			if(this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, subtractedExpData[0]);
				plotDataSet++;
			}
			if(this.PlotSapphireTheoreticalCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				// The theoretical set's legend comes from its DSCDataType, which is copied from
				// the sapphire set, so both curves carry the same legend text.
				plotData = AddDataToPlot(plotData, plotDataSet, sapphireTheoreticalData[0]);
				plotDataSet++;
			}
			plotData.PlotTitles.Title.TextString = "Modified Data";
			if(this.xTimeTempToggle)
				plotData.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else
				plotData.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			plotData.PlotTitles.YAxisTitle.TextString = "Heat Flow, mW";
			
			plotData.PlotLayout340x440();
			plotData.UseDefaultLinesAndSymbols();
			
			Metafile[] mf = new Metafile[1];
			mf[0] = plotData.DrawPlot();

			this.PlotPictureBox.Image = mf[0];
			if(this.PlotInNewWindowCheckBox.Checked)
			{
				int magnification = Convert.ToInt32(this.PlotMagnificationTextBox.Text);
				DisplayForm displayForm = new DisplayForm(magnification);
				displayForm.NumberOfPlots = 1;
				displayForm.Mf = mf;
				displayForm.Show();
			}
		}

		/// <summary>
		/// Plots the original and working copy of each ticked set side by side, which shows what
		/// the corrections changed.
		/// </summary>
		private void PlotAllButton_Click(object sender, System.EventArgs e)
		{
			int numberOfPlots = 0;
			if (this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				// Each ticked set takes two slots, so the filling block must also add two per set,
				// original first.
				numberOfPlots += 2;
			}
			if (this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				numberOfPlots += 2;
			}
			if (this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				numberOfPlots += 2;
			}
			if (this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				numberOfPlots += 2;
			}

			LinearAlgebra.Matrix[] xy;
			xy = new LinearAlgebra.Matrix[numberOfPlots];

			IxdeVia.PlotData plotData = new IxdeVia.PlotData();
			plotData.Magnification = 1;
			plotData.NumberOfDataSets = numberOfPlots;
			
			int plotDataSet = 0;

			if(this.PlotBaselineCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline])
			{
				// The original goes in the even slot and the working copy in the slot after it,
				// and both get the same type legend.
				plotData = AddDataToPlot(plotData, plotDataSet, originalBaselineExpData);
				plotDataSet++;
				plotData = AddDataToPlot(plotData, plotDataSet, baselineExpData[0]);
				plotDataSet++;
			}
			if(this.PlotSapphireCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalSapphireExpData);
				plotDataSet++;
				plotData = AddDataToPlot(plotData, plotDataSet, sapphireExpData[0]);
				plotDataSet++;
			}
			if(this.PlotUnsubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalExpData);
				plotDataSet++;
				plotData = AddDataToPlot(plotData, plotDataSet, expData[0]);
				plotDataSet++;
			}
			if(this.PlotSubtractedCheckBox.Checked && dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted])
			{
				plotData = AddDataToPlot(plotData, plotDataSet, originalSubtractedExpData);
				plotDataSet++;
				plotData = AddDataToPlot(plotData, plotDataSet, subtractedExpData[0]);
				plotDataSet++;
			}
			plotData.PlotTitles.Title.TextString = "Modified Data";
			if(this.xTimeTempToggle)
				plotData.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else
				plotData.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			plotData.PlotTitles.YAxisTitle.TextString = "Heat Flow, mW";
			
			plotData.PlotLayout340x440();
			plotData.UseDefaultLinesAndSymbols();
			
			Metafile[] mf = new Metafile[1];
			mf[0] = plotData.DrawPlot();

			this.PlotPictureBox.Image = mf[0];
			if(this.PlotInNewWindowCheckBox.Checked)
			{
				int magnification = Convert.ToInt32(this.PlotMagnificationTextBox.Text);
				DisplayForm displayForm = new DisplayForm(magnification);
				displayForm.NumberOfPlots = 1;
				displayForm.Location = new System.Drawing.Point(100, 100);
				displayForm.Mf = mf;
				displayForm.Show();
			}
		}

		private void SmoothConstantTempRateRangesButton_Click(object sender, System.EventArgs e)
		{
			SmoothConstantTempRateRanges();
		}

		/// <summary>
		/// Smooths each loaded set whose Adjust box is ticked; every call shows its own message box
		/// listing the ranges found.
		/// </summary>
		private void SmoothConstantTempRateRanges()
		{
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Baseline] && AdjustDataBaselineCheckBox.Checked)
			{
				baselineExpData[0] = SmoothConstantThetaDotRanges(baselineExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Sapphire] && AdjustDataSapphireCheckBox.Checked)
			{
				sapphireExpData[0] = SmoothConstantThetaDotRanges(sapphireExpData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.UnSubtracted] && AdjustDataUnsubtractedCheckBox.Checked)
			{
				expData[0] = SmoothConstantThetaDotRanges(expData[0]);
			}
			if(dataTypesRead[(int)ExperimentalData.DSCData.DataTypes.Subtracted] && AdjustDataSubtractedCheckBox.Checked)
			{
				subtractedExpData[0] = SmoothConstantThetaDotRanges(subtractedExpData[0]);
			}
		}

		/// <summary>
		/// Shows a fixed help text describing the expected input columns and the available
		/// corrections.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			string message = " Input data file: Prepare a comma formatted data file containing your DSC data. The file should contain three columns of data in the following order: time (min), temperature (C), and heat flow (mW) \n" + 
				"Top of file: You can include as much top matter at top of file as you wish, just indicate how many lines should be skipped when reading the data. \n" + 
				"The program calculates the temperature rate based on several methods. \n" + 
				"The program can adjust for linear drifts with time and linear shifts with temperature \n" + 
				"The program can shift time to start at zero \n" + 
				"The program can subtract a baseline \n" + 
				"The program can do a Sapphire correction \n" + 
				"The program will divide the heat flow by the sample mass on output to file \n" + 				
				" \n" + 
				"Copyright Zalribex Ralratix (2003)";
			MessageBox.Show(message, "DSCDataAnalysis Help");
		}
	}
}
