/*
 * Collects several Cp calibration files with their selection conditions, loads each file, and can
 * keep only the points inside a temperature window that are steadily cooling or heating. Setting
 * NumberOfFiles sizes every per-file array and adds one settings row per file, so it has to be set
 * before Get Files is pressed. On that click each row's settings go into the arrays, the file is
 * loaded and copied into CalibrationData, and a requested range overwrites that copy with the
 * qualifying runs, with heat flow divided by rate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ExperimentalData;

namespace DataDataAdjuster
{
	/// <summary>
	/// Summary description for GetCpCalibrationFilesAndConditions.
	/// </summary>
	public class GetCpCalibrationFilesAndConditions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button DoneButton;

		private int numberOfFiles;
		private string [] fileNames;

		private DSCData [] calibrationData;

		private bool [] useRange;
		/// <summary>
		/// Row i holds file i's bounds: column 0 is the minimum temperature, column 1 the maximum.
		/// </summary>
		private double [,] tempRange;

		private bool [] useCooling;
		private bool [] useHeating;

		private GetCpCalibrationFileAndConditionsControl [] GetFilesControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GetCpCalibrationFilesAndConditions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public int NumberOfFiles
		{
			set {
					// Every per-file array is reallocated to the new count, so values already in
					// them are discarded.
					this.numberOfFiles = value;
					fileNames = new string [numberOfFiles];
					calibrationData = new DSCData [numberOfFiles];
					useRange = new bool [numberOfFiles];
					tempRange = new double [numberOfFiles,2];
					useCooling = new bool [numberOfFiles];
					useHeating = new bool [numberOfFiles];

					// Rows are 42 pixels apart from y=25 and the button takes the next row's
					// place; e.g. with 3 files the rows sit at 25, 67 and 109 and the button at
					// 151.
					DoneButton.Location = new System.Drawing.Point (410,25 + numberOfFiles*42);

					GetFilesControl = new GetCpCalibrationFileAndConditionsControl [numberOfFiles];
					Control [] ctrls = new Control[numberOfFiles];

					for (int i = 0; i < numberOfFiles; ++i)
					{
						this.GetFilesControl[i] = new GetCpCalibrationFileAndConditionsControl ();

						this.GetFilesControl[i].Location = new System.Drawing.Point (8, 25 + i*42);
						this.GetFilesControl[i].Name = "File " + i.ToString ();
						this.GetFilesControl[i].Size = new System.Drawing.Size (544, 32);

						this.GetFilesControl[i].Title = "File " + i.ToString () + " :";

						this.GetFilesControl[i].TabIndex = i;

						ctrls[i] = GetFilesControl[i];
					}

					this.Controls.AddRange (ctrls);
					this.Refresh ();

				 }
			get { return numberOfFiles; }
		}

		public DSCData [] CalibrationData
		{
			set { this.calibrationData = value;}
			get { return calibrationData;}
		 }

		public bool [] UseRange
		{
			set { this.useRange = value;}
			get { return useRange;}
		}

		public double [,] TempRange
		{
			set { this.tempRange = value;}
			get { return tempRange;}
		}

		public bool [] UseCooling
		{
			set { this.useCooling = value;}
			get { return useCooling;}
		}

		public bool [] UseHeating
		{
			set { this.useHeating = value;}
			get { return useHeating;}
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
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.DoneButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.Location = new System.Drawing.Point(8, 8);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(64, 16);
			this.TitleLabel.TabIndex = 1;
			this.TitleLabel.Text = "Files to use";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "File name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(336, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Select only data in temperature range";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(328, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Tmin";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(400, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "Tmax";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(464, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "Cooling";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(504, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 7;
			this.label6.Text = "Heating";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(288, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 32);
			this.label7.TabIndex = 8;
			this.label7.Text = "Use range";
			// 
			// DoneButton
			// 
			this.DoneButton.Location = new System.Drawing.Point(448, 232);
			this.DoneButton.Name = "DoneButton";
			this.DoneButton.TabIndex = 9;
			this.DoneButton.Text = "Get Files";
			this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
			// 
			// GetCpCalibrationFilesAndConditions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 273);
			this.Controls.Add(this.DoneButton);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TitleLabel);
			this.Name = "GetCpCalibrationFilesAndConditions";
			this.Text = "GetCpCalibrationFilesAndConditions";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Finds maximal runs of consecutive points heating faster than minCoolingRate with
		/// temperature in [tempMin, tempMax], returning each run's first and last index. Two
		/// identical passes run: the first only counts runs to size the array, the second fills it.
		/// A run is kept when its last index is at least minPoints past its first; with minPoints
		/// 7, indices 10 to 17 are kept and 10 to 16 dropped.
		/// </summary>
		private void CalculateConditionalHeatingRanges (DSCData dIn, double minCoolingRate, double tempMin, double tempMax, int minPoints, out int numberOfHeatingRanges, out int [,] HeatingRanges)
		{
			double MinCoolingRate = minCoolingRate;

			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] > MinCoolingRate && dIn.Temp[i] >= tempMin
					&& dIn.Temp[i] <= tempMax)
				{
					int indexMin = i;
					int indexMax = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints;j++)
					{
						if (dIn.TempRate[j] > MinCoolingRate && dIn.Temp[j] >= tempMin
							&& dIn.Temp[j] <= tempMax)
						{
							indexMax = j;
							// Moving i to the run's last point makes the outer loop resume after
							// it, so each point belongs to at most one run.
							i = j;
						}
						else
							break;
					}
					if (indexMax >= indexMin+minPoints)
					{
						numberOfHeatingRanges++;
					}
				}
			}		
			HeatingRanges = new int[numberOfHeatingRanges,2];
			
			numberOfHeatingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] > MinCoolingRate && dIn.Temp[i] >= tempMin
					&& dIn.Temp[i] <= tempMax)
				{
					int indexMin = i;
					int indexMax = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints;j++)
					{
						if (dIn.TempRate[j] > MinCoolingRate && dIn.Temp[j] >= tempMin
							&& dIn.Temp[j] <= tempMax)
						{
							indexMax = j;
							i = j;
						}
						else
							break;
					}
					if (indexMax >= indexMin+minPoints)
					{
						HeatingRanges[numberOfHeatingRanges,0] = indexMin;
						HeatingRanges[numberOfHeatingRanges,1] = indexMax;
						numberOfHeatingRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Mirror of the heating search: a point qualifies when its rate is below -minCoolingRate,
		/// so with 0.01 a rate of -0.02 counts and -0.005 does not.
		/// </summary>
		private void CalculateConditionalCoolingRanges (DSCData dIn, double minCoolingRate, double tempMin, double tempMax, int minPoints, out int numberOfCoolingRanges, out int [,] CoolingRanges)
		{
			double MinCoolingRate = minCoolingRate;

			numberOfCoolingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -MinCoolingRate && dIn.Temp[i] >= tempMin
					&& dIn.Temp[i] <= tempMax)
				{
					int indexMin = i;
					int indexMax = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints;j++)
					{
						if (dIn.TempRate[j] < -MinCoolingRate && dIn.Temp[j] >= tempMin
							&& dIn.Temp[j] <= tempMax)
						{
							indexMax = j;
							i = j;
						}
						else
							break;
					}
					if (indexMax >= indexMin+minPoints)
					{
						numberOfCoolingRanges++;
					}
				}
			}		
			CoolingRanges = new int[numberOfCoolingRanges,2];
			
			numberOfCoolingRanges = 0;
			for (int i = 0; i < dIn.NumberOfDataPoints; i++)
			{
				if (dIn.TempRate[i] < -MinCoolingRate && dIn.Temp[i] >= tempMin
					&& dIn.Temp[i] <= tempMax)
				{
					int indexMin = i;
					int indexMax = i;
					for (int j = i+1; j < dIn.NumberOfDataPoints;j++)
					{
						if (dIn.TempRate[j] < -MinCoolingRate && dIn.Temp[j] >= tempMin
							&& dIn.Temp[j] <= tempMax)
						{
							indexMax = j;
							i = j;
						}
						else
							break;
					}
					if (indexMax >= indexMin+minPoints)
					{
						CoolingRanges[numberOfCoolingRanges,0] = indexMin;
						CoolingRanges[numberOfCoolingRanges,1] = indexMax;
						numberOfCoolingRanges++;
					}
				}
			}
		}

		/// <summary>
		/// Builds a new DSCData and copies the point count, type, file name, mass, operations
		/// record and the first NumberOfDataPoints entries of time, heat flow, temperature and
		/// rate.
		/// </summary>
		private void SetExpDataEqualToOtherExpData (DSCData setValue, out DSCData outValue)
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
		/// Processes the rows in order, then closes the form; if NumberOfFiles was never set the
		/// count is 0, the loop does not run and the form just closes.
		/// </summary>
		private void DoneButton_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < numberOfFiles; ++i)
			{
				this.fileNames[i] = this.GetFilesControl[i].FileName;

				DSCData d = new DSCData ();
				d.FileName = fileNames[i];
		
				this.useRange[i] = this.GetFilesControl[i].UseRange;
				this.tempRange[i,0] = this.GetFilesControl[i].TempMin;
				this.tempRange[i,1] = this.GetFilesControl[i].TempMax;

				this.useCooling[i] = this.GetFilesControl[i].UseCooling;
				this.useHeating[i] = this.GetFilesControl[i].UseHeating;

				d.LoadDataFromDSCDataAdjusterFile ();

				// The filtered points are written into this copy while the selection reads from d,
				// so the source indices stay valid as the copy is overwritten.
				SetExpDataEqualToOtherExpData (d, out calibrationData[i]);

				if (useRange[i])
				{
					int numberOfHeatingRanges = 0;
					int numberOfCoolingRanges = 0;
					// Placeholder values keep these definitely assigned when a search is skipped.
					int [,] heatingRanges = {{0}};
					int [,] coolingRanges = {{0}};

					// The kept total is the sum of run lengths, last minus first plus one; e.g.
					// runs 10 to 17 and 40 to 52 give 8 + 13 = 21. Cooling and heating runs never
					// share a point because their rate conditions are opposite; with neither flag
					// set this stays 0.
					int numberOfDataPoints = 0;
					if (useCooling[i])
					{
						CalculateConditionalCoolingRanges (d, 0.01, tempRange[i,0], tempRange[i,1], 7, out numberOfCoolingRanges, out coolingRanges);
						for (int k = 0; k < numberOfCoolingRanges; ++k)
						{	numberOfDataPoints += coolingRanges[k,1]-coolingRanges[k,0]+1;}						
					}
					if (useHeating[i])
					{
						CalculateConditionalHeatingRanges (d, 0.01, tempRange[i,0], tempRange[i,1], 7, out numberOfHeatingRanges, out heatingRanges);
						for (int k = 0; k < numberOfHeatingRanges; ++k)
						{
							numberOfDataPoints += (heatingRanges[k,1] - heatingRanges[k,0]+1);
						}
					}

					calibrationData[i].NumberOfDataPoints = numberOfDataPoints;
					int counter = 0;
					// Cooling runs are written first and heating runs after them, so the output is
					// grouped by direction, not by time.
					if (useCooling[i])
					{
						for (int twr = 0; twr < numberOfCoolingRanges; twr++)
						{
							for (int k = coolingRanges[twr,0];k < coolingRanges[twr,1]+1;k++)
							{
								calibrationData[i].Time[counter] = d.Time[k];
								calibrationData[i].Temp[counter] = d.Temp[k];
								// The division is defined for every kept point, since each has a
								// rate magnitude above 0.01.
								calibrationData[i].HeatFlow[counter] = d.HeatFlow[k]/d.TempRate[k];
								calibrationData[i].TempRate[counter] = d.TempRate[k];
								counter++;
							}
						}
					}
					if (useHeating[i])
					{
						for (int twr = 0; twr < numberOfHeatingRanges; twr++)
						{
							for (int k = heatingRanges[twr,0];k < heatingRanges[twr,1]+1;k++)
							{
								calibrationData[i].Time[counter] = d.Time[k];
								calibrationData[i].Temp[counter] = d.Temp[k];
								calibrationData[i].HeatFlow[counter] = d.HeatFlow[k]/d.TempRate[k];
								calibrationData[i].TempRate[counter] = d.TempRate[k];
								counter++;
							}
						}
					}
				}
			}
			this.Close ();
		}
	}
}
