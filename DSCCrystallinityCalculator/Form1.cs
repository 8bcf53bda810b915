/*
 * Runs a Windows Forms tool that loads a DSC run (time, temperature, temperature rate and heat
 * flow) and integrates a crystallinity history from it under up to four heat-capacity models.
 * Polymer constants are read from a CSV file at start-up, and choosing a polymer resets the Cpa
 * constants and the default scaling windows. Data moves from originalExpData into expData[0],
 * which Make Adjustments may rescale, and then into one result DSCData per model; each model's
 * flag in calculationTypeDone controls whether it can be plotted or saved. The spline model, and
 * the adjustments that use splines, need CpaFunction and CpcFunction to be built first by
 * Calibrate Cp or Load Cp. The range-finding helpers scan the sample arrays twice: the first pass
 * counts runs and the second fills arrays of exactly that size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using TaldeVan;
using IxdeVia;
using ExperimentalData;
using DataDataAdjuster;
using DataConvert1;
using MNEdit;

#pragma warning disable 618

namespace DataConvert1
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox FileNameTextBox;

        /// <summary>
        /// The run as read by Get Data. Reset Data and Make Adjustments always start from these
        /// values, so repeated heat-flow scaling never builds on an earlier scaling.
        /// </summary>
        private ExperimentalData.DSCData originalExpData;
        /// <summary>
        /// A two-slot array. This form works on slot 0, which holds the reset copy that every
        /// crystallinity model integrates and that heat-flow scaling overwrites.
        /// </summary>
        private ExperimentalData.DSCData[] expData;
        /// <summary>
        /// Results of the four models. Their calculationTypeDone positions are 0 for linear Cp with
        /// constant heat of fusion, 1 for linear Cp, 2 for spline Cp and 3 for equation Cp. Each is
        /// rebuilt from expData[0] when its model runs, so it carries that run's Time and Temp.
        /// </summary>
        private ExperimentalData.DSCData CrystLCpCDHm;
        private ExperimentalData.DSCData CrystLCp;
        private ExperimentalData.DSCData CrystSplineCp;
        private ExperimentalData.DSCData CrystEquationCp;

        /// <summary>
        /// Y-axis mode, set by the plot button just clicked before AddDataToPlot runs.
        /// "y-CrystRate" selects TempRate; any other value, including null, selects HeatFlow.
        /// </summary>
        private string yAxis;

		private System.Windows.Forms.TextBox NewFileNameTextBox;
		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox NumberOfDataTextBox;
		
		private System.Windows.Forms.Button GetDataButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.Button ResetDataButton;
		private System.Windows.Forms.Button PlotOriginalDataButton;
		private System.Windows.Forms.Label label19;

		private System.Windows.Forms.Button XTimeTempButton;
		private System.Windows.Forms.TextBox PlotMagnificationTextBox;
		private System.Windows.Forms.Label label22;

        /// <summary>
        /// Becomes true for a model once it has run. The plot and save handlers test these flags
        /// before touching the matching result, because the result fields stay null until their
        /// model runs.
        /// </summary>
        private bool[] calculationTypeDone;


		private System.Windows.Forms.CheckBox PlotInNewWindowCheckBox;


		
		private System.Windows.Forms.PictureBox PlotPictureBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckedListBox SelectPolymerCheckBox;
		/// <summary>
		/// Polymer constant sets loaded at start-up. They are indexed in the same order as the
		/// SelectPolymerCheckBox items, so a checked index picks its constants directly.
		/// </summary>
		private ThermodynamicPropertiesOfPolymers[] existingThermodynamicConstants;

		private System.Windows.Forms.CheckBox LinearCpcNonlinearCpaCheckBox;
		private System.Windows.Forms.CheckBox LinearCpCheckBox;
		private System.Windows.Forms.CheckBox LinearCpConstantDeltaHmCheckBox;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label18;
		
		private System.Windows.Forms.CheckBox StartFromEndCheckBox;
		private System.Windows.Forms.Button CalculateCrystallinityButton;
		private System.Windows.Forms.TextBox InitialCrystallinityTextBox;
		private System.Windows.Forms.CheckBox ScaleHeatFlowToMatchCpaCheckBox;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.CheckBox ScaleCpaToMathcHeatFlowCheckBox;

		/// <summary>
		/// Tabulated amorphous Cp and its slope for the selected polymer. The linear and equation
		/// models put these back into the polymer entry after each run.
		/// </summary>
		private double OriginalCpa;
		private double OriginalDCpaDT;
		/// <summary>
		/// Cpa constants for cooling samples (temperature rate &lt;= 0) and heating samples. They
		/// equal the tabulated values until Make Adjustments with Cpa scaling changes them.
		/// Unchecking both scaling boxes and clicking Make Adjustments restores them.
		/// </summary>
		private double CoolingCpa;
		private double CoolingDCpaDT;
		private double HeatingCpa;
		private double HeatingDCpaDT;
		private System.Windows.Forms.CheckBox PlotCrystLCpCDHmCheckBox;
		private System.Windows.Forms.CheckBox PlotCrystLCpCheckBox;

		private System.Windows.Forms.CheckBox PlotCrystExpCpcCpaCheckBox;
		private System.Windows.Forms.Button PlotCrystallinityButton;
		private System.Windows.Forms.Button PlotRateOfCrystallizationButton;

		private bool xTimeTempToggle;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox CoolingRangeMinNoPointsTextBox;
        private System.Windows.Forms.TextBox CoolingRangeMinRateTextBox;
        private System.Windows.Forms.TextBox CoolingRangeMaxTextBox;
        private System.Windows.Forms.TextBox CoolingRangeMinTextBox;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox HeatingRangeMinNoPointsTextBox;
        private System.Windows.Forms.TextBox HeatingRangeMinRateTextBox;
        private System.Windows.Forms.TextBox HeatingRangeMaxTextBox;
        private System.Windows.Forms.TextBox HeatingRangeMinTextBox;
        private System.Windows.Forms.CheckBox UseSeperateCorrectionForHeatingAndCoolingCheckBox;
        private System.Windows.Forms.CheckBox ScalingRangeUseCoolingCheckBox;
        private System.Windows.Forms.CheckBox ScalingRangeUseHeatingCheckBox;
        private System.Windows.Forms.Button MakeAdjustmentsButton;
        /// <summary>
        /// Cubic-spline Cp curves for the amorphous and crystal phases. They stay null until
        /// Calibrate Cp or Load Cp builds them. Both of those steps also set the integral constants
        /// so that, at the melting temperature, the amorphous integral exceeds the crystal integral
        /// by the heat of fusion.
        /// </summary>
        private TaldeVan.FunctionRepresentedAsCubicSplines CpaFunction;
        private TaldeVan.FunctionRepresentedAsCubicSplines CpcFunction;
        private ExperimentalData.DSCData originalSapphireExpData;
        private ExperimentalData.DSCData[] sapphireExpData;
        private ExperimentalData.DSCData originalSapphireTheoreticalData;
        private ExperimentalData.DSCData[] sapphireTheoreticalData;
        private ExperimentalData.DSCData originalBaselineExpData;
        private ExperimentalData.DSCData[] baselineExpData;
        private ExperimentalData.DSCData originalSubtractedExpData;
        private ExperimentalData.DSCData[] subtractedExpData;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.CheckBox CalibrateCpaCheckBox;
        private System.Windows.Forms.CheckBox CalibrateCpcCheckBox;
        private System.Windows.Forms.TextBox NumberOfFilesForCpaTextBox;
        private System.Windows.Forms.Button CalibrateCpToDataButton;
        private System.Windows.Forms.TextBox NumberOfFilesForCpcTextBox;
        private System.Windows.Forms.CheckBox EquationCpcEquationCpaCheckBox;
        private System.Windows.Forms.CheckBox PlotEquationCheckBox;
        private System.Windows.Forms.Button LoadCpFromFileButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CpSplineFileNameTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button2;


        private string[] tempRateTitles;
		/// <summary>
		/// Loads the polymer constants, fills and selects the polymer list, and creates empty
		/// DSCData holders for the loaded run and its pairs. It also sets the x-axis button to its
		/// first state.
		/// </summary>
		public Form1()
		{
            //
            // Required for Windows Form Designer support
            //
            components = null;
            InitializeComponent();
			

			//Create arrays of thremal constants
			ThermodynamicPropertiesOfPolymers inputValues = new ThermodynamicPropertiesOfPolymers();
			// The constants file is opened by a relative name, so it is looked up from the working
			// directory.
			existingThermodynamicConstants = inputValues.LoadFromFile("ThermodynamicConstants.csv",2);
			string[] tempPolyList = new string[existingThermodynamicConstants.Length];
			for (int i = 0; i < existingThermodynamicConstants.Length;i++)
			{
				tempPolyList[i] = existingThermodynamicConstants[i].Name;
			}
			// Items are added in the same order as the array, which keeps list positions and array
			// positions aligned.
			this.SelectPolymerCheckBox.Items.Clear();
			this.SelectPolymerCheckBox.Items.AddRange(tempPolyList);
            // Checking item 0 here means CheckedIndices[0] has a value from the start. Every
            // handler that reads the selected polymer relies on this.
            this.SelectPolymerCheckBox.SetItemChecked(0,true);
            // Selecting the first polymer loads its constants and default windows, as a click does.
            this.SelectPolymerCheckBox.SelectedIndex = 0;

            
			
			// An empty holder until Get Data replaces it.
			originalExpData = new DSCData();
			
			string[] operations = Enum.GetNames(typeof(DSCData.DataTypes));

			// One flag per DSCData.DataTypes name. This form uses positions 0 to 3 for its four
			// models.
			calculationTypeDone = new bool[operations.Length];
			for (int i = 0; i < calculationTypeDone.Length;i++)
			{
				calculationTypeDone[i] = false;
			}
			
			

			// Each of these pairs gets two empty DSCData objects. Get Data and Reset Data
			// overwrite slot 0 of expData.
			expData = new DSCData[2];
			expData[0] = new DSCData();
			expData[1] = new DSCData();

            baselineExpData = new DSCData[2];
            baselineExpData[0] = new DSCData();
            baselineExpData[1] = new DSCData();

            sapphireExpData = new DSCData[2];
            sapphireExpData[0] = new DSCData();
            sapphireExpData[1] = new DSCData();

            sapphireTheoreticalData = new DSCData[2];
            sapphireTheoreticalData[0] = new DSCData();
            sapphireTheoreticalData[1] = new DSCData();

			subtractedExpData = new DSCData[2];
			subtractedExpData[0] = new DSCData();
			subtractedExpData[1] = new DSCData();

			xTimeTempToggle = true;
			// Matches the first state of the x-axis cycle in XTimeTempButton_Click.
			this.XTimeTempButton.Text = "x-Time";
			tempRateTitles = expData[0].TemperatureRateCalculationTitles();

		}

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
            this.label1 = new System.Windows.Forms.Label();
            this.FileNameTextBox = new System.Windows.Forms.TextBox();
            this.NewFileNameTextBox = new System.Windows.Forms.TextBox();
            this.NumberOfDataTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.GetDataButton = new System.Windows.Forms.Button();
            this.PlotCrystallinityButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ResetDataButton = new System.Windows.Forms.Button();
            this.PlotCrystLCpCDHmCheckBox = new System.Windows.Forms.CheckBox();
            this.PlotOriginalDataButton = new System.Windows.Forms.Button();
            this.PlotCrystLCpCheckBox = new System.Windows.Forms.CheckBox();
            this.PlotCrystExpCpcCpaCheckBox = new System.Windows.Forms.CheckBox();
            this.PlotEquationCheckBox = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.PlotRateOfCrystallizationButton = new System.Windows.Forms.Button();
            this.XTimeTempButton = new System.Windows.Forms.Button();
            this.PlotMagnificationTextBox = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.PlotPictureBox = new System.Windows.Forms.PictureBox();
            this.PlotInNewWindowCheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.SelectPolymerCheckBox = new System.Windows.Forms.CheckedListBox();
            this.ScaleHeatFlowToMatchCpaCheckBox = new System.Windows.Forms.CheckBox();
            this.LinearCpcNonlinearCpaCheckBox = new System.Windows.Forms.CheckBox();
            this.LinearCpCheckBox = new System.Windows.Forms.CheckBox();
            this.LinearCpConstantDeltaHmCheckBox = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.InitialCrystallinityTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.StartFromEndCheckBox = new System.Windows.Forms.CheckBox();
            this.CalculateCrystallinityButton = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.ScaleCpaToMathcHeatFlowCheckBox = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.CoolingRangeMinNoPointsTextBox = new System.Windows.Forms.TextBox();
            this.CoolingRangeMinRateTextBox = new System.Windows.Forms.TextBox();
            this.CoolingRangeMaxTextBox = new System.Windows.Forms.TextBox();
            this.CoolingRangeMinTextBox = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.HeatingRangeMinNoPointsTextBox = new System.Windows.Forms.TextBox();
            this.HeatingRangeMinRateTextBox = new System.Windows.Forms.TextBox();
            this.HeatingRangeMaxTextBox = new System.Windows.Forms.TextBox();
            this.HeatingRangeMinTextBox = new System.Windows.Forms.TextBox();
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox = new System.Windows.Forms.CheckBox();
            this.ScalingRangeUseCoolingCheckBox = new System.Windows.Forms.CheckBox();
            this.ScalingRangeUseHeatingCheckBox = new System.Windows.Forms.CheckBox();
            this.MakeAdjustmentsButton = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.CalibrateCpaCheckBox = new System.Windows.Forms.CheckBox();
            this.CalibrateCpcCheckBox = new System.Windows.Forms.CheckBox();
            this.NumberOfFilesForCpaTextBox = new System.Windows.Forms.TextBox();
            this.NumberOfFilesForCpcTextBox = new System.Windows.Forms.TextBox();
            this.CalibrateCpToDataButton = new System.Windows.Forms.Button();
            this.EquationCpcEquationCpaCheckBox = new System.Windows.Forms.CheckBox();
            this.LoadCpFromFileButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CpSplineFileNameTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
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
            this.NumberOfDataTextBox.Location = new System.Drawing.Point(120, 56);
            this.NumberOfDataTextBox.Name = "NumberOfDataTextBox";
            this.NumberOfDataTextBox.ReadOnly = true;
            this.NumberOfDataTextBox.Size = new System.Drawing.Size(168, 20);
            this.NumberOfDataTextBox.TabIndex = 3;
            this.NumberOfDataTextBox.Text = "0";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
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
            // PlotCrystallinityButton
            // 
            this.PlotCrystallinityButton.Location = new System.Drawing.Point(584, 104);
            this.PlotCrystallinityButton.Name = "PlotCrystallinityButton";
            this.PlotCrystallinityButton.Size = new System.Drawing.Size(96, 23);
            this.PlotCrystallinityButton.TabIndex = 19;
            this.PlotCrystallinityButton.Text = "Plot Crystallinity";
            this.PlotCrystallinityButton.Click += new System.EventHandler(this.PlotCrystallinityButton_Click);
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
            // ResetDataButton
            // 
            this.ResetDataButton.Location = new System.Drawing.Point(296, 32);
            this.ResetDataButton.Name = "ResetDataButton";
            this.ResetDataButton.Size = new System.Drawing.Size(104, 23);
            this.ResetDataButton.TabIndex = 36;
            this.ResetDataButton.Text = "Reset Data";
            this.ResetDataButton.Click += new System.EventHandler(this.ResetDataButton_Click);
            // 
            // PlotCrystLCpCDHmCheckBox
            // 
            this.PlotCrystLCpCDHmCheckBox.Location = new System.Drawing.Point(496, 8);
            this.PlotCrystLCpCDHmCheckBox.Name = "PlotCrystLCpCDHmCheckBox";
            this.PlotCrystLCpCDHmCheckBox.Size = new System.Drawing.Size(304, 24);
            this.PlotCrystLCpCDHmCheckBox.TabIndex = 39;
            this.PlotCrystLCpCDHmCheckBox.Text = "Crystallinity using linear Cp and constant heat of fusion";
            // 
            // PlotOriginalDataButton
            // 
            this.PlotOriginalDataButton.Location = new System.Drawing.Point(680, 128);
            this.PlotOriginalDataButton.Name = "PlotOriginalDataButton";
            this.PlotOriginalDataButton.Size = new System.Drawing.Size(152, 23);
            this.PlotOriginalDataButton.TabIndex = 56;
            this.PlotOriginalDataButton.Text = "Plot Original Data";
            this.PlotOriginalDataButton.Click += new System.EventHandler(this.PlotOriginalDataButton_Click);
            // 
            // PlotCrystLCpCheckBox
            // 
            this.PlotCrystLCpCheckBox.Location = new System.Drawing.Point(496, 32);
            this.PlotCrystLCpCheckBox.Name = "PlotCrystLCpCheckBox";
            this.PlotCrystLCpCheckBox.Size = new System.Drawing.Size(304, 24);
            this.PlotCrystLCpCheckBox.TabIndex = 57;
            this.PlotCrystLCpCheckBox.Text = "Crystallinity using linear Cp";
            // 
            // PlotCrystExpCpcCpaCheckBox
            // 
            this.PlotCrystExpCpcCpaCheckBox.Location = new System.Drawing.Point(496, 56);
            this.PlotCrystExpCpcCpaCheckBox.Name = "PlotCrystExpCpcCpaCheckBox";
            this.PlotCrystExpCpcCpaCheckBox.Size = new System.Drawing.Size(304, 24);
            this.PlotCrystExpCpcCpaCheckBox.TabIndex = 58;
            this.PlotCrystExpCpcCpaCheckBox.Text = "Crystallinity using experimental data fits of Cpc and Cpa";
            // 
            // PlotEquationCheckBox
            // 
            this.PlotEquationCheckBox.Location = new System.Drawing.Point(496, 80);
            this.PlotEquationCheckBox.Name = "PlotEquationCheckBox";
            this.PlotEquationCheckBox.Size = new System.Drawing.Size(88, 24);
            this.PlotEquationCheckBox.TabIndex = 59;
            this.PlotEquationCheckBox.Text = "Equation";
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(432, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(64, 16);
            this.label19.TabIndex = 60;
            this.label19.Text = "Plot Data:";
            // 
            // PlotRateOfCrystallizationButton
            // 
            this.PlotRateOfCrystallizationButton.Location = new System.Drawing.Point(680, 104);
            this.PlotRateOfCrystallizationButton.Name = "PlotRateOfCrystallizationButton";
            this.PlotRateOfCrystallizationButton.Size = new System.Drawing.Size(152, 23);
            this.PlotRateOfCrystallizationButton.TabIndex = 61;
            this.PlotRateOfCrystallizationButton.Text = "Plot Rate of Crystallization";
            this.PlotRateOfCrystallizationButton.Click += new System.EventHandler(this.PlotModifiedDataButton_Click);
            // 
            // XTimeTempButton
            // 
            this.XTimeTempButton.Location = new System.Drawing.Point(520, 104);
            this.XTimeTempButton.Name = "XTimeTempButton";
            this.XTimeTempButton.Size = new System.Drawing.Size(64, 23);
            this.XTimeTempButton.TabIndex = 64;
            this.XTimeTempButton.Text = "x-Time";
            this.XTimeTempButton.Click += new System.EventHandler(this.XTimeTempButton_Click);
            // 
            // PlotMagnificationTextBox
            // 
            this.PlotMagnificationTextBox.Location = new System.Drawing.Point(496, 104);
            this.PlotMagnificationTextBox.Name = "PlotMagnificationTextBox";
            this.PlotMagnificationTextBox.Size = new System.Drawing.Size(16, 20);
            this.PlotMagnificationTextBox.TabIndex = 73;
            this.PlotMagnificationTextBox.Text = "1";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(424, 112);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(72, 16);
            this.label22.TabIndex = 74;
            this.label22.Text = "Magnification";
            // 
            // PlotPictureBox
            // 
            this.PlotPictureBox.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.PlotPictureBox.Location = new System.Drawing.Point(440, 168);
            this.PlotPictureBox.Name = "PlotPictureBox";
            this.PlotPictureBox.Size = new System.Drawing.Size(396, 326);
            this.PlotPictureBox.TabIndex = 105;
            this.PlotPictureBox.TabStop = false;
            // 
            // PlotInNewWindowCheckBox
            // 
            this.PlotInNewWindowCheckBox.Location = new System.Drawing.Point(496, 128);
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
            this.label10.Location = new System.Drawing.Point(16, 504);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(240, 16);
            this.label10.TabIndex = 108;
            this.label10.Text = "Copyright Zalribex Ralratix (2003)";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 80);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 16);
            this.label11.TabIndex = 109;
            this.label11.Text = "Select Polymer";
            // 
            // SelectPolymerCheckBox
            // 
            this.SelectPolymerCheckBox.AllowDrop = true;
            this.SelectPolymerCheckBox.Location = new System.Drawing.Point(120, 80);
            this.SelectPolymerCheckBox.Name = "SelectPolymerCheckBox";
            this.SelectPolymerCheckBox.Size = new System.Drawing.Size(168, 19);
            this.SelectPolymerCheckBox.TabIndex = 110;
            this.SelectPolymerCheckBox.SelectedIndexChanged += new System.EventHandler(this.SelectPolymerCheckBox_OnSelectedIndexChanged);
            // 
            // ScaleHeatFlowToMatchCpaCheckBox
            // 
            this.ScaleHeatFlowToMatchCpaCheckBox.Location = new System.Drawing.Point(104, 344);
            this.ScaleHeatFlowToMatchCpaCheckBox.Name = "ScaleHeatFlowToMatchCpaCheckBox";
            this.ScaleHeatFlowToMatchCpaCheckBox.Size = new System.Drawing.Size(296, 24);
            this.ScaleHeatFlowToMatchCpaCheckBox.TabIndex = 115;
            this.ScaleHeatFlowToMatchCpaCheckBox.Text = "Scale heat flow to match linear Cpa around Tm";
            // 
            // LinearCpcNonlinearCpaCheckBox
            // 
            this.LinearCpcNonlinearCpaCheckBox.Location = new System.Drawing.Point(24, 168);
            this.LinearCpcNonlinearCpaCheckBox.Name = "LinearCpcNonlinearCpaCheckBox";
            this.LinearCpcNonlinearCpaCheckBox.Size = new System.Drawing.Size(368, 24);
            this.LinearCpcNonlinearCpaCheckBox.TabIndex = 114;
            this.LinearCpcNonlinearCpaCheckBox.Text = "Linear Cpc, Cubic spline Cpa (fit to data-use Calibrate Cp to data)";
            // 
            // LinearCpCheckBox
            // 
            this.LinearCpCheckBox.Location = new System.Drawing.Point(328, 144);
            this.LinearCpCheckBox.Name = "LinearCpCheckBox";
            this.LinearCpCheckBox.Size = new System.Drawing.Size(88, 24);
            this.LinearCpCheckBox.TabIndex = 113;
            this.LinearCpCheckBox.Text = "Linear Cp";
            // 
            // LinearCpConstantDeltaHmCheckBox
            // 
            this.LinearCpConstantDeltaHmCheckBox.Location = new System.Drawing.Point(136, 144);
            this.LinearCpConstantDeltaHmCheckBox.Name = "LinearCpConstantDeltaHmCheckBox";
            this.LinearCpConstantDeltaHmCheckBox.Size = new System.Drawing.Size(200, 24);
            this.LinearCpConstantDeltaHmCheckBox.TabIndex = 112;
            this.LinearCpConstantDeltaHmCheckBox.Text = "Linear Cp, Constant heat of fusion";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(16, 144);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 16);
            this.label12.TabIndex = 111;
            this.label12.Text = "Calculate based on:";
            // 
            // InitialCrystallinityTextBox
            // 
            this.InitialCrystallinityTextBox.Location = new System.Drawing.Point(120, 112);
            this.InitialCrystallinityTextBox.Name = "InitialCrystallinityTextBox";
            this.InitialCrystallinityTextBox.Size = new System.Drawing.Size(168, 20);
            this.InitialCrystallinityTextBox.TabIndex = 117;
            this.InitialCrystallinityTextBox.Text = "0";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(16, 112);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(104, 16);
            this.label18.TabIndex = 116;
            this.label18.Text = "Initial Crystallinity";
            // 
            // StartFromEndCheckBox
            // 
            this.StartFromEndCheckBox.Location = new System.Drawing.Point(296, 112);
            this.StartFromEndCheckBox.Name = "StartFromEndCheckBox";
            this.StartFromEndCheckBox.Size = new System.Drawing.Size(112, 24);
            this.StartFromEndCheckBox.TabIndex = 118;
            this.StartFromEndCheckBox.Text = "Start from end";
            // 
            // CalculateCrystallinityButton
            // 
            this.CalculateCrystallinityButton.BackColor = System.Drawing.Color.DarkGray;
            this.CalculateCrystallinityButton.Location = new System.Drawing.Point(280, 504);
            this.CalculateCrystallinityButton.Name = "CalculateCrystallinityButton";
            this.CalculateCrystallinityButton.Size = new System.Drawing.Size(128, 23);
            this.CalculateCrystallinityButton.TabIndex = 119;
            this.CalculateCrystallinityButton.Text = "Calculate Crystallinity";
            this.CalculateCrystallinityButton.Click += new System.EventHandler(this.CalculateCrystallinityButton_Click);
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(16, 344);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(88, 16);
            this.label20.TabIndex = 120;
            this.label20.Text = "Adjustments:";
            // 
            // ScaleCpaToMathcHeatFlowCheckBox
            // 
            this.ScaleCpaToMathcHeatFlowCheckBox.Location = new System.Drawing.Point(104, 368);
            this.ScaleCpaToMathcHeatFlowCheckBox.Name = "ScaleCpaToMathcHeatFlowCheckBox";
            this.ScaleCpaToMathcHeatFlowCheckBox.Size = new System.Drawing.Size(264, 24);
            this.ScaleCpaToMathcHeatFlowCheckBox.TabIndex = 121;
            this.ScaleCpaToMathcHeatFlowCheckBox.Text = "Scale Linear Cpa to match heat flow around Tm";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(304, 392);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(48, 16);
            this.label23.TabIndex = 130;
            this.label23.Text = "Points";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(240, 392);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(48, 16);
            this.label24.TabIndex = 129;
            this.label24.Text = "RateMin";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(160, 392);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(48, 16);
            this.label25.TabIndex = 128;
            this.label25.Text = "Tmax";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(104, 392);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(48, 16);
            this.label26.TabIndex = 127;
            this.label26.Text = "Tmin";
            // 
            // CoolingRangeMinNoPointsTextBox
            // 
            this.CoolingRangeMinNoPointsTextBox.Location = new System.Drawing.Point(304, 416);
            this.CoolingRangeMinNoPointsTextBox.Name = "CoolingRangeMinNoPointsTextBox";
            this.CoolingRangeMinNoPointsTextBox.Size = new System.Drawing.Size(56, 20);
            this.CoolingRangeMinNoPointsTextBox.TabIndex = 125;
            this.CoolingRangeMinNoPointsTextBox.Text = "10";
            // 
            // CoolingRangeMinRateTextBox
            // 
            this.CoolingRangeMinRateTextBox.Location = new System.Drawing.Point(248, 416);
            this.CoolingRangeMinRateTextBox.Name = "CoolingRangeMinRateTextBox";
            this.CoolingRangeMinRateTextBox.Size = new System.Drawing.Size(56, 20);
            this.CoolingRangeMinRateTextBox.TabIndex = 124;
            this.CoolingRangeMinRateTextBox.Text = "50";
            // 
            // CoolingRangeMaxTextBox
            // 
            this.CoolingRangeMaxTextBox.Location = new System.Drawing.Point(160, 416);
            this.CoolingRangeMaxTextBox.Name = "CoolingRangeMaxTextBox";
            this.CoolingRangeMaxTextBox.Size = new System.Drawing.Size(56, 20);
            this.CoolingRangeMaxTextBox.TabIndex = 123;
            this.CoolingRangeMaxTextBox.Text = "0.002";
            // 
            // CoolingRangeMinTextBox
            // 
            this.CoolingRangeMinTextBox.Location = new System.Drawing.Point(104, 416);
            this.CoolingRangeMinTextBox.Name = "CoolingRangeMinTextBox";
            this.CoolingRangeMinTextBox.Size = new System.Drawing.Size(56, 20);
            this.CoolingRangeMinTextBox.TabIndex = 122;
            this.CoolingRangeMinTextBox.Text = "0.1";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 384);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(80, 32);
            this.label27.TabIndex = 131;
            this.label27.Text = "Scaling range Conditions:";
            // 
            // HeatingRangeMinNoPointsTextBox
            // 
            this.HeatingRangeMinNoPointsTextBox.Location = new System.Drawing.Point(304, 440);
            this.HeatingRangeMinNoPointsTextBox.Name = "HeatingRangeMinNoPointsTextBox";
            this.HeatingRangeMinNoPointsTextBox.Size = new System.Drawing.Size(56, 20);
            this.HeatingRangeMinNoPointsTextBox.TabIndex = 135;
            this.HeatingRangeMinNoPointsTextBox.Text = "10";
            // 
            // HeatingRangeMinRateTextBox
            // 
            this.HeatingRangeMinRateTextBox.Location = new System.Drawing.Point(248, 440);
            this.HeatingRangeMinRateTextBox.Name = "HeatingRangeMinRateTextBox";
            this.HeatingRangeMinRateTextBox.Size = new System.Drawing.Size(56, 20);
            this.HeatingRangeMinRateTextBox.TabIndex = 134;
            this.HeatingRangeMinRateTextBox.Text = "50";
            // 
            // HeatingRangeMaxTextBox
            // 
            this.HeatingRangeMaxTextBox.Location = new System.Drawing.Point(160, 440);
            this.HeatingRangeMaxTextBox.Name = "HeatingRangeMaxTextBox";
            this.HeatingRangeMaxTextBox.Size = new System.Drawing.Size(56, 20);
            this.HeatingRangeMaxTextBox.TabIndex = 133;
            this.HeatingRangeMaxTextBox.Text = "0.002";
            // 
            // HeatingRangeMinTextBox
            // 
            this.HeatingRangeMinTextBox.Location = new System.Drawing.Point(104, 440);
            this.HeatingRangeMinTextBox.Name = "HeatingRangeMinTextBox";
            this.HeatingRangeMinTextBox.Size = new System.Drawing.Size(56, 20);
            this.HeatingRangeMinTextBox.TabIndex = 132;
            this.HeatingRangeMinTextBox.Text = "0.1";
            // 
            // UseSeperateCorrectionForHeatingAndCoolingCheckBox
            // 
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.Location = new System.Drawing.Point(24, 464);
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.Name = "UseSeperateCorrectionForHeatingAndCoolingCheckBox";
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.Size = new System.Drawing.Size(264, 24);
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.TabIndex = 138;
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.Text = "Use seperate correction for heating and cooling";
            // 
            // ScalingRangeUseCoolingCheckBox
            // 
            this.ScalingRangeUseCoolingCheckBox.Checked = true;
            this.ScalingRangeUseCoolingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ScalingRangeUseCoolingCheckBox.Location = new System.Drawing.Point(24, 416);
            this.ScalingRangeUseCoolingCheckBox.Name = "ScalingRangeUseCoolingCheckBox";
            this.ScalingRangeUseCoolingCheckBox.Size = new System.Drawing.Size(88, 24);
            this.ScalingRangeUseCoolingCheckBox.TabIndex = 140;
            this.ScalingRangeUseCoolingCheckBox.Text = "Use cooling";
            // 
            // ScalingRangeUseHeatingCheckBox
            // 
            this.ScalingRangeUseHeatingCheckBox.Location = new System.Drawing.Point(24, 440);
            this.ScalingRangeUseHeatingCheckBox.Name = "ScalingRangeUseHeatingCheckBox";
            this.ScalingRangeUseHeatingCheckBox.Size = new System.Drawing.Size(88, 24);
            this.ScalingRangeUseHeatingCheckBox.TabIndex = 141;
            this.ScalingRangeUseHeatingCheckBox.Text = "Use heating";
            // 
            // MakeAdjustmentsButton
            // 
            this.MakeAdjustmentsButton.BackColor = System.Drawing.Color.DarkGray;
            this.MakeAdjustmentsButton.Location = new System.Drawing.Point(280, 472);
            this.MakeAdjustmentsButton.Name = "MakeAdjustmentsButton";
            this.MakeAdjustmentsButton.Size = new System.Drawing.Size(128, 23);
            this.MakeAdjustmentsButton.TabIndex = 142;
            this.MakeAdjustmentsButton.Text = "Make Adjustments";
            this.MakeAdjustmentsButton.Click += new System.EventHandler(this.MakeAdjustmentsButton_Click);
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(32, 280);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(120, 16);
            this.label28.TabIndex = 143;
            this.label28.Text = "Calibrate Cp to data:";
            // 
            // CalibrateCpaCheckBox
            // 
            this.CalibrateCpaCheckBox.Location = new System.Drawing.Point(104, 296);
            this.CalibrateCpaCheckBox.Name = "CalibrateCpaCheckBox";
            this.CalibrateCpaCheckBox.Size = new System.Drawing.Size(96, 24);
            this.CalibrateCpaCheckBox.TabIndex = 144;
            this.CalibrateCpaCheckBox.Text = "Calibrate Cpa";
            // 
            // CalibrateCpcCheckBox
            // 
            this.CalibrateCpcCheckBox.Location = new System.Drawing.Point(104, 320);
            this.CalibrateCpcCheckBox.Name = "CalibrateCpcCheckBox";
            this.CalibrateCpcCheckBox.Size = new System.Drawing.Size(96, 24);
            this.CalibrateCpcCheckBox.TabIndex = 145;
            this.CalibrateCpcCheckBox.Text = "Calibrate Cpc";
            // 
            // NumberOfFilesForCpaTextBox
            // 
            this.NumberOfFilesForCpaTextBox.Location = new System.Drawing.Point(232, 296);
            this.NumberOfFilesForCpaTextBox.Name = "NumberOfFilesForCpaTextBox";
            this.NumberOfFilesForCpaTextBox.Size = new System.Drawing.Size(40, 20);
            this.NumberOfFilesForCpaTextBox.TabIndex = 146;
            this.NumberOfFilesForCpaTextBox.Text = "1";
            // 
            // NumberOfFilesForCpcTextBox
            // 
            this.NumberOfFilesForCpcTextBox.Location = new System.Drawing.Point(232, 320);
            this.NumberOfFilesForCpcTextBox.Name = "NumberOfFilesForCpcTextBox";
            this.NumberOfFilesForCpcTextBox.Size = new System.Drawing.Size(40, 20);
            this.NumberOfFilesForCpcTextBox.TabIndex = 147;
            this.NumberOfFilesForCpcTextBox.Text = "1";
            // 
            // CalibrateCpToDataButton
            // 
            this.CalibrateCpToDataButton.BackColor = System.Drawing.Color.DarkGray;
            this.CalibrateCpToDataButton.Location = new System.Drawing.Point(336, 296);
            this.CalibrateCpToDataButton.Name = "CalibrateCpToDataButton";
            this.CalibrateCpToDataButton.Size = new System.Drawing.Size(80, 23);
            this.CalibrateCpToDataButton.TabIndex = 148;
            this.CalibrateCpToDataButton.Text = "Calibrate Cp";
            this.CalibrateCpToDataButton.Click += new System.EventHandler(this.CalibrateCpToDataButton_Click);
            // 
            // EquationCpcEquationCpaCheckBox
            // 
            this.EquationCpcEquationCpaCheckBox.Location = new System.Drawing.Point(24, 200);
            this.EquationCpcEquationCpaCheckBox.Name = "EquationCpcEquationCpaCheckBox";
            this.EquationCpcEquationCpaCheckBox.Size = new System.Drawing.Size(248, 24);
            this.EquationCpcEquationCpaCheckBox.TabIndex = 149;
            this.EquationCpcEquationCpaCheckBox.Text = "Linear Cpc, Nonlinear Cpa (from equation)";
            // 
            // LoadCpFromFileButton
            // 
            this.LoadCpFromFileButton.BackColor = System.Drawing.Color.DarkGray;
            this.LoadCpFromFileButton.Location = new System.Drawing.Point(336, 256);
            this.LoadCpFromFileButton.Name = "LoadCpFromFileButton";
            this.LoadCpFromFileButton.Size = new System.Drawing.Size(80, 23);
            this.LoadCpFromFileButton.TabIndex = 150;
            this.LoadCpFromFileButton.Text = "Load Cp";
            this.LoadCpFromFileButton.Click += new System.EventHandler(this.LoadCpFromFileButton_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(16, 232);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(288, 16);
            this.label3.TabIndex = 151;
            this.label3.Text = "Get Cp splines: (only for calculation with splines)";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(32, 256);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(168, 16);
            this.label4.TabIndex = 152;
            this.label4.Text = "Load existing splines from file:";
            // 
            // CpSplineFileNameTextBox
            // 
            this.CpSplineFileNameTextBox.Location = new System.Drawing.Point(200, 256);
            this.CpSplineFileNameTextBox.Name = "CpSplineFileNameTextBox";
            this.CpSplineFileNameTextBox.Size = new System.Drawing.Size(136, 20);
            this.CpSplineFileNameTextBox.TabIndex = 153;
            this.CpSplineFileNameTextBox.Text = "PETSplines.csv";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(192, 280);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 16);
            this.label5.TabIndex = 154;
            this.label5.Text = "Number of segments to fit";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.DarkGray;
            this.button2.Location = new System.Drawing.Point(336, 320);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 23);
            this.button2.TabIndex = 155;
            this.button2.Text = "Save Cp";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(848, 541);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.button2,
            this.label5,
            this.CpSplineFileNameTextBox,
            this.label4,
            this.label3,
            this.LoadCpFromFileButton,
            this.EquationCpcEquationCpaCheckBox,
            this.CalibrateCpToDataButton,
            this.NumberOfFilesForCpcTextBox,
            this.NumberOfFilesForCpaTextBox,
            this.CalibrateCpcCheckBox,
            this.CalibrateCpaCheckBox,
            this.label28,
            this.MakeAdjustmentsButton,
            this.UseSeperateCorrectionForHeatingAndCoolingCheckBox,
            this.HeatingRangeMinNoPointsTextBox,
            this.HeatingRangeMinRateTextBox,
            this.HeatingRangeMaxTextBox,
            this.HeatingRangeMinTextBox,
            this.label23,
            this.label24,
            this.label25,
            this.label26,
            this.CoolingRangeMinNoPointsTextBox,
            this.CoolingRangeMinRateTextBox,
            this.CoolingRangeMaxTextBox,
            this.CoolingRangeMinTextBox,
            this.PlotMagnificationTextBox,
            this.ScaleCpaToMathcHeatFlowCheckBox,
            this.label20,
            this.CalculateCrystallinityButton,
            this.StartFromEndCheckBox,
            this.InitialCrystallinityTextBox,
            this.label18,
            this.ScaleHeatFlowToMatchCpaCheckBox,
            this.LinearCpcNonlinearCpaCheckBox,
            this.LinearCpCheckBox,
            this.LinearCpConstantDeltaHmCheckBox,
            this.label12,
            this.SelectPolymerCheckBox,
            this.label11,
            this.label10,
            this.button1,
            this.PlotInNewWindowCheckBox,
            this.PlotPictureBox,
            this.label22,
            this.XTimeTempButton,
            this.PlotRateOfCrystallizationButton,
            this.label19,
            this.PlotEquationCheckBox,
            this.PlotCrystExpCpcCpaCheckBox,
            this.PlotCrystLCpCheckBox,
            this.PlotOriginalDataButton,
            this.PlotCrystLCpCDHmCheckBox,
            this.ResetDataButton,
            this.SaveButton,
            this.PlotCrystallinityButton,
            this.GetDataButton,
            this.label6,
            this.label2,
            this.NumberOfDataTextBox,
            this.NewFileNameTextBox,
            this.FileNameTextBox,
            this.label1,
            this.ScalingRangeUseCoolingCheckBox,
            this.ScalingRangeUseHeatingCheckBox,
            this.label27});
            this.Name = "Form1";
            this.Text = "DSC Crystallinity Calculator  ";
            this.ResumeLayout(false);

        }
		#endregion

		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Runs the message loop with this form as the main window. Windows Forms requires the
			// STAThread attribute on Main.
			Application.Run(new Form1());
		}



		/// <summary>
		/// Reads the adjusted heat-flow file for the typed name; for example, "isot 215.csv" is
		/// read from "Modified-HeatFlow-isot 215.csv". It then proposes an output name, shows the
		/// point count and copies the data into expData[0]. Earlier model results and their flags
		/// are left as they were.
		/// </summary>
		private void GetDataButton_Click(object sender, System.EventArgs e)
		{

            this.originalExpData = new DSCData();
            this.originalExpData.FileName = "Modified-HeatFlow-" + FileNameTextBox.Text;
            this.originalExpData.LoadDataFromDSCDataAdjusterFile();
			this.NewFileNameTextBox.Text = "CrystallinityFor-" + FileNameTextBox.Text;
			this.NumberOfDataTextBox.Text = Convert.ToString(this.originalExpData.NumberOfDataPoints);

            // Refreshing expData[0] here discards any heat-flow scaling made to the previous run.
            ResetData(originalExpData, out expData[0]);
			
		}
		
		/// <summary>
		/// Builds a new DSCData with the source's count, type, name, mass and operation log. It
		/// then fills Time, HeatFlow, Temp and TempRate index by index over NumberOfDataPoints,
		/// without assigning the source arrays. The models write crystallinity into the copy's
		/// HeatFlow and TempRate, so this index-by-index filling matters for keeping expData[0]
		/// unchanged.
		/// </summary>
		private void SetExpDataEqualToOtherExpData(DSCData setValue,out DSCData outValue)
		{
			outValue = new DSCData();
			outValue.NumberOfDataPoints = setValue.NumberOfDataPoints;
			outValue.DSCDataType = setValue.DSCDataType;
			outValue.FileName = setValue.FileName;
			outValue.Mass = setValue.Mass;
			outValue.OperationsConductedOnData = setValue.OperationsConductedOnData;

			for (int i = 0; i < setValue.NumberOfDataPoints; i++)
			{
				
				outValue.Time[i] = setValue.Time[i];
				outValue.HeatFlow[i] = setValue.HeatFlow[i];
				outValue.Temp[i] = setValue.Temp[i];
				outValue.TempRate[i] = setValue.TempRate[i];
				
			}
		}

		/// <summary>
		/// Unpacks the count, time, temperature and heat flow of a run into new arrays sized to
		/// NumberOfDataPoints.
		/// </summary>
		private void GetFieldsFromExpdata(DSCData ed ,out int number, out double[] time, out double[] temp, out double[] heatFlow)
		{
			number = ed.NumberOfDataPoints;
			time = new double[number];
			heatFlow = new double[number];
			temp = new double[number];
				
			for (int i = 0; i < ed.NumberOfDataPoints-1; i++)
			{
				time[i]  = ed.Time[i];
				heatFlow[i] = ed.HeatFlow[i];
				temp[i] = ed.Temp[i];
			}

		}
		
		/// <summary>
		/// Writes each finished model to its own file, named with a model prefix plus the input
		/// file name; for example, "Crystallinity-BasedOn-LinearCp-isot 215.csv". Models whose flag
		/// is false are skipped, so if no model has run, nothing is written.
		/// </summary>
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			string outFileName;

			if (calculationTypeDone[0])
			{
                outFileName = "Crystallinity-BasedOn-LinearCp-ConstHm-" + FileNameTextBox.Text;
				CrystLCpCDHm.WriteCrystallinityToFile(outFileName);
			}
			if (calculationTypeDone[1])
			{
                outFileName = "Crystallinity-BasedOn-LinearCp-" + FileNameTextBox.Text;
				CrystLCp.WriteCrystallinityToFile(outFileName);
			}
			if (calculationTypeDone[2])
			{
				outFileName = "Crystallinity-BasedOn-SpineCalibratedCpToData-" + FileNameTextBox.Text;
				CrystSplineCp.WriteCrystallinityToFile(outFileName);
			}
			if (calculationTypeDone[3])
			{
				outFileName = "Crystallinity-BasedOn-StoredEquationForCp-" + FileNameTextBox.Text;
				CrystEquationCp.WriteCrystallinityToFile(outFileName);
			}
			
		}
        /// <summary>
        /// Copies dIn into dOut and clears dOut's operation log, so the copy is treated as
        /// unprocessed.
        /// </summary>
        private void ResetData(DSCData dIn, out DSCData dOut)
        {
            this.SetExpDataEqualToOtherExpData(dIn, out dOut);
            dOut.OperationsConductedOnData = "";
        }

        /// <summary>
        /// Restores expData[0] from the loaded run, which undoes heat-flow scaling. The Cpa
        /// constants and the splines keep their adjusted values.
        /// </summary>
        private void ResetDataButton_Click(object sender, System.EventArgs e)
        {
			ResetData(originalExpData, out expData[0]);

		}
		

		/// <summary>
		/// Finds runs of consecutive points where the slope stays small and the overall change in Y
		/// is small, and reports each run's start index, end index and mean Y. The first pass only
		/// counts, so the output arrays can be sized exactly; the second pass fills them. The two
		/// passes must keep identical tests, or the second pass could write past the arrays.
		/// </summary>
		private void FindConstantRanges(int numberOfPoints, double[] X, double[] Y,double MaxDeltaY, double MaxDYDX,double MinDeltaXOfRange, int MinDataPointsInRange,
			out int NumberOfConstantYRanges, out int[] Start, out int[] End, out double[] YOfRange)
		{
			

			//Calculate changes in Y from data point to data point
			double[] deltaY;
			CalculateChangeInData(Y, out deltaY);
			
			//Calculate the slopes of the lines connecting points
			double[] dydx;
			CalculateDyDx(X, Y, out dydx);

			//Find the number of constant ranges
			NumberOfConstantYRanges = 0;
			// A run starts at any point where |dY/dX| is below MaxDYDX. It grows until the first
			// point that fails that test, or until the data ends if no point fails.
			for (int i = 0; i < numberOfPoints; i++)
			{
				int endOfRange;
				double totalChangeInYForRange;
				if (Math.Abs(dydx[i]) < MaxDYDX)
				{
					int startOfRange = i;
					endOfRange = i;
					totalChangeInYForRange = 0;
					for (int j = i + 1; j < numberOfPoints; j++)
					{
						if (Math.Abs(dydx[j]) < MaxDYDX)
						{
							endOfRange = j;
							// Adding successive differences telescopes, so the total equals Y[end]
							// - Y[start]. For example, Y = 5.00, 5.10, 5.05 gives 0.10 - 0.05 =
							// 0.05.
							totalChangeInYForRange = totalChangeInYForRange + deltaY[j-1];
						}
						else
						{
							endOfRange = j - 1;
							break;
						}
					}
					// A run is kept only if it spans more than MinDataPointsInRange steps, more
					// than MinDeltaXOfRange in X, and less than MaxDeltaY of net change. If a run
					// is rejected, i is not advanced, so the next search starts at the following
					// point inside the same run.
					if ( endOfRange - startOfRange > MinDataPointsInRange &&
						X[endOfRange] - X[startOfRange] > MinDeltaXOfRange &&
						Math.Abs(totalChangeInYForRange) < MaxDeltaY)
					{
						NumberOfConstantYRanges++;
						// Jumping to the run's end (the loop then adds one) keeps accepted runs
						// from overlapping.
						i = endOfRange;
					}
				}
			}



			// Arrays are sized from the first pass's count before the counter is reset for the
			// filling pass.
			Start = new int[NumberOfConstantYRanges];
			End = new int[NumberOfConstantYRanges];
			YOfRange = new double[NumberOfConstantYRanges];
			
			//Find the number of constant ranges
			NumberOfConstantYRanges = 0;
			for (int i = 0; i < numberOfPoints; i++)
			{
				int endOfRange;
				double totalChangeInYForRange;
				if (Math.Abs(dydx[i]) < MaxDYDX)
				{
					int startOfRange = i;
					endOfRange = i;
					totalChangeInYForRange = 0;
					for (int j = i + 1; j < numberOfPoints; j++)
					{
						if (Math.Abs(dydx[j]) < MaxDYDX)
						{
							endOfRange = j;
							totalChangeInYForRange = totalChangeInYForRange + deltaY[j-1];
						}
						else
						{
							endOfRange = j - 1;
							break;
						}
					}
					if ( endOfRange - startOfRange > MinDataPointsInRange &&
						X[endOfRange] - X[startOfRange] > MinDeltaXOfRange &&
						Math.Abs(totalChangeInYForRange) < MaxDeltaY)
					{
						Start[NumberOfConstantYRanges] = startOfRange;
						End[NumberOfConstantYRanges] = endOfRange;
						double totalYForRange = 0;
						for (int j = startOfRange;j<endOfRange+1;j++)
						{
							totalYForRange = totalYForRange + Y[j];
						}
						// Mean of Y over the inclusive range. For example, indices 3 to 5 holding
						// Y = 2, 4 and 6 average to 4.
						YOfRange[NumberOfConstantYRanges] = totalYForRange/System.Convert.ToDouble(endOfRange-startOfRange+1);
						NumberOfConstantYRanges++;
						i = endOfRange;
					}
				}
			}
		}

		/// <summary>
		/// Applies the same two-pass search as FindConstantRanges to a DSC run. A run qualifies
		/// when its temperature rate is small, it spans more than MinDataPoints steps and more than
		/// MinDeltaTime in time, and its net temperature change is under MaxDeltaTheta. TempOfRange
		/// holds each run's mean temperature.
		/// </summary>
		private void FindConstantTempRanges(DSCData dIn, double MaxDeltaTheta, double MaxThetaDot, double MinDeltaTime, int MinDataPoints,
			out int NumberOfConstantThetaRanges, out int[] Start, out int[] End, out double[] TempOfRange)
		{
			
			//Calculate changes in Y from data point to data point
			double[] deltaTheta;
			CalculateChangeInData(dIn.Temp, out deltaTheta);
			
			//Calculate Temp with time
			double[] thetaDot;
			CalculateThetaDot(dIn, out thetaDot);

			// The tests below read the run's stored TempRate, which replaces the array computed
			// just above.
			thetaDot = dIn.TempRate;
			//Find the number of constant ranges
			NumberOfConstantThetaRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				int endOfRange;
				double totalChangeInThetaForRange;
				if (Math.Abs(thetaDot[i]) < MaxThetaDot)
				{
					int startOfRange = i;
					endOfRange = i;
					totalChangeInThetaForRange = 0;
					for (int j = i + 1; j < dIn.NumberOfDataPoints; j++)
					{
						if (Math.Abs(thetaDot[j]) < MaxThetaDot)
						{
							endOfRange = j;
							totalChangeInThetaForRange = totalChangeInThetaForRange + deltaTheta[j-1];
						}
						else
						{
							endOfRange = j - 1;
							break;
						}
					}
					if ( endOfRange - startOfRange > MinDataPoints &&
						dIn.Time[endOfRange] - dIn.Time[startOfRange] > MinDeltaTime &&
						Math.Abs(totalChangeInThetaForRange) < MaxDeltaTheta)
					{
						NumberOfConstantThetaRanges++;
						i = endOfRange;
					}
				}
			}



			Start = new int[NumberOfConstantThetaRanges];
			End = new int[NumberOfConstantThetaRanges];
			TempOfRange = new double[NumberOfConstantThetaRanges];
			
			//Find the number of constant ranges
			NumberOfConstantThetaRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				int endOfRange;
				double totalChangeInThetaForRange;
				if (Math.Abs(thetaDot[i]) < MaxThetaDot)
				{
					int startOfRange = i;
					endOfRange = i;
					totalChangeInThetaForRange = 0;
					for (int j = i + 1; j < dIn.NumberOfDataPoints; j++)
					{
						if (Math.Abs(thetaDot[j]) < MaxThetaDot)
						{
							endOfRange = j;
							totalChangeInThetaForRange = totalChangeInThetaForRange + deltaTheta[j-1];
						}
						else
						{
							endOfRange = j - 1;
							break;
						}
					}
					if ( endOfRange - startOfRange > MinDataPoints &&
						dIn.Time[endOfRange] - dIn.Time[startOfRange] > MinDeltaTime &&
						Math.Abs(totalChangeInThetaForRange) < MaxDeltaTheta)
					{
						Start[NumberOfConstantThetaRanges] = startOfRange;
						End[NumberOfConstantThetaRanges] = endOfRange;
						double totalThetaForRange = 0;
						for (int j = startOfRange;j<endOfRange+1;j++)
						{
							totalThetaForRange = totalThetaForRange + dIn.Temp[j];
						}
						TempOfRange[NumberOfConstantThetaRanges] = totalThetaForRange/System.Convert.ToDouble(endOfRange-startOfRange+1);
						NumberOfConstantThetaRanges++;
						i = endOfRange;
					}
				}
			}
		}
		/// <summary>
		/// Estimates dTemp/dTime with one-sided differences at the two ends and centred differences
		/// inside. For example, temperatures 100, 101 and 103 at times 0, 1 and 2 give 1, 1.5 and
		/// 2. It needs at least two points and distinct neighbouring times.
		/// </summary>
		private void CalculateThetaDot(DSCData data, out double[] thetaDot)
		{
			thetaDot = new double[data.NumberOfDataPoints];
			thetaDot[0] = (data.Temp[1] - data.Temp[0])/(data.Time[1] - data.Time[0] );
			for (int i = 1; i < data.NumberOfDataPoints-1; i++)
			{
				thetaDot[i] = (data.Temp[i+1] - data.Temp[i-1])/(data.Time[i+1] - data.Time[i-1]);
			}
			thetaDot[data.NumberOfDataPoints - 1] = (data.Temp[data.NumberOfDataPoints - 1] - data.Temp[data.NumberOfDataPoints-2])/(data.Time[data.NumberOfDataPoints- 1] - data.Time[data.NumberOfDataPoints-2] );
		}

		/// <summary>
		/// Wraps the arrays in an XYData and lets it compute the slopes. Only x.Length is passed as
		/// the count, so y must be at least as long as x.
		/// </summary>
		private void CalculateDyDx(double[] x, double[] y,out double[] DyDx)
		{
			XYData xy  = new XYData();
			xy.NumberOfData = x.Length;
			xy.X = x;
			xy.Y = y;
			
			xy.CalculateDYDX(out DyDx);
		}
		/// <summary>
		/// From index 1 on, each heat[i] is HeatFlow[i-1] times the time step up to point i.
		/// initialHeat fills index 0.
		/// </summary>
		private void CalculateHeat(DSCData data, double initialHeat, out double[] heat)
		{
			heat = new double[data.NumberOfDataPoints];
			heat[0] = initialHeat;
			for 	(int i = 1; i<data.NumberOfDataPoints; i++)
			{
				heat[i] = data.HeatFlow[i-1]*(data.Time[i]-data.Time[i-1]);
				
			}
		}
		/// <summary>
		/// Forward differences, one fewer than the input; for example, {1, 4, 9} gives {3, 5}.
		/// Entry k belongs to the step from point k to point k+1, which is why callers add
		/// deltaY[j-1] when extending a run to point j.
		/// </summary>
		private void CalculateChangeInData(double[] data, out double[] changeInData)
		{
			changeInData = new double[data.Length-1];
			for (int i = 0; i < data.Length-1; i++)
				changeInData[i] = data[i+1] - data[i];
			
		}

		/// <summary>
		/// Cycles the x-axis choice through Time, Temp, Cryst, CrystRate and back to Time; any
		/// unexpected text falls back to Time. The button text itself is the state that
		/// AddDataToPlot and the plot titles read.
		/// </summary>
		private void XTimeTempButton_Click(object sender, System.EventArgs e)
		{
			if (this.XTimeTempButton.Text == "x-Time")
			{
				this.XTimeTempButton.Text = "x-Temp";
			}
			else if (this.XTimeTempButton.Text == "x-Temp")
			{
				this.XTimeTempButton.Text = "x-Cryst";
			}
			else if (this.XTimeTempButton.Text == "x-Cryst")
			{
				this.XTimeTempButton.Text = "x-CrystRate";
			}
			else
				this.XTimeTempButton.Text = "x-Time";
		}


		/// <summary>
		/// Uses the run's file name as the legend.
		/// </summary>
		private PlotData AddDataToPlot(PlotData pd, int index, DSCData data)
		{
			return AddDataToPlot(pd, index, data, data.FileName);
		}

		/// <summary>
		/// x follows the x-axis button and y the yAxis mode of the plot handler. The
		/// crystallinity models keep crystallinity in HeatFlow and its rate in TempRate.
		/// </summary>
		private PlotData AddDataToPlot(PlotData pd, int index, DSCData data, string legend)
		{
			// Any button text other than the three matched below plots against Time.
			double[] x = data.Time;
			if (this.XTimeTempButton.Text == "x-Temp")
				x = data.Temp;
			else if (this.XTimeTempButton.Text == "x-Cryst")
				x = data.HeatFlow;
			else if (this.XTimeTempButton.Text == "x-CrystRate")
				x = data.TempRate;

			double[] y = data.HeatFlow;
			if (this.yAxis == "y-CrystRate")
				y = data.TempRate;

			return AddDataToPlot(pd, index, x, y, legend);
		}

		/// <summary>
		/// Puts the points (x[i], y[i]) into data set index of the plot, with the given legend.
		/// </summary>
		private PlotData AddDataToPlot(PlotData pd, int index, double[] x, double[] y, string legend)
		{
			// Replaces data set index with a new set of x.Length rows, each holding (x, y), so y
			// must be at least as long as x. Callers set NumberOfDataSets first, counting the same
			// sets they then add.
			pd.Data[index] = new MyDataSet(x.Length);
			pd.Data[index].NumberOfDataPoints = x.Length;
			for (int i = 0; i < x.Length; i++)
			{
				pd.Data[index].Data[i, 0] = x[i];
				pd.Data[index].Data[i, 1] = y[i];
			}
			pd.Data[index].Legend.TextString = legend;
			return pd;
		}

        /// <summary>
        /// Plots heat flow for each checked model that has run. The sets are counted first with the
        /// same tests used to add them, so NumberOfDataSets matches the number of sets filled. The
        /// spline box adds originalExpData and the equation box adds expData[0].
        /// </summary>
        private void PlotOriginalDataButton_Click(object sender, System.EventArgs e)
        {
			
			this.yAxis = "y-HeatFlow";


			// The counting pass must mirror the adding pass below, or data set indices and
			// NumberOfDataSets would disagree.
			int numberOfCalcs = 0;
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
					numberOfCalcs++;
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
					numberOfCalcs++;
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
					numberOfCalcs++;
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
					numberOfCalcs++;
			}

			PlotData pd = new PlotData();
            pd.Magnification =1;			
			pd.NumberOfDataSets = numberOfCalcs;
			int plotDataSetNumber = 0; 
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCpCDHm);
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCp);
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, originalExpData);
					plotDataSetNumber++;
				}
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, expData[0]);
					plotDataSetNumber++;
				}
			}

			
			// Heat flow is plotted only against time or temperature. In the Cryst and CrystRate x
			// modes, the handler shows a message and returns before drawing, so the previous
			// picture stays in place.
			pd.PlotTitles.Title.TextString = "Original Data";
			if (this.XTimeTempButton.Text == "x-Time")
				pd.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else if (this.XTimeTempButton.Text == "x-Temp")
				pd.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			else
			{
				MessageBox.Show("X-axis can only be time or temperature");		
				return;
			}
			
			pd.PlotTitles.YAxisTitle.TextString = "Heat Flow, W/g";

			pd.PlotLayout340x440();
			pd.UseDefaultLinesAndSymbols();

			// The metafile goes into the picture box. With the copy box checked, the same array is
			// also shown in a new DisplayForm. Its magnification is parsed with Convert.ToInt32,
			// which throws FormatException if the text is not an integer.
			Metafile[] mf = new Metafile[1];
			mf[0] = pd.DrawPlot();
			this.PlotPictureBox.Image = mf[0];

			if (this.PlotInNewWindowCheckBox.Checked)
			{
				DisplayForm DF = new DisplayForm(Convert.ToInt32(PlotMagnificationTextBox.Text));
				DF.NumberOfPlots = 1;
				DF.Location = new System.Drawing.Point(100,100);

					DF.Mf = mf;

				DF.Show();
			}
		}



        /// <summary>
        /// Plots crystallization rate for every checked model that has run, with a fixed legend per
        /// model. It uses the same count-then-fill scheme as the heat-flow plot and accepts all
        /// four x modes.
        /// </summary>
        private void PlotModifiedDataButton_Click(object sender, System.EventArgs e)
        {

			// This must be set before AddDataToPlot runs, so that y is taken from TempRate.
			this.yAxis = "y-CrystRate";

            
			int numberOfCalcs = 0;
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
					numberOfCalcs++;
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
					numberOfCalcs++;
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
					numberOfCalcs++;
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
					numberOfCalcs++;
			}
			LinearAlgebra.Matrix[] dataMatrix;
			dataMatrix = new LinearAlgebra.Matrix[numberOfCalcs];

			PlotData pd = new PlotData();
            pd.Magnification =1;			
			pd.NumberOfDataSets = numberOfCalcs;
			int plotDataSetNumber = 0; 
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCpCDHm, "Linear Cp, Constant DHm");
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCp, "Linear Cp");
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystSplineCp, "Spline Cp");
					plotDataSetNumber++;
				}
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystEquationCp, "Equation Cp");
					plotDataSetNumber++;
				}
			}

			
			pd.PlotTitles.Title.TextString = "Crystallization Rate";
			if (this.XTimeTempButton.Text == "x-Time")
				pd.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else if (this.XTimeTempButton.Text == "x-Temp")
				pd.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			else if (this.XTimeTempButton.Text == "x-Cryst")
				pd.PlotTitles.XAxisTitle.TextString = "Crystallinity";
			else
				pd.PlotTitles.XAxisTitle.TextString = "Crystallization rate, 1/sec";
			
			pd.PlotTitles.YAxisTitle.TextString = "Crystallization rate, 1/sec";
			
			pd.PlotLayout340x440();
			pd.UseDefaultLinesAndSymbols();

			Metafile[] mf = new Metafile[1];
			mf[0] = pd.DrawPlot();
			this.PlotPictureBox.Image = mf[0];

			if (this.PlotInNewWindowCheckBox.Checked)
			{
				DisplayForm DF = new DisplayForm(Convert.ToInt32(PlotMagnificationTextBox.Text));
				DF.NumberOfPlots = 1;
					DF.Mf = mf;
				DF.Show();
			}
		}

        /// <summary>
        /// Same as the rate plot, but y comes from HeatFlow, which holds crystallinity in the model
        /// results.
        /// </summary>
        private void PlotCrystallinityButton_Click(object sender, System.EventArgs e)
        {
			this.yAxis = "y-Cryst";

			
			int numberOfCalcs = 0;
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
					numberOfCalcs++;
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
					numberOfCalcs++;
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
					numberOfCalcs++;
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
					numberOfCalcs++;
			}
			LinearAlgebra.Matrix[] dataMatrix;
			dataMatrix = new LinearAlgebra.Matrix[numberOfCalcs];

			PlotData pd = new PlotData();
            pd.Magnification =1;			
			pd.NumberOfDataSets = numberOfCalcs;
			int plotDataSetNumber = 0; 
			if (this.PlotCrystLCpCDHmCheckBox.Checked)
			{
				if (calculationTypeDone[0])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCpCDHm, "Linear Cp, Constant DHm");
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystLCpCheckBox.Checked)
			{
				if (calculationTypeDone[1])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystLCp, "Linear Cp");
					plotDataSetNumber++;
				}
			}
			if (this.PlotCrystExpCpcCpaCheckBox.Checked)
			{
				if (calculationTypeDone[2])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystSplineCp, "Spline Cp");
					plotDataSetNumber++;
				}
			}
			if (this.PlotEquationCheckBox.Checked)
			{
				if (calculationTypeDone[3])
				{
					pd = AddDataToPlot(pd, plotDataSetNumber, CrystEquationCp, "Equation Cp");
					plotDataSetNumber++;
				}
			}

			
			pd.PlotTitles.Title.TextString = "Crystallinity";
			if (this.XTimeTempButton.Text == "x-Time")
				pd.PlotTitles.XAxisTitle.TextString = "Time, sec";
			else if (this.XTimeTempButton.Text == "x-Temp")
				pd.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			else if (this.XTimeTempButton.Text == "x-Cryst")
				pd.PlotTitles.XAxisTitle.TextString = "Crystallinity";
			else
				pd.PlotTitles.XAxisTitle.TextString = "Crystallization rate, 1/sec";
			
			pd.PlotTitles.YAxisTitle.TextString = "Crystallinity";
			
			pd.PlotLayout340x440();
			pd.UseDefaultLinesAndSymbols();

			Metafile[] mf = new Metafile[1];
			mf[0] = pd.DrawPlot();
			this.PlotPictureBox.Image = mf[0];

			if (this.PlotInNewWindowCheckBox.Checked)
			{
				DisplayForm DF = new DisplayForm(Convert.ToInt32(PlotMagnificationTextBox.Text));
				DF.NumberOfPlots = 1;
				DF.Location = new System.Drawing.Point(100,100);

					DF.Mf = mf;

				DF.Show();
			}

			
			
		}

        /// <summary>
        /// Shows a fixed help text in a message box and reads or changes no state.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            string helpMessage = " Input data file: Prepare a comma formatted data file containing your DSC data. " +
                "The file should contain three columns of data in the following order: time (min), temperature (C), " +
                "and heat flow (mW) \n" +
                "Top of file: You can include as much top matter at top of file as you " +
                "wish, just indicate how many lines should be skipped when reading the data. \n" +
                "The program calculates the temperature rate based on several methods. \n" +
                "The program can adjust for linear drifts with time and linear shifts with temperature \n" +
                "The program can shift time to start at zero \n" + "The program can subtract a baseline \n" +
                "The program can do a Sapphire correction \n" +
                "The program will divide the heat flow by the sample mass on output to file \n \n" +
                "Copyright Zalribex Ralratix (2003)";

            MessageBox.Show(helpMessage, "DSCDataAnalysis Help");
        }
		/// <summary>
		/// When an item is selected, every item is unchecked and only that one is checked again;
		/// with no selection, the existing checks stay. The handler then loads the chosen polymer's
		/// constants, resets the Cpa constants to the tabulated values, and writes default scaling
		/// windows. For example, Tm = 250 gives a cooling window of 210 to 250 and a heating window
		/// of 250 to 260, each with rate 0.05 and 10 points.
		/// </summary>
		private void SelectPolymerCheckBox_OnSelectedIndexChanged(object sender, System.EventArgs e)
		{
			//if this is called for any reason make sure there is oly one check mark.

			int index;
			index = this.SelectPolymerCheckBox.SelectedIndex;
			if (index!=-1)
			{
				for (int test = 0; test< this.SelectPolymerCheckBox.Items.Count; test++)
				{
					this.SelectPolymerCheckBox.SetItemChecked(test,false);
				}
				this.SelectPolymerCheckBox.SetItemChecked(index,true);
			}

			// Reads the first checked item. At least one item must be checked, which the
			// constructor ensures.
			int currentPolymer = this.SelectPolymerCheckBox.CheckedIndices[0];
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[currentPolymer];

			//Set the original coefficients
			OriginalCpa = data.AmorphousHeatCapacityAt298K;
			OriginalDCpaDT = data.DCpaDTAt298K;
			// Selecting a polymer discards earlier Cpa adjustments for both directions.
			CoolingCpa = OriginalCpa;
			HeatingCpa = OriginalCpa;
			CoolingDCpaDT = OriginalDCpaDT;
			HeatingDCpaDT = OriginalDCpaDT;
			
			//Default for range of data for making campensations
			
			this.CoolingRangeMinTextBox.Text = System.Convert.ToString(data.MeltingTemperature - 40);
			// These texts are what Make Adjustments parses, so they must stay valid numbers.
			this.CoolingRangeMaxTextBox.Text = System.Convert.ToString(data.MeltingTemperature - 0);
			this.CoolingRangeMinRateTextBox.Text = System.Convert.ToString(0.05);
			this.CoolingRangeMinNoPointsTextBox.Text = System.Convert.ToString(10);


			this.HeatingRangeMinTextBox.Text = System.Convert.ToString(data.MeltingTemperature - 0);
			this.HeatingRangeMaxTextBox.Text = System.Convert.ToString(data.MeltingTemperature + 10);
			this.HeatingRangeMinRateTextBox.Text = System.Convert.ToString(0.05);
			this.HeatingRangeMinNoPointsTextBox.Text = System.Convert.ToString(10);

			
		}

        private void CalculateCrystallinityButton_Click(object sender, System.EventArgs e)
        {
			CalculateCrystallinity();
		}

		/// <summary>
		/// Runs every checked model in a fixed order: linear Cp, linear Cp with constant heat of
		/// fusion, spline Cp, then equation Cp. Each model reads expData[0] and the current Cpa
		/// constants or splines, so Get Data, and any adjustments or Cp calibration, must come
		/// first.
		/// </summary>
		private void CalculateCrystallinity()
		{
			if (this.LinearCpCheckBox.Checked)
				CalculateCrystallinityLinarCp();

			if (this.LinearCpConstantDeltaHmCheckBox.Checked)
				CalculateCrystallinityLinarCpConstantDeltaHm();

			if (this.LinearCpcNonlinearCpaCheckBox.Checked)
				CalculateCrystallinitySplineCp();

			if (this.EquationCpcEquationCpaCheckBox.Checked)
				CalculateCrystallinityEquationCp();
		}
        
        /// <summary>
        /// Finds cooling ranges between 240 and 300 degrees, isothermal ranges between 200 and 300,
        /// and heating ranges between 260 and 300 in the loaded run, using a rate threshold of 0.05
        /// and at least 11 points. It shows each range's indices and end temperatures in three
        /// message boxes.
        /// </summary>
        private void CheckRanges()
        {
            int numberOfCoolingRanges;
            int numberOfHeatingRanges;
            int numberOfIsothermalRanges;
            int[,] coolingRangesArray;
            int[,] isothermalRangesArray;
            int[,] heatingRangesArray;

            this.CalculateConditionalCoolingRanges(this.originalExpData, 0.05, 240, 300, 10, out numberOfCoolingRanges, out coolingRangesArray);
            this.CalculateConditionalIsothermalRanges(this.originalExpData, 0.05, 200, 300, 10, out numberOfIsothermalRanges, out isothermalRangesArray);
            this.CalculateConditionalHeatingRanges(this.originalExpData, 0.05, 260, 300, 10, out numberOfHeatingRanges, out heatingRangesArray);

            string coolingMessage;
            string heatingMessage;
            string isothermalMessage;

            coolingMessage = "Cooling ranges: \n";
            for (int i = 0; i < numberOfCoolingRanges; i++)
            {
                coolingMessage = coolingMessage + "  Range" + i + ": " + coolingRangesArray[i, 0] + "--" +
                    coolingRangesArray[i, 1] + "\n";
                coolingMessage = coolingMessage + "  Range" + i + ": " + originalExpData.Temp[coolingRangesArray[i, 0]] + "--" +
                    originalExpData.Temp[coolingRangesArray[i, 1]] + "\n";
            }
            MessageBox.Show(coolingMessage);

            
            heatingMessage = "Heating ranges: \n";
            for (int i = 0; i < numberOfHeatingRanges; i++)
            {
                heatingMessage = heatingMessage + "  Range" + i + ": " + heatingRangesArray[i, 0] + "--" +
                    heatingRangesArray[i, 1] + "\n";
                heatingMessage = heatingMessage + "  Range" + i + ": " + originalExpData.Temp[heatingRangesArray[i, 0]] + "--" +
                    originalExpData.Temp[heatingRangesArray[i, 1]] + "\n";
            }
            MessageBox.Show(heatingMessage);
            
            isothermalMessage = "Isothermal ranges: \n";
            for (int i = 0; i < numberOfIsothermalRanges; i++)
            {
                isothermalMessage = isothermalMessage + "  Range" + i + ": " + isothermalRangesArray[i, 0] + "--" +
                    isothermalRangesArray[i, 1] + "\n";
                isothermalMessage = isothermalMessage + "  Range" + i + ": " + originalExpData.Temp[isothermalRangesArray[i, 0]] + "--" +
                    originalExpData.Temp[isothermalRangesArray[i, 1]] + "\n";
            }
            MessageBox.Show(isothermalMessage);
        }

        /// <summary>
        /// Fits straight lines over steady cooling and/or heating ranges inside the user's windows:
        /// one to the apparent heat capacity (heat flow divided by temperature rate) and one to the
        /// tabulated Cpa at the same temperatures. It then either rescales the heat flow of
        /// expData[0] so the measured line matches the tabulated one, or moves the Cpa constants
        /// and the Cpa spline to match the measured line. Cooling and heating fits are averaged,
        /// used alone, or applied by the sign of the temperature rate.
        /// </summary>
        private void MakeAdjustments()
        {
            // With neither scaling option checked, both directions fall back to the tabulated Cpa
            // and expData[0] is left as it is.
            if (!this.ScaleHeatFlowToMatchCpaCheckBox.Checked && !this.ScaleCpaToMathcHeatFlowCheckBox.Checked)
            {
                CoolingCpa = OriginalCpa;
                HeatingCpa = OriginalCpa;
                CoolingDCpaDT = OriginalDCpaDT;
                HeatingDCpaDT = OriginalDCpaDT;
                return;
            }

            int numberOfRanges;
            int[,] ranges;
			int totalPoints;
			string r;

            double maximumTemperature;
            double minimumTemperature;
            double minimumRate;
            int minimumPoints;

            // Fit results start at zero, so a direction that is not fitted contributes zeros. The
            // spline offsets also stay zero unless the spline model box is checked.
            double cInt = 0;
            double cCpaSlope = 0;
            double cCpaDTConstant = 0;
            double cCpaDTSlope = 0;
            double hInt = 0;
            double hCpaSlope = 0;
            double hCpaDTConstant = 0;
            double hCpaDTSlope = 0;

            double cHeatFlowScaleC = 0;
            double hHeatFlowScaleC = 0;
			double cHeatFlowScaleSlope = 0;
            double hHeatFlowScaleSlope = 0;

            double aCpaDTConstant = 0;
            double aCpaDTDifference = 0;

            XYData data;
            XYData cpaData;
			int dataPoint;
            // Needs a checked polymer, whose Cpa(T) supplies the reference values.
            ThermodynamicPropertiesOfPolymers cData = this.existingThermodynamicConstants[this.SelectPolymerCheckBox.CheckedIndices[0]];
			
			if (this.ScalingRangeUseCoolingCheckBox.Checked)
			{
				// The Min box value is passed to the range finder as tempMin and the Max box value
				// as tempMax, so the window runs from Min to Max inclusive.
				maximumTemperature = System.Convert.ToDouble(this.CoolingRangeMinTextBox.Text);
				minimumTemperature = System.Convert.ToDouble(this.CoolingRangeMaxTextBox.Text);
				minimumRate = System.Convert.ToDouble(this.CoolingRangeMinRateTextBox.Text);
				minimumPoints = System.Convert.ToInt32(this.CoolingRangeMinNoPointsTextBox.Text);
                // Only points cooling faster than the minimum rate qualify, which keeps TempRate
                // away from zero in the division below.
                this.CalculateConditionalCoolingRanges(this.originalExpData, minimumRate, maximumTemperature, minimumTemperature, minimumPoints, out numberOfRanges, out ranges);

                totalPoints = 0;
				r = "Cooling range: \n";
                for (int j = 0; j < numberOfRanges; j++)
                {
                    r = r + "Range" + j + ": " + ranges[j, 0] + " -- " + ranges[j, 1] + "\n";
					r = r + "Range" + j + ": " + this.originalExpData.Temp[ranges[j, 0]] + " -- " + this.originalExpData.Temp[ranges[j, 1]] + "\n";
					// Ranges are inclusive, so a range from 20 to 30 adds 11 points.
					totalPoints = totalPoints + ranges[j, 1] - ranges[j, 0] + 1;
				}
				MessageBox.Show(r);
				data = new XYData();
				data.NumberOfData = totalPoints;
				cpaData = new XYData();
				cpaData.NumberOfData = totalPoints;
					
				dataPoint = 0;
				for (int j = 0; j < numberOfRanges; j++)
				{
					for (int i = ranges[j, 0]; i < ranges[j, 1] + 1; i++)
					{
						data.X[dataPoint] = this.originalExpData.Temp[i];
						// Apparent heat capacity from heat flow over temperature rate; for
						// example, -0.38 / -0.2 = 1.9 at a cooling sample.
						data.Y[dataPoint] = this.originalExpData.HeatFlow[i] / this.originalExpData.TempRate[i];

						cpaData.X[dataPoint] = this.originalExpData.Temp[i];
                        cpaData.Y[dataPoint] = cData.Cpa(this.originalExpData.Temp[i]);
						dataPoint++;
					}
				}
					
				// The two outputs are used below as the intercept and slope of the measured Cp
				// line, cInt + cCpaSlope times T.
				data.CalculateLinearRegressionConstants(out cInt, out cCpaSlope);
                // For the spline model, this expresses the measured line as an offset from the Cpa
                // spline at the mean fitted temperature: one value is the slope difference and the
                // other the value difference there. For example, a mean T of 230 with the line at
                // 1.90 and the spline at 1.80 gives a constant of 0.10. CpaFunction must exist
                // whenever this box is checked.
                if (this.LinearCpcNonlinearCpaCheckBox.Checked)
                {
                    double temp;
                    double tempCpa;
                    double tempdCpadT;

                    temp = data.MNMean(data.X);
                    tempCpa = CpaFunction.GetYGivenX(temp);
                    tempdCpadT = (CpaFunction.GetdYdXGivenX(temp));
                    cCpaDTSlope = (cCpaSlope - tempdCpadT);
                    cCpaDTConstant = (cInt + cCpaSlope * temp) - tempCpa;
                }
				// Line through the tabulated Cpa at the same temperatures, used as the target when
				// heat flow is scaled.
				cpaData.CalculateLinearRegressionConstants(out cHeatFlowScaleC, out cHeatFlowScaleSlope);


			}

			
			// Same steps for the heating samples, filling the h-prefixed results.
			if (this.ScalingRangeUseHeatingCheckBox.Checked)
			{
				maximumTemperature = System.Convert.ToDouble(this.HeatingRangeMinTextBox.Text);
				minimumTemperature = System.Convert.ToDouble(this.HeatingRangeMaxTextBox.Text);
				minimumRate = System.Convert.ToDouble(this.HeatingRangeMinRateTextBox.Text);
				minimumPoints = System.Convert.ToInt32(this.HeatingRangeMinNoPointsTextBox.Text);

				this.CalculateConditionalHeatingRanges(this.originalExpData, minimumRate, maximumTemperature, minimumTemperature, minimumPoints, out numberOfRanges, out ranges);
				totalPoints = 0;
				r = "Heating range: \n";
				for (int j = 0; j < numberOfRanges; j++)
				{
					r = r + "Range" + j + ": " + ranges[j, 0] + " -- " + ranges[j, 1] + "\n";
					r = r + "Range" + j + ": " + this.originalExpData.Temp[ranges[j, 0]] + " -- " + this.originalExpData.Temp[ranges[j, 1]] + "\n";
					totalPoints = totalPoints + ranges[j, 1] - ranges[j, 0] + 1;
				}
				MessageBox.Show(r);
				data = new XYData();
				data.NumberOfData = totalPoints;
				cpaData = new XYData();
				cpaData.NumberOfData = totalPoints;
					
				dataPoint = 0;
				for (int j = 0; j < numberOfRanges; j++)
				{
					for (int i = ranges[j, 0]; i < ranges[j, 1] + 1; i++)
					{
						data.X[dataPoint] = this.originalExpData.Temp[i];
						data.Y[dataPoint] = this.originalExpData.HeatFlow[i] / this.originalExpData.TempRate[i];

						cpaData.X[dataPoint] = this.originalExpData.Temp[i];
                        cpaData.Y[dataPoint] = cData.Cpa(this.originalExpData.Temp[i]);
						dataPoint++;
					}
				}
					
				data.CalculateLinearRegressionConstants(out hInt, out hCpaSlope);

                if (this.LinearCpcNonlinearCpaCheckBox.Checked)
                {
                    double temp;
                    double tempCpa;
                    double tempdCpadT;

                    temp = data.MNMean(data.X);
                    tempCpa = CpaFunction.GetYGivenX(temp);
                    tempdCpadT = (CpaFunction.GetdYdXGivenX(temp));
					
                    hCpaDTSlope = (hCpaSlope - tempdCpadT);
                    hCpaDTConstant = (hInt + hCpaSlope * temp) - tempCpa;
                }
                cpaData.CalculateLinearRegressionConstants(out hHeatFlowScaleC, out hHeatFlowScaleSlope);
            }

            // Shared correction: the same fitted line is applied to every sample regardless of
            // direction.
            if (!this.UseSeperateCorrectionForHeatingAndCoolingCheckBox.Checked)
            {
                double aInt, aCpaSlope;
                double heatFlowScaleC, heatFlowScaleSlope;
                // With both directions checked, each fitted quantity is the mean of its cooling
                // and heating values; for example, intercepts 1.2 and 1.4 give 1.3.
                if (this.ScalingRangeUseCoolingCheckBox.Checked && this.ScalingRangeUseHeatingCheckBox.Checked)
                {
                    aInt = (cInt + hInt) / 2;
                    aCpaSlope = (cCpaSlope + hCpaSlope) / 2;
					heatFlowScaleC = (cHeatFlowScaleC + hHeatFlowScaleC) / 2;
					heatFlowScaleSlope = (cHeatFlowScaleSlope + hHeatFlowScaleSlope) / 2;
                    aCpaDTDifference = (cCpaDTSlope + hCpaDTSlope) / 2;
                    aCpaDTConstant = (cCpaDTConstant + hCpaDTConstant) / 2;
                }
                else if (this.ScalingRangeUseCoolingCheckBox.Checked)
                {
                    aInt = cInt;
                    aCpaSlope = cCpaSlope;
                    heatFlowScaleC = cHeatFlowScaleC;
                    heatFlowScaleSlope = cHeatFlowScaleSlope;
                    aCpaDTDifference = cCpaDTSlope;
                    aCpaDTConstant = cCpaDTConstant;
                }
                else if (this.ScalingRangeUseHeatingCheckBox.Checked)
                {
                    aInt = hInt;
                    aCpaSlope = hCpaSlope;
                    heatFlowScaleC = hHeatFlowScaleC;
                    heatFlowScaleSlope = hHeatFlowScaleSlope;
                    aCpaDTDifference = hCpaDTSlope;
                    aCpaDTConstant = hCpaDTConstant;
                }
                else
                {
                    MessageBox.Show("Need to check at least cooling or heating");
                    return;
                }

                // Heat-flow scaling wins when both scaling boxes are checked, because the Cpa
                // branch is an else-if.
                if (this.ScaleHeatFlowToMatchCpaCheckBox.Checked)
                {
                    //scle the heat flow
                    for (int i = 0; i < this.originalExpData.NumberOfDataPoints; i++)
                    {
                        // Multiplies each original heat flow by the tabulated line divided by the
                        // measured line at its temperature. Where the two read 1.7 and 1.9, the
                        // factor is about 0.895. Starting from originalExpData keeps repeated
                        // clicks from compounding.
                        this.expData[0].HeatFlow[i] = this.originalExpData.HeatFlow[i] * (heatFlowScaleC + heatFlowScaleSlope * this.originalExpData.Temp[i]) / (aInt + aCpaSlope * this.originalExpData.Temp[i]);
                    }
                    return;

                }
                else if (this.ScaleCpaToMathcHeatFlowCheckBox.Checked)
                {
                    //Scale the cpa constants
                    CoolingCpa = aInt + aCpaSlope * 25;
                    // The Cpa constants become the measured line's value at 25 and its slope. This
                    // is the same 25-degree reference used when CalibrateCpToDataButton_Click
                    // builds a linear spline.
                    HeatingCpa = aInt + aCpaSlope * 25;
                    CoolingDCpaDT = aCpaSlope;
                    HeatingDCpaDT = aCpaSlope;
                    // Applies the offsets to the Cpa spline. CpaFunction and CpcFunction must
                    // already exist at this point.
                    this.CpaFunction.ImposeLinearFunctionOnSpline(aCpaDTConstant, aCpaDTDifference);
                    // Re-pins the enthalpy constants after the Cpa change: the crystal integral is
                    // zero at -273, and the amorphous integral equals the crystal integral plus
                    // the heat of fusion at Tm.
                    this.CpcFunction.SetupIntegralConstantsToFitAPoint(-273.0, 0);
                    double hc = this.CpcFunction.IntegralOfSpline(cData.MeltingTemperature) + cData.HeatOfFusion;
                    this.CpaFunction.SetupIntegralConstantsToFitAPoint(cData.MeltingTemperature, hc);
                    return;
                }
            }
            else
            {
                // Separate correction needs fits for both directions. Each sample then uses the
                // cooling fit when its temperature rate is <= 0 and the heating fit otherwise, the
                // same split the linear models use for CoolingCpa and HeatingCpa.
                if (this.ScalingRangeUseHeatingCheckBox.Checked && this.ScalingRangeUseCoolingCheckBox.Checked)
                {
                    if (this.ScaleHeatFlowToMatchCpaCheckBox.Checked)
                    {
                        for (int i = 0; i < this.originalExpData.NumberOfDataPoints; i++)
                        {
                            if (this.originalExpData.TempRate[i] <= 0)
                            {
                                this.expData[0].HeatFlow[i] = this.originalExpData.HeatFlow[i] * (cHeatFlowScaleC + cHeatFlowScaleSlope * this.originalExpData.Temp[i]) / (cInt + cCpaSlope * this.originalExpData.Temp[i]);
                            }
                            else
                            {
                                this.expData[0].HeatFlow[i] = this.originalExpData.HeatFlow[i] * (hHeatFlowScaleC + hHeatFlowScaleSlope * this.originalExpData.Temp[i]) / (hInt + hCpaSlope * this.originalExpData.Temp[i]);
                            }

                        }

                        return;

                    }
                    else if (this.ScaleCpaToMathcHeatFlowCheckBox.Checked)
                    {
                        //Scale the cpa constants
                        CoolingCpa = cInt + cCpaSlope * 25;
                        // Cooling and heating Cpa each come from their own measured line,
                        // evaluated at 25.
                        HeatingCpa = hInt + hCpaSlope * 25;
                        CoolingDCpaDT = cCpaSlope;
                        HeatingDCpaDT = hCpaSlope;
                        // The one Cpa spline takes the mean of the cooling and heating offsets,
                        // and the enthalpy constants are reset as in the shared correction.
                        aCpaDTDifference = (cCpaDTSlope + hCpaDTSlope) / 2;
                        aCpaDTConstant = (cCpaDTConstant + hCpaDTConstant) / 2;
                        this.CpaFunction.ImposeLinearFunctionOnSpline(aCpaDTConstant, aCpaDTDifference);
                        this.CpcFunction.SetupIntegralConstantsToFitAPoint(-273.0, 0);
                        double hc = this.CpcFunction.IntegralOfSpline(cData.MeltingTemperature) + cData.HeatOfFusion;
                        this.CpaFunction.SetupIntegralConstantsToFitAPoint(cData.MeltingTemperature, hc);
                        return;
                    }

                }
                else
                {
                    // Reached when separate correction is chosen without both directions checked;
                    // no data or constants change.
                    MessageBox.Show("Both heating and cooling ranges must be checked for this option to be used");
                }
            }
        }

		/// <summary>
		/// Integrates crystallinity over expData[0] using the polymer's linear Cp blend and a
		/// constant heat of fusion. It first shows the polymer constants, then starts from the
		/// Initial Crystallinity value and steps backward from the last point when Start from end
		/// is checked, or forward from the first point otherwise. It sets flag 0.
		/// </summary>
		private void CalculateCrystallinityLinarCpConstantDeltaHm()
		{


			this.CrystLCpCDHm = new DSCData();
            this.SetExpDataEqualToOtherExpData(this.expData[0], out this.CrystLCpCDHm);
			this.CrystLCpCDHm.FileName = "CrystalinityBasedOnLinearCpConstDeltaHm-" + this.FileNameTextBox.Text;
			int currentPolymer = this.SelectPolymerCheckBox.CheckedIndices[0];
            ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[currentPolymer];
			string message;

			message = "rhoa = " + data.AmorphousDensityAt298K.ToString() + "\n";
			message = message + "rhoc = " + data.CrystalDensityAt298K.ToString() + "\n";
			message = message + "Tm = " + data.MeltingTemperature.ToString() + "\n";
			message = message + "Tg = " + data.GlassTransitionTemperature.ToString() + "\n";
			message = message + "Cpa = " + data.AmorphousHeatCapacityAt298K.ToString() + "\n";
			message = message + "Cpc = " + data.CrystalHeatCapacityAt298K.ToString() + "\n";
			message = message + "dCpa/dT = " + data.DCpaDTAt298K.ToString() + "\n";
			message = message + "dCpc/dT = " + data.DCpcDTAt298K.ToString() + "\n";
			message = message + "Heat of fusion = " + data.HeatOfFusion.ToString() + "\n";
			MessageBox.Show(message);



			// Backward stepping: crystallinity is known at the last point, and each earlier value
			// is the later one minus the rate times the time step.
			if (this.StartFromEndCheckBox.Checked)
			{
				this.CrystLCpCDHm.HeatFlow[this.expData[0].NumberOfDataPoints-1] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = this.expData[0].NumberOfDataPoints - 2; i > -1; i--)
				{
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						// The polymer entry's amorphous constants are swapped for each sample:
						// cooling values when the temperature rate at point i is <= 0, heating
						// values otherwise. This way data.Cp uses the adjusted Cpa.
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

                    // Outside the Tg to Tm window no crystallization is counted, so the rate is
                    // zero and crystallinity carries over unchanged.
                    if (this.expData[0].Temp[i + 1] > data.MeltingTemperature || this.expData[0].Temp[i + 1] < data.GlassTransitionTemperature)
					{
						this.CrystLCpCDHm.TempRate[i] = 0;
					}
					else
					{
						// The rate comes from the heat balance: measured heat flow minus the
						// sensible heat Cp(T, X) times dT/dt, divided by minus the heat of fusion.
						// For example, Q = -0.1, Cp times Tdot = 0.1 and a heat of fusion of 140
						// give -0.2 / -140, about 0.00143 per time unit.
						this.CrystLCpCDHm.TempRate[i] = (this.expData[0].HeatFlow[i + 1] - data.Cp(this.expData[0].Temp[i + 1], this.CrystLCpCDHm.HeatFlow[i + 1]) * this.expData[0].TempRate[i + 1]) / (-data.HeatOfFusion);

                    }	
					// The rate stored at i is applied over the step from i to i+1.
					this.CrystLCpCDHm.HeatFlow[i] = this.CrystLCpCDHm.HeatFlow[i + 1] - this.CrystLCpCDHm.TempRate[i] * (this.expData[0].Time[i + 1] - this.expData[0].Time[i]);
				}
                this.calculationTypeDone[0] = true;
			}
			else
			{
				// Forward stepping is an explicit Euler scheme from point 0, with the rate at i
				// computed from the state at i - 1. For example, a rate of 0.00143 over a step of
				// 2 raises crystallinity by about 0.00286.
				this.CrystLCpCDHm.HeatFlow[0] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = 1; i < this.expData[0].NumberOfDataPoints; i++)
				{
		
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

					if (this.expData[0].Temp[i - 1] > data.MeltingTemperature || this.expData[0].Temp[i - 1] < data.GlassTransitionTemperature)
					{
						this.CrystLCpCDHm.TempRate[i] = 0;
					}
					else
					{
						// Same heat balance as the backward branch, evaluated at the earlier
						// point.
						this.CrystLCpCDHm.TempRate[i] = (this.expData[0].HeatFlow[i - 1] - data.Cp(this.expData[0].Temp[i - 1], CrystLCpCDHm.HeatFlow[i - 1]) * this.expData[0].TempRate[i - 1]) / (-data.HeatOfFusion);

					}
					// Crystallinity is advanced by the rate times the time step just taken.
					this.CrystLCpCDHm.HeatFlow[i] = this.CrystLCpCDHm.HeatFlow[i - 1] + this.CrystLCpCDHm.TempRate[i] * (this.expData[0].Time[i] - this.expData[0].Time[i - 1]);
				}
				this.calculationTypeDone[0] = true;
			}		
			// Puts the tabulated Cpa back into the polymer entry, so later reads do not see the
			// last sample's cooling or heating values.
			data.AmorphousHeatCapacityAt298K = OriginalCpa;
			data.DCpaDTAt298K = OriginalDCpaDT;
        }

		/// <summary>
		/// Same integration as the constant-heat-of-fusion model, except the denominator is Hc(T) -
		/// Ha(T) from the polymer's linear Cp, so the latent heat varies with temperature. It sets
		/// flag 1.
		/// </summary>
		private void CalculateCrystallinityLinarCp()
		{
			

			this.CrystLCp = new DSCData();
			this.SetExpDataEqualToOtherExpData(this.expData[0],out this.CrystLCp);
			this.CrystLCp.FileName = "CrystalinityBasedOnLinearCp-" + this.FileNameTextBox.Text;
			int currentPolymer = this.SelectPolymerCheckBox.CheckedIndices[0];
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[currentPolymer];
			string message;

			message = "rhoa = " + data.AmorphousDensityAt298K.ToString() + "\n";
			message = message + "rhoc = " + data.CrystalDensityAt298K.ToString() + "\n";
			message = message + "Tm = " + data.MeltingTemperature.ToString() + "\n";
			message = message + "Tg = " + data.GlassTransitionTemperature.ToString() + "\n";
			message = message + "Cpa = " + data.AmorphousHeatCapacityAt298K.ToString() + "\n";
			message = message + "Cpc = " + data.CrystalHeatCapacityAt298K.ToString() + "\n";
			message = message + "dCpa/dT = " + data.DCpaDTAt298K.ToString() + "\n";
			message = message + "dCpc/dT = " + data.DCpcDTAt298K.ToString() + "\n";
			message = message + "Heat of fusion = " + data.HeatOfFusion.ToString() + "\n";
			MessageBox.Show(message);



			if (this.StartFromEndCheckBox.Checked)
			{
				this.CrystLCp.HeatFlow[this.expData[0].NumberOfDataPoints-1] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = this.expData[0].NumberOfDataPoints - 2; i > -1; i--)
				{
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

					if (this.expData[0].Temp[i + 1] > data.MeltingTemperature || this.expData[0].Temp[i + 1] < data.GlassTransitionTemperature)
					{
						this.CrystLCp.TempRate[i] = 0;
					}
					else
					{
						// The denominator is crystal minus amorphous enthalpy at the later point,
						// taking the place of minus the heat of fusion.
						this.CrystLCp.TempRate[i] = 
							(this.expData[0].HeatFlow[i + 1] - data.Cp(this.expData[0].Temp[i + 1], CrystLCp.HeatFlow[i + 1]) * this.expData[0].TempRate[i + 1])
							/(data.Hc(this.expData[0].Temp[i + 1]) - data.Ha(this.expData[0].Temp[i + 1]));

					}
					this.CrystLCp.HeatFlow[i] = this.CrystLCp.HeatFlow[i + 1] - this.CrystLCp.TempRate[i] * (this.expData[0].Time[i + 1] - this.expData[0].Time[i]);
				}
				this.calculationTypeDone[1] = true;
			}
			else
			{
				this.CrystLCp.HeatFlow[0] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = 1; i < this.expData[0].NumberOfDataPoints; i++)
				{
		
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

					if (this.expData[0].Temp[i - 1] > data.MeltingTemperature || this.expData[0].Temp[i - 1] < data.GlassTransitionTemperature)
					{
						this.CrystLCp.TempRate[i] = 0;
					}
					else
					{
						// Forward form of the same balance, using temperature, crystallinity and
						// rate at i - 1.
						this.CrystLCp.TempRate[i] =
							(this.expData[0].HeatFlow[i - 1] - data.Cp(this.expData[0].Temp[i - 1], CrystLCp.HeatFlow[i - 1]) * this.expData[0].TempRate[i - 1])
							/(data.Hc(this.expData[0].Temp[i - 1]) - data.Ha(this.expData[0].Temp[i - 1]));

						
						
					}
					this.CrystLCp.HeatFlow[i] = this.CrystLCp.HeatFlow[i - 1] + this.CrystLCp.TempRate[i] * (this.expData[0].Time[i] - this.expData[0].Time[i - 1]);
				}
				this.calculationTypeDone[1] = true;
			}		
			data.AmorphousHeatCapacityAt298K = OriginalCpa;
			data.DCpaDTAt298K = OriginalDCpaDT;
        }

		/// <summary>
		/// Spline version: Cp is blended from CpcFunction and CpaFunction by crystallinity, and the
		/// latent heat is the difference of their integrals, as set up by Calibrate Cp or Load Cp.
		/// Both splines must exist before it runs. No Cpa swap by direction is made here, because
		/// Make Adjustments acts on the spline itself. It sets flag 2.
		/// </summary>
		private void CalculateCrystallinitySplineCp()
		{
			this.CrystSplineCp = new DSCData();
            this.SetExpDataEqualToOtherExpData(this.expData[0], out this.CrystSplineCp);			
			this.CrystSplineCp.FileName = "CrystalinityBasedOnSplineCp-" + this.FileNameTextBox.Text;
			int currentPolymer = this.SelectPolymerCheckBox.CheckedIndices[0];
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[currentPolymer];

			if (this.StartFromEndCheckBox.Checked)
			{
				this.CrystSplineCp.HeatFlow[this.expData[0].NumberOfDataPoints-1] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = this.expData[0].NumberOfDataPoints - 2; i > -1; i--)
				{
					// Tg and Tm still come from the polymer entry.
					if (this.expData[0].Temp[i + 1] > data.MeltingTemperature || this.expData[0].Temp[i + 1] < data.GlassTransitionTemperature)
					{
						this.CrystSplineCp.TempRate[i] = 0;
					}
					else
					{
						//Cp is the summation of fraction time Cpc + fraction amorphous time Cpa
						double tempCp = CpcFunction.GetYGivenX(this.expData[0].Temp[i + 1]) * this.CrystSplineCp.HeatFlow[i + 1] + CpaFunction.GetYGivenX(this.expData[0].Temp[i + 1]) * (1 - this.CrystSplineCp.HeatFlow[i + 1]);
						//temprate = Q/del H
						this.CrystSplineCp.TempRate[i] = (this.expData[0].HeatFlow[i + 1] - tempCp * this.expData[0].TempRate[i + 1]) / (CpcFunction.IntegralOfSpline(this.expData[0].Temp[i + 1]) - CpaFunction.IntegralOfSpline(this.expData[0].Temp[i + 1]));

					}
					this.CrystSplineCp.HeatFlow[i] = this.CrystSplineCp.HeatFlow[i + 1] - this.CrystSplineCp.TempRate[i] * (this.expData[0].Time[i + 1] - this.expData[0].Time[i]);
				}
				this.calculationTypeDone[2] = true;
			}
			else
			{
				// Starting value for forward stepping, taken from the Initial Crystallinity box.
				this.CrystSplineCp.HeatFlow[0] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = 1; i < this.expData[0].NumberOfDataPoints; i++)
				{
		
					if (this.expData[0].Temp[i - 1] > data.MeltingTemperature || this.expData[0].Temp[i - 1] < data.GlassTransitionTemperature)
					{
						this.CrystSplineCp.TempRate[i] = 0;
					}
					else
					{
						//Cp is the summation of fraction time Cpc + fraction amorphous time Cpa
						double tempCp = CpcFunction.GetYGivenX(this.expData[0].Temp[i - 1])*this.CrystSplineCp.HeatFlow[i-1] + CpaFunction.GetYGivenX(this.expData[0].Temp[i - 1]) * (1 - this.CrystSplineCp.HeatFlow[i-1]);
						//temprate = Q/del H
						this.CrystSplineCp.TempRate[i] = (this.expData[0].HeatFlow[i - 1] - tempCp * this.expData[0].TempRate[i-1]) / (CpcFunction.IntegralOfSpline(this.expData[0].Temp[i - 1]) - CpaFunction.IntegralOfSpline(this.expData[0].Temp[i - 1]));
						
						
					}
					this.CrystSplineCp.HeatFlow[i] = this.CrystSplineCp.HeatFlow[i - 1] + this.CrystSplineCp.TempRate[i] * (this.expData[0].Time[i] - this.expData[0].Time[i - 1]);
				}
				this.calculationTypeDone[2] = true;
			}		
		}

		/// <summary>
		/// Equation version: Cp is blended from CpcEquation and CpaEquation, and the latent heat is
		/// HpcEquation - HpaEquation. By the construction of HpaEquation, this difference equals
		/// minus the heat of fusion at Tm. It sets flag 3.
		/// </summary>
		private void CalculateCrystallinityEquationCp()
		{
			
			this.CrystEquationCp = new DSCData();
            this.SetExpDataEqualToOtherExpData(this.expData[0], out this.CrystEquationCp);
			this.CrystEquationCp.FileName = "CrystalinityBasedOnEquationCp-" + this.FileNameTextBox.Text;
			int currentPolymer = this.SelectPolymerCheckBox.CheckedIndices[0];
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[currentPolymer];



			// The backward branch mirrors the other models: the state at i + 1 gives the rate
			// stored at i.
			if (this.StartFromEndCheckBox.Checked)
			{
				this.CrystEquationCp.HeatFlow[this.expData[0].NumberOfDataPoints-1] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = this.expData[0].NumberOfDataPoints - 2; i > -1; i--)
				{
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

					if (this.expData[0].Temp[i + 1] > data.MeltingTemperature || this.expData[0].Temp[i + 1] < data.GlassTransitionTemperature)
					{
						this.CrystEquationCp.TempRate[i] = 0;
					}
					else
					{
						//Cp is the summation of fraction time Cpc + fraction amorphous time Cpa.
						double tempCp = CpcEquation(this.expData[0].Temp[i + 1]) * this.CrystEquationCp.HeatFlow[i + 1] + CpaEquation(this.expData[0].Temp[i + 1]) * (1- this.CrystEquationCp.HeatFlow[i + 1]);
						//temprate = Q/del H
						this.CrystEquationCp.TempRate[i] = (this.expData[0].HeatFlow[i + 1] - tempCp * this.expData[0].TempRate[i + 1]) /(HpcEquation(this.expData[0].Temp[ i + 1]) - 
							HpaEquation(this.expData[0].Temp[i+1]));

					}
					this.CrystEquationCp.HeatFlow[i] = this.CrystEquationCp.HeatFlow[i + 1] - this.CrystEquationCp.TempRate[i] * (this.expData[0].Time[i + 1] - this.expData[0].Time[i]);
				}
				this.calculationTypeDone[3] = true;
			}
			else
			{
				// Forward branch: starts from the Initial Crystallinity value at point 0.
				this.CrystEquationCp.HeatFlow[0] = Convert.ToDouble(this.InitialCrystallinityTextBox.Text);
				for (int i = 1; i < this.expData[0].NumberOfDataPoints; i++)
				{
		
	                //Decide which cpa to use
					if (this.expData[0].TempRate[i] <= 0)
					{
						data.AmorphousHeatCapacityAt298K = this.CoolingCpa;
						data.DCpaDTAt298K = this.CoolingDCpaDT;
					}
					else
					{
						data.AmorphousHeatCapacityAt298K = this.HeatingCpa;
						data.DCpaDTAt298K = this.HeatingDCpaDT;
					}

					if (this.expData[0].Temp[i - 1] > data.MeltingTemperature || this.expData[0].Temp[i - 1] < data.GlassTransitionTemperature)
					{
						this.CrystEquationCp.TempRate[i] = 0;
					}
					else
					{
						//Cp is the summation of fraction time Cpc + fraction amorphous time Cpa.
						double tempCp = CpcEquation(this.expData[0].Temp[i - 1]) * this.CrystEquationCp.HeatFlow[i-1] + CpaEquation(this.expData[0].Temp[i - 1]) * (1- this.CrystEquationCp.HeatFlow[i-1]);
						//temprate = Q/del H
						this.CrystEquationCp.TempRate[i] = (this.expData[0].HeatFlow[i - 1] - tempCp * this.expData[0].TempRate[i - 1]) /(HpcEquation(this.expData[0].Temp[ i - 1]) - 
							HpaEquation(this.expData[0].Temp[i-1]));

						
						
					}
					this.CrystEquationCp.HeatFlow[i] = this.CrystEquationCp.HeatFlow[i - 1] + this.CrystEquationCp.TempRate[i] * (this.expData[0].Time[i] - this.expData[0].Time[i - 1]);
				}
				this.calculationTypeDone[3] = true;
			}	
			data.AmorphousHeatCapacityAt298K = OriginalCpa;
			data.DCpaDTAt298K = OriginalDCpaDT;

        }

		/// <summary>
		/// Splits the whole run into cooling runs (rate below -0.01), heating runs (above 0.01) and
		/// isothermal runs (between, inclusive), keeping runs of at least 11 consecutive points. It
		/// counts in a first pass, allocates [count, 2] arrays of start and end indices, then
		/// repeats the identical scan to fill them.
		/// </summary>
		private void CalculateConditionalRanges(DSCData dIn,out int numberOfCoolingRanges,out int[,] CoolingRanges, 
			out int numberOfIsothermalRanges, out int[,] IsothermalRanges,
			out int numberOfHeatingRanges, out int[,] HeatingRanges)
		{
			double minCoolingRateForRange = 0.01;
			int minPointsInRange = 10;
			
			numberOfCoolingRanges = 0;
			numberOfIsothermalRanges = 0;
			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{

				// The first point's class decides which test extends the run.
				if (dIn.TempRate[i] < -minCoolingRateForRange)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange)
						{
							endOfRange = j;
							// Moving i to the last matched point means the outer loop resumes at
							// the point that broke the run, so the classes are scanned without
							// overlap. Unlike FindConstantRanges, i advances even when the run is
							// too short.
							i = j;
						}
						else
						{
							break;
						}
					}
					// end >= start + 10 keeps runs of 11 or more points, such as indices 4 to 14.
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfCoolingRanges++;
					}
				}
				else if (dIn.TempRate[i] > minCoolingRateForRange)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfHeatingRanges++;
					}
				}
				else
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfIsothermalRanges++;
					}
				}
			}
			// Arrays are sized by the first pass. The second pass must make the same decisions to
			// fill them exactly.
			CoolingRanges = new int[numberOfCoolingRanges, 2];
			HeatingRanges = new int[numberOfHeatingRanges, 2];
			IsothermalRanges = new int[numberOfIsothermalRanges, 2];


			numberOfCoolingRanges = 0;
			numberOfIsothermalRanges = 0;
			numberOfHeatingRanges = 0;

			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -minCoolingRateForRange)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						CoolingRanges[numberOfCoolingRanges, 0] = startOfRange;
						CoolingRanges[numberOfCoolingRanges, 1] = endOfRange;
						numberOfCoolingRanges++;
					}
				}
				else if (dIn.TempRate[i] > minCoolingRateForRange)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						HeatingRanges[numberOfHeatingRanges, 0] = startOfRange;
						HeatingRanges[numberOfHeatingRanges, 1] = endOfRange;
						numberOfHeatingRanges++;
					}
				}
				else
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						IsothermalRanges[numberOfIsothermalRanges, 0] = startOfRange;
						IsothermalRanges[numberOfIsothermalRanges, 1] = endOfRange;
						numberOfIsothermalRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Same classification, restricted to samples whose temperature lies in [tempMin, tempMax].
		/// A point outside the window ends any run.
		/// </summary>
		private void CalculateConditionalRanges(DSCData dIn, double tempMin, double tempMax, out int numberOfCoolingRanges,out int[,] CoolingRanges, 
			out int numberOfIsothermalRanges, out int[,] IsothermalRanges,
			out int numberOfHeatingRanges, out int[,] HeatingRanges)
		{
			double minCoolingRateForRange = 0.01;
			int minPointsInRange = 10;
			
			numberOfCoolingRanges = 0;
			numberOfIsothermalRanges = 0;
			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{

				if (dIn.TempRate[i] < -minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfCoolingRanges++;
					}
				}
				else if (dIn.TempRate[i] > minCoolingRateForRange&& dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange&& dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfHeatingRanges++;
					}
				}
				else if (dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					// A point inside the window that reaches this branch has already failed both
					// rate tests, so it is isothermal. Points outside the window are skipped.
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						numberOfIsothermalRanges++;
					}
				}
			}
			CoolingRanges = new int[numberOfCoolingRanges, 2];
			HeatingRanges = new int[numberOfHeatingRanges, 2];
			IsothermalRanges = new int[numberOfIsothermalRanges, 2];


			numberOfCoolingRanges = 0;
			numberOfIsothermalRanges = 0;
			numberOfHeatingRanges = 0;

			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						CoolingRanges[numberOfCoolingRanges, 0] = startOfRange;
						CoolingRanges[numberOfCoolingRanges, 1] = endOfRange;
						numberOfCoolingRanges++;
					}
				}
				else if (dIn.TempRate[i] > minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
				
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						HeatingRanges[numberOfHeatingRanges, 0] = startOfRange;
						HeatingRanges[numberOfHeatingRanges, 1] = endOfRange;
						numberOfHeatingRanges++;
					}
				}
				else if (dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPointsInRange)
					{
						IsothermalRanges[numberOfIsothermalRanges, 0] = startOfRange;
						IsothermalRanges[numberOfIsothermalRanges, 1] = endOfRange;
						numberOfIsothermalRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Finds runs of at least minPoints + 1 consecutive samples whose rate lies within plus or
		/// minus minCoolingRate and whose temperature lies in [tempMin, tempMax]. It uses two
		/// passes, as the other range finders do.
		/// </summary>
		private void CalculateConditionalIsothermalRanges(DSCData dIn, double minCoolingRate, double tempMin, double tempMax, int minPoints,
			out int numberOfIsothermalRanges, out int[,] IsothermalRanges)
		{
			double minCoolingRateForRange = minCoolingRate;

			numberOfIsothermalRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] >= -minCoolingRateForRange && dIn.TempRate[i] <= minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					// For example, minPoints 10 needs indices such as 7 to 17.
					if (endOfRange >= startOfRange + minPoints)
					{
						numberOfIsothermalRanges++;
					}
				}
			}
			IsothermalRanges = new int[numberOfIsothermalRanges, 2];


			numberOfIsothermalRanges = 0;

			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{	
				if (dIn.TempRate[i] >= -minCoolingRateForRange && dIn.TempRate[i] <= minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] >= -minCoolingRateForRange && dIn.TempRate[j] <= minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPoints)
					{
					
						IsothermalRanges[numberOfIsothermalRanges, 0] = startOfRange;
						IsothermalRanges[numberOfIsothermalRanges, 1] = endOfRange;
						numberOfIsothermalRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Heating counterpart: finds runs with rate above minCoolingRate inside the window, with
		/// at least minPoints + 1 samples; for example, minPoints 10 needs 11 samples.
		/// </summary>
		private void CalculateConditionalHeatingRanges(DSCData dIn, double minCoolingRate, double tempMin, double tempMax, int minPoints,
			out int numberOfHeatingRanges, out int[,] HeatingRanges)
		{
			double minCoolingRateForRange = minCoolingRate;
			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] > minCoolingRateForRange&& dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange&& dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{

							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPoints)
					{
						numberOfHeatingRanges++;
					}
				}
			}
			HeatingRanges = new int[numberOfHeatingRanges, 2];
			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] > minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] > minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{
							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPoints)
					{
						HeatingRanges[numberOfHeatingRanges, 0] = startOfRange;
						HeatingRanges[numberOfHeatingRanges, 1] = endOfRange;
						numberOfHeatingRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Cooling counterpart: finds runs with rate below -minCoolingRate inside the window. Make
		/// Adjustments relies on this rate bound to keep heat flow divided by rate finite.
		/// </summary>
		private void CalculateConditionalCoolingRanges(DSCData dIn, double minCoolingRate, double tempMin, double tempMax, int minPoints,
			out int numberOfCoolingRanges, out int[,] CoolingRanges)
		{
			double minCoolingRateForRange = minCoolingRate;
			numberOfCoolingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{

							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPoints)
					{
						numberOfCoolingRanges = numberOfCoolingRanges + 1;
					}
				}
			}
			CoolingRanges = new int[numberOfCoolingRanges, 2];
			numberOfCoolingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -minCoolingRateForRange && dIn.Temp[i] >= tempMin && dIn.Temp[i] <= tempMax)
				{
					int startOfRange = i;
					int endOfRange = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints; j++)
					{
						if (dIn.TempRate[j] < -minCoolingRateForRange && dIn.Temp[j] >= tempMin && dIn.Temp[j] <= tempMax)
						{

							endOfRange = j;
							i = j;
						}
						else
						{
							break;
						}
					}
					if (endOfRange >= startOfRange + minPoints)
					{
						CoolingRanges[numberOfCoolingRanges, 0] = startOfRange;
						CoolingRanges[numberOfCoolingRanges, 1] = endOfRange;
						numberOfCoolingRanges++;
						
					}
				}
			}
		}

        private void MakeAdjustmentsButton_Click(object sender, System.EventArgs e)
        {
            MakeAdjustments();
        }

		/// <summary>
		/// Builds both Cp splines: from calibration files when the matching box is checked, or
		/// otherwise as a single straight segment from the tabulated constants. It then sets their
		/// integral constants so the amorphous enthalpy exceeds the crystal enthalpy by the heat of
		/// fusion at Tm.
		/// </summary>
		private void CalibrateCpToDataButton_Click(object sender, System.EventArgs e)
		{
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[this.SelectPolymerCheckBox.CheckedIndices[0]];

			
			if (this.CalibrateCpaCheckBox.Checked)
				CalibrateCpa();
			else
			{
				this.CpaFunction = new FunctionRepresentedAsCubicSplines();
				this.CpaFunction.NumberOfRanges = 1;
				this.CpaFunction.RangeX[0] = 0;
				this.CpaFunction.RangeX[1] = 1000;
				// With one segment over 0 to 1000 and only the first two coefficients set, the
				// curve is a line. The constant plus the slope times 25 equals the tabulated
				// AmorphousHeatCapacityAt298K, the same 25-degree reference Make Adjustments uses.
				double cpaConstant = data.AmorphousHeatCapacityAt298K + data.DCpaDTAt298K * (-25);
				double cpaSlope = data.DCpaDTAt298K;
				this.CpaFunction.SplineCoef[0, 0] = cpaConstant;
				this.CpaFunction.SplineCoef[0, 1] = cpaSlope;
				this.CpaFunction.SplineCoef[0, 2] = 0;
				this.CpaFunction.SplineCoef[0, 3] = 0;

			}

			if (this.CalibrateCpcCheckBox.Checked)
				CalibrateCpc();
			else
			{
				// Same straight-line construction for Cpc from the crystal constants.
				this.CpcFunction = new FunctionRepresentedAsCubicSplines();
				this.CpcFunction.NumberOfRanges = 1;
				this.CpcFunction.RangeX[0] = 0;
				this.CpcFunction.RangeX[1] = 1000;
				double cpcConstant = data.CrystalHeatCapacityAt298K + data.DCpcDTAt298K * (-25);
				double cpcSlope = data.DCpcDTAt298K;
				this.CpcFunction.SplineCoef[0, 0] = cpcConstant;
				this.CpcFunction.SplineCoef[0, 1] = cpcSlope;
				this.CpcFunction.SplineCoef[0, 2] = 0;
				this.CpcFunction.SplineCoef[0, 3] = 0;

			}

			// Crystal enthalpy is the Cpc integral, set to zero at -273.
			this.CpcFunction.SetupIntegralConstantsToFitAPoint(-273, 0);
			// Amorphous enthalpy at Tm is pinned to the crystal enthalpy there plus the heat of
			// fusion; for example, a crystal enthalpy of 300 and a heat of fusion of 140 give 440.
			double hcCoefficient = this.CpcFunction.IntegralOfSpline(data.MeltingTemperature) + data.HeatOfFusion;
			this.CpaFunction.SetupIntegralConstantsToFitAPoint(data.MeltingTemperature, hcCoefficient);

		}

		/// <summary>
		/// Gets the calibration runs from a modal dialog and treats each run's HeatFlow as Cp
		/// against Temp. It then fits CpaFunction through all the sets and plots the data with the
		/// fitted curve.
		/// </summary>
		private void CalibrateCpa()
		{
			GetCpCalibrationFilesAndConditions f = new GetCpCalibrationFilesAndConditions();
			f.NumberOfFiles = System.Convert.ToInt32(this.NumberOfFilesForCpaTextBox.Text);
			// ShowDialog blocks, so CalibrationData is read only after the dialog closes.
			f.ShowDialog();

			
			DSCData[] ca = f.CalibrationData;
			f.Dispose();
			XYData[] cpArray = new XYData[ca.Length];
			for (int j = 0; j<ca.Length; j++)
			{
				cpArray[j] = new XYData();
				cpArray[j].NumberOfData = ca[j].NumberOfDataPoints;
				for (int i = 0; i < cpArray[j].NumberOfData; i++)
				{
					cpArray[j].X[i] = ca[j].Temp[i];
					cpArray[j].Y[i] = ca[j].HeatFlow[i];
				}
			}

			this.CpaFunction = new FunctionRepresentedAsCubicSplines();
			this.CpaFunction.GivenXYDataSetsFillFunctionRepresentedAsCubicSplines(cpArray);

			double xmin = this.CpaFunction.RangeX[0];
			double xmax = this.CpaFunction.RangeX[this.CpaFunction.NumberOfRanges];
			// The model is sampled at 1-degree steps starting 50 degrees below the fitted range.
			// For example, a range of 50 to 250 gives 300 samples from 0 to 299, ending 49 degrees
			// past the upper end.
			int ndata = System.Convert.ToInt32(System.Math.Ceiling(xmax - xmin));
			XYData cpModelData = new XYData();

			cpModelData.NumberOfData = ndata + 100;

			for (int i = 0; i < ndata + 100; i++)
			{
				cpModelData.X[i] = xmin - 50 + System.Convert.ToDouble(i);
				cpModelData.Y[i] = this.CpaFunction.GetYGivenX(cpModelData.X[i]);
			}
			
			
			PlotData pd = new PlotData();
            pd.Magnification =1;			
			// One data set per calibration run, plus one for the model curve.
			pd.NumberOfDataSets = ca.Length+1;
			for (int i = 0; i<ca.Length; i++)
			{
				pd = AddDataToPlot(pd, i, ca[i].Temp, ca[i].HeatFlow, "CPa Data Set" + i.ToString());
			}	
			pd = AddDataToPlot(pd, ca.Length, cpModelData.X, cpModelData.Y, "CPa Model");
			pd.PlotTitles.Title.TextString = "Heat Capacity, Cpa";
			
			pd.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			
			pd.PlotTitles.YAxisTitle.TextString = "Heat Capacity, Cp";
			
			pd.PlotLayout340x440();
			pd.UseDefaultLinesAndSymbols();
			Metafile[] mf = new Metafile[1];
			mf[0] = pd.DrawPlot();
			this.PlotPictureBox.Image = mf[0];

			if (this.PlotInNewWindowCheckBox.Checked)
			{
				DisplayForm DF = new DisplayForm(Convert.ToInt32(PlotMagnificationTextBox.Text));
				DF.NumberOfPlots = 1;
				DF.Location = new System.Drawing.Point(100,100);
				DF.Mf = mf;
				DF.Show();
			}
		}

		/// <summary>
		/// Same as CalibrateCpa, but it fits CpcFunction using its own file count.
		/// </summary>
		private void CalibrateCpc()
		{
			GetCpCalibrationFilesAndConditions f = new GetCpCalibrationFilesAndConditions();
			f.NumberOfFiles = System.Convert.ToInt32(this.NumberOfFilesForCpcTextBox.Text);
			f.ShowDialog();

			
			DSCData[] cc = f.CalibrationData;
			f.Dispose();
			XYData[] cpArray = new XYData[cc.Length];
			for (int j = 0; j<cc.Length; j++)
			{
				cpArray[j] = new XYData();
				cpArray[j].NumberOfData = cc[j].NumberOfDataPoints;
				for (int i = 0; i < cpArray[j].NumberOfData; i++)
				{
					cpArray[j].X[i] = cc[j].Temp[i];
					cpArray[j].Y[i] = cc[j].HeatFlow[i];
				}
			}

			this.CpcFunction = new FunctionRepresentedAsCubicSplines();
			this.CpcFunction.GivenXYDataSetsFillFunctionRepresentedAsCubicSplines(cpArray);

			double xmin = this.CpcFunction.RangeX[0];
			double xmax = this.CpcFunction.RangeX[this.CpcFunction.NumberOfRanges];
			int ndata = System.Convert.ToInt32(System.Math.Ceiling(xmax - xmin));
			XYData cpModelData = new XYData();

			cpModelData.NumberOfData = ndata + 100;

			for (int i = 0; i < ndata + 100; i++)
			{
				cpModelData.X[i] = xmin - 50 + System.Convert.ToDouble(i);
				cpModelData.Y[i] = this.CpcFunction.GetYGivenX(cpModelData.X[i]);
			}
			
			
			PlotData pd = new PlotData();
            pd.Magnification =1;			
			pd.NumberOfDataSets = cc.Length+1;
			for (int i = 0; i<cc.Length; i++)
			{
				pd = AddDataToPlot(pd, i, cc[i].Temp, cc[i].HeatFlow, "CPa Data Set" + i.ToString());
			}	
			pd = AddDataToPlot(pd, cc.Length, cpModelData.X, cpModelData.Y, "CPa Model");
			pd.PlotTitles.Title.TextString = "Heat Capacity, Cpc";
			
			pd.PlotTitles.XAxisTitle.TextString = "Temperature, C";
			
			pd.PlotTitles.YAxisTitle.TextString = "Heat Capacity, Cp";
			
			pd.PlotLayout340x440();
			pd.UseDefaultLinesAndSymbols();
			Metafile[] mf = new Metafile[1];
			mf[0] = pd.DrawPlot();
			this.PlotPictureBox.Image = mf[0];

			if (this.PlotInNewWindowCheckBox.Checked)
			{
				DisplayForm DF = new DisplayForm(Convert.ToInt32(PlotMagnificationTextBox.Text));
				DF.NumberOfPlots = 1;
				DF.Location = new System.Drawing.Point(100,100);
				DF.Mf = mf;
				DF.Show();
			}
		}

		/// <summary>
		/// Fixed cubic in temperature for Cpa, independent of the selected polymer.
		/// </summary>
		private double CpaEquation( double temp)
		{
			double cpa = 1.108 + 7.946e-3*temp - 2.813e-05*temp*temp + 4.114e-08*temp*temp*temp;
			return cpa;
		}
		/// <summary>
		/// Derivative of CpaEquation, term by term: 2 times 2.813e-05 is 5.626e-05, and 3 times
		/// 4.114e-08 is 1.2342e-07.
		/// </summary>
		private double dCpadTEquation( double temp)
		{
			double cpa = 7.946e-3 - 5.626e-05*temp + 1.2342e-07*temp*temp;
			return cpa;
		}
		/// <summary>
		/// Fixed linear Cpc; for example, a temperature of 100 gives 1.073 + 0.2324 = 1.3054.
		/// </summary>
		private double CpcEquation( double temp)
		{
			double cpc = 1.073 +0.002324*temp;
			return cpc;
		}
		/// <summary>
		/// Integral of CpaEquation, shifted so that at the selected polymer's Tm it equals
		/// HpcEquation(Tm) plus that polymer's heat of fusion.
		/// </summary>
		private double HpaEquation( double temp)
		{
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[this.SelectPolymerCheckBox.CheckedIndices[0]];
			double tm = data.MeltingTemperature;

			double hpa = 1.108 *temp + 7.946e-3*temp*temp/2 - 2.813e-05*temp*temp*temp/3 + 4.114e-08*temp*temp*temp*temp/4;
			// Subtracting the integral at Tm makes the polynomial part zero there.
			hpa = hpa - (1.108 *tm + 7.946e-3*tm*tm/2 - 2.813e-05*tm*tm*tm/3 + 4.114e-08*tm*tm*tm*tm/4);
			hpa = hpa + HpcEquation(tm) + data.HeatOfFusion;
			return hpa;
		}
		/// <summary>
		/// Integral of CpcEquation with a zero constant; for example, a temperature of 100 gives
		/// 107.3 + 11.62 = 118.92.
		/// </summary>
		private double HpcEquation( double temp)
		{
			double hpc = 1.073 *temp +0.002324*temp*temp/2;
			return hpc;
		}

		/// <summary>
		/// Loads both splines from files named with a prefix plus the box text, such as
		/// "CpaSpline-PETSplines.csv" and "CpcSpline-PETSplines.csv". It then pins the integral
		/// constants as Calibrate Cp does, so loaded and calibrated splines behave the same in the
		/// spline model.
		/// </summary>
		private void LoadCpFromFileButton_Click(object sender, System.EventArgs e)
		{
			this.CpaFunction = new FunctionRepresentedAsCubicSplines();
			this.CpaFunction.LoadSplineFromFile("CpaSpline-" + this.CpSplineFileNameTextBox.Text);
			this.CpcFunction = new FunctionRepresentedAsCubicSplines();
			this.CpcFunction.LoadSplineFromFile("CpcSpline-" + this.CpSplineFileNameTextBox.Text);
			this.CpcFunction.SetupIntegralConstantsToFitAPoint(-273, 0);
			ThermodynamicPropertiesOfPolymers data = this.existingThermodynamicConstants[this.SelectPolymerCheckBox.CheckedIndices[0]];
			double hcCoefficient = this.CpcFunction.IntegralOfSpline(data.MeltingTemperature) + data.HeatOfFusion;
			this.CpaFunction.SetupIntegralConstantsToFitAPoint(data.MeltingTemperature, hcCoefficient);

		}

		/// <summary>
		/// Saves both splines under the same prefixed names that Load Cp reads, so saving and then
		/// loading with the same box text restores them. Both splines must exist before saving.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.CpaFunction.SaveSplineToFile("CpaSpline-" + this.CpSplineFileNameTextBox.Text);
			this.CpcFunction.SaveSplineToFile("CpcSpline-" + this.CpSplineFileNameTextBox.Text);
		}

	}

}
