using System;
using System.IO;

namespace ExperimentalData
{
	/// <summary>
	/// Contains information about a DSC data file, including number of data, temperature,
	/// time and heat flow; and file name from which the data were read.
	/// </summary>
	public class DSCData
	{
		private int numberOfDataPoints;
		private double[] time;
		private double[] temp;
		private double[] heatFlow;
		private double[] tempRate;
		private string fileName;
		private DataTypes dSCDataType;
		private double mass;
		// Keeps track of operations conducted on data (subtraction, correction..)
		private string operations;

		public enum DataTypes {Baseline, Sapphire, UnSubtracted, Subtracted};
		public enum TemperatureRateCalculationMethods {CentralDifference, BackwardDifference,
														  ForwardDifference, Linear3PointRegression,
														  Linear5PointRegression, LinearNPointRegression,
														  Quadratic3PointRegression, Quadratic5PointRegression,
															QuadraticNPointRegression, WeightedQuadratic5PointRegression};

		public string OperationsConductedOnData { get { return operations; } set {	operations = value;}}

		public double Mass { get { return mass; } set { mass = value; }}

		public int NumberOfDataPoints
		{
			get {return numberOfDataPoints;}
			// Every set allocates fresh zeroed arrays for time, temp, tempRate and heatFlow, so
			// any data already loaded is discarded; set this before loading, never after.
			set	{numberOfDataPoints = value;
				    time = new double[numberOfDataPoints];
					temp = new double[numberOfDataPoints];
					tempRate = new double[numberOfDataPoints];
				    heatFlow = new double[numberOfDataPoints];
					}
		}

		public double[] Time { get { return time; } set { time = value; } }

		public double[] Temp { get {return temp;} set {temp = value;} }

		public double[] TempRate { get { return tempRate; } set { tempRate = value; } }

		public double[] HeatFlow { get {return heatFlow;} set {heatFlow = value;} }

		/// <summary>
		/// Complete file directory, as read from File dialog. Also the file opened when using
		/// the LoadDataFromFile member function.
		/// </summary>
		public string FileName
		{
			get {return fileName;}
			set	{fileName = value;}
		}

		/// <summary>
		/// Baseline, sapphire or unsubtracted data (data prior to subtraction of baseline)
		/// </summary>
		public DataTypes DSCDataType {get{return dSCDataType;} set{dSCDataType = value;}}

		public DSCData()
		{
		}

		/// <summary>
		/// Calculate the temperature rate of the given data using the central difference
		/// method (forward and backward difference at the end points).
		/// </summary>
		/// <param name="data">Data from which the temperature rate is calculated</param>
		/// <param name="thetaDot">Calculated temperature rate, returned by reference</param>
		public void CalculateThetaDot(DSCData data, out double[] thetaDot)
		{
			// Needs at least 2 points; with exactly 2 the central loop does not run and both ends
			// use the same one-sided slope. Equal successive times give an infinite or NaN rate,
			// since double division does not throw.
			thetaDot = new double[data.NumberOfDataPoints];

			// Temperature rate at data point 1, forward difference used.
			thetaDot[0] = (data.Temp[1] - data.Temp[0])/(data.Time[1] - data.Time[0]);

			for (int ii=1; ii<(data.NumberOfDataPoints-1); ii++)
			{
				// Central difference
				thetaDot[ii] = (data.Temp[ii+1] - data.Temp[ii-1])/
					(data.Time[ii+1] - data.Time[ii-1]);
			}// end for

			// Temperature rate at last point, backward difference used.
			thetaDot[data.NumberOfDataPoints-1] =
				(data.Temp[data.NumberOfDataPoints-1] - data.Temp[data.NumberOfDataPoints-2])/
				(data.Time[data.NumberOfDataPoints-1] - data.Time[data.NumberOfDataPoints-2]);
		}

		/// <summary>
		/// Calculate the temperature rate using the central difference method
		/// (forward and backward difference at the end points).
		/// </summary>
		public void CalculateThetaDot()
		{
			// The result replaces tempRate entirely; it needs at least 2 points and strictly
			// differing times at neighbouring indices.
			tempRate = new double[numberOfDataPoints];

			// Temperature rate at data point 1, forward difference used.
			tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

			for (int ii = 1; ii < (numberOfDataPoints - 1); ii++)
			{
			    // Central difference
			    tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) /
			                       (time[ii + 1] - time[ii - 1]);
			} // end for

		    // Temperature rate at last point, backward difference used.
			tempRate[numberOfDataPoints - 1] =
				(temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
				(time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
		}

		/// <summary>
		/// Calculate the forward difference temperature rate for the DSC data.
		/// </summary>
		public void CalculateThetaDotForwardDif()
		{
			tempRate = new double[numberOfDataPoints];

			//Temperature rate at data point 1, forward difference used.
			tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

			// Each interior point uses the step to the next sample, so the first and interior
			// values are identical in form; only the last point falls back to a backward step.
			for (int ii = 1; ii < (numberOfDataPoints - 1); ii++)
			{
				// Forward difference
				tempRate[ii] = (temp[ii + 1] - temp[ii]) /
				                   (time[ii + 1] - time[ii]);
			} // end for

			// Temperature rate at last point, backward difference used.
			tempRate[numberOfDataPoints - 1] =
				(temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
				(time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
		}

		/// <summary>
		/// Calculate the backward difference temperature rate for the DSC data.
		/// </summary>
		public void CalculateThetaDotBackwardDif()
		{
			tempRate = new double[numberOfDataPoints];

			// Temperature rate at data point 1, forward difference used.
			tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

			// Interior points use the step from the previous sample, while the first point still
			// needs a forward step because it has no predecessor.
			for (int ii = 1; ii < (numberOfDataPoints - 1); ii++)
			{
				// Backward difference
				tempRate[ii] = (temp[ii] - temp[ii - 1]) /
				                   (time[ii] - time[ii - 1]);
			} // end for

			// Temperature rate at last point, backward difference used.
			tempRate[numberOfDataPoints - 1] =
				(temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
				(time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
		}


		/// <summary>
		/// Calculate the central difference temperature rate for the DSC data.
		/// </summary>
		public void CalculateThetaDotCentralDif()
		{
			tempRate = new double[numberOfDataPoints];

			// Temperature rate at data point 1, forward difference used.
			tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

			for (int ii = 1; ii < (numberOfDataPoints - 1); ii++)
			{
				// Central difference
				tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) /
				                   (time[ii + 1] - time[ii - 1]);
			} // end for

			// Temperature rate at last point, backward difference used.
			tempRate[numberOfDataPoints - 1] =
				(temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
				(time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
		}

        /// <summary>
        /// Calculate the linear regression temperature rate method with a three point
        /// smoothing algorithm.
        /// </summary>
        public void CalculateThetaDotLinearRegression3Point()
        {
            tempRate = new double[numberOfDataPoints];

            // Calculate linear regression three point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = 3;

            // Temperature rate at data point 1, forward difference used.
            tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

            double a, b;

            // Each interior point is the slope of a straight line fitted to its 3-point window
            // ii-1, ii, ii+1; the end points have no full window and use one-sided differences.
            for (int ii = 1; ii < numberOfDataPoints - 1; ii++)
            {
                for (int kk = 0; kk < 3; kk++)
                {
                    data.X[kk] = time[ii + kk - 1];
                    data.Y[kk] = temp[ii + kk - 1];
                } // end for
                data.CalculateLinearRegressionConstants(out a, out b);
                tempRate[ii] = b;
            } // end for

            // Temperature rate at last point, backward difference used.
            tempRate[numberOfDataPoints - 1] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
        }


        /// <summary>
        /// Calculate the linear regression temperature rate method with a five point
        /// smoothing algorithm.
        /// </summary>
        public void CalculateThetaDotLinearRegression5Point()
        {
            tempRate = new double[numberOfDataPoints];

            // Calculate linear regression five point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = 5;

            // Temperature rate at data point 1, forward difference used.
            tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

            // Temperature rate at data point 2, central difference used.
            tempRate[1] = (temp[2] - temp[0]) / (time[2] - time[0]);

            double a, b;

            // A 5-point window needs two neighbours each side, so indices 0, 1, N-2 and N-1 are
            // filled by differences instead; this needs at least 5 points for the window reads.
            for (int ii = 2; ii < numberOfDataPoints - 2; ii++)
            {
                for (int kk = 0; kk < 5; kk++)
                {
                    data.X[kk] = time[ii + kk - 2];
                    data.Y[kk] = temp[ii + kk - 2];
                } // end for
                data.CalculateLinearRegressionConstants(out a, out b);
                tempRate[ii] = b;
            } // end for

            // Temperature rate at second to last point, central difference used.
            tempRate[numberOfDataPoints - 2] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 3]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 3]);

            // Temperature rate at last point, backward difference used.
            tempRate[numberOfDataPoints - 1] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
        }


        /// <summary>
        /// Calculate the quadratic regression temperature rate method with a three point
        /// smoothing algorithm.
        /// </summary>
        public void CalculateThetaDotQuadraticRegression3Point()
        {
            tempRate = new double[numberOfDataPoints];

            // Calculate quadratic regression three point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = 3;

            //Temperature rate at data point 1, forward difference used.
            tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

            double a, b, c;

            for (int ii = 1; ii < (numberOfDataPoints - 1); ii++)
            {
                for (int kk = 0; kk < 3; kk++)
                {
                    data.X[kk] = time[ii + kk - 1];
                    data.Y[kk] = temp[ii + kk - 1];
                } // end for
                data.CalculateQuadraticRegressionConstants(out a, out b, out c);
                // The rate is the slope of the fitted quadratic in time, b + 2*c*t, taken at the
                // window centre time[ii] rather than at the window start.
                tempRate[ii] = b + 2 * c * time[ii];
            } // end for

            // Temperature rate at last point, backward difference used.
            tempRate[numberOfDataPoints - 1] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
        }

        /// <summary>
        /// Calculate linear regression with an N-point smoothing algorithm where
        /// N is the number of points.
        /// </summary>
        /// <param name="numberOfPoints">Number of odd points to be used to smooth
        ///							dTheta/dt</param>
        /// 
        public void CalculateThetaDotLinearRegressionNPoint(int numberOfPoints)
        {
            // Must be called after data loaded into "DSCData.cs"
            tempRate = new double[numberOfDataPoints];

            // Calculate linear regression N point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = numberOfPoints;
            // Half-width of the window: numberOfPoints 5 gives n = 2, a window of indices ii-2 to
            // ii+2. An even count such as 4 gives n = 1 with a window ii-1 to ii+2, which is not
            // centred.
            int n = (numberOfPoints - 1) / 2;

            double a, b;

            // Points closer than n to the start cannot hold a full window, so index 0 uses a
            // forward difference and indices 1 to n-1 use central differences.
            for (int ii = 0; ii < n; ii++)
            {
                if (ii == 0)
                {
                    // Temperature rate at first point, forward difference used
                    tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);
                }
                else
                {
                    // Temperature rate at second to second to last point, central difference used.
                    tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) / (time[ii + 1] - time[ii - 1]);
                } // end if
            } // end for

            // Regression covers indices n to numberOfDataPoints-n-1, the last index whose window
            // ends at the final sample.
            for (int ii = n; ii < numberOfDataPoints - n; ii++)
            {
                for (int kk = 0; kk < numberOfPoints; kk++)
                {
                    data.X[kk] = time[ii + kk - n];
                    data.Y[kk] = temp[ii + kk - n];
                } // end for
                data.CalculateLinearRegressionConstants(out a, out b);
                tempRate[ii] = b;
            } // end for

            // The last n points, past the last full window, use central and backward differences.
            for (int ii = numberOfDataPoints - n; ii < numberOfDataPoints; ii++)
            {
                if (ii == numberOfDataPoints - 1)
                {
                    // Temperature rate at last point, backward difference used.
                    tempRate[ii] =
                        (temp[ii] - temp[ii - 1]) /
                        (time[ii] - time[ii - 1]);
                }
                else
                {
                    // Temperature rate at second to second to last point, central difference used.
                    tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) / (time[ii + 1] - time[ii - 1]);
                } // end if
            } // end for
        } // end CalculateThetaDotLinearRegressionNPoint


        /// <summary>
        /// Calculate quadratic regression temperature rate with an N-point smoothing algorithm.
        /// </summary>
        /// <param name="numberOfPoints">Number of odd points to be used to smooth
        /// dTheta/dt</param>
        public void CalculateThetaDotQuadraticRegressionNPoint(int numberOfPoints)
        {
            // Must be called after data loaded from file 
            tempRate = new double[numberOfDataPoints];

            // Calculate quadratic regression N point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = numberOfPoints;
            // Same half-width as the linear N-point method: numberOfPoints 7 gives n = 3.
            int n = (numberOfPoints - 1) / 2;

            double a, b, c;

            for (int ii = 0; ii < n; ii++)
            {
                if (ii == 0)
                {
                    // Temperature rate at first point, forward difference used
                    tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);
                }
                else
                {
                     // Temperature rate at second to second to last point, central difference used.
                    tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) / (time[ii + 1] - time[ii - 1]);
                } // end if
            } // end for 

            for (int ii = n; ii < numberOfDataPoints - n; ii++)
            {
                for (int kk = 0; kk < numberOfPoints; kk++)
                {
                    data.X[kk] = time[ii + kk - n];
                    data.Y[kk] = temp[ii + kk - n];
                } // end for
                data.CalculateQuadraticRegressionConstants(out a, out b, out c);
                // Slope of the fitted quadratic evaluated at the centre sample time.
                tempRate[ii] = b + 2 * c * time[ii];
            } // end for

            for (int ii = numberOfDataPoints - n; ii < numberOfDataPoints; ii++)
            {
                if (ii == numberOfDataPoints - 1)
                {
                    // Temperature rate at last point, backward difference used.
                    tempRate[ii] =
                        (temp[ii] - temp[ii - 1]) /
                        (time[ii] - time[ii - 1]);
                }
                else
                {
                    // Temperature rate at second to second to last point, central difference used.
                    tempRate[ii] = (temp[ii + 1] - temp[ii - 1]) / (time[ii + 1] - time[ii - 1]);
                } // end if
            } // end for
        } // end CalculateThetaDotQuadraticRegressionNPoint


        /// <summary>
        /// Calculate the quadratic regression temperature rate method with a five point
        /// smoothing algorithm.
        /// </summary>
        public void CalculateThetaDotQuadraticRegression5Point()
        {
            tempRate = new double[numberOfDataPoints];

            // Calculate quadratic regression five point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = 5;

            // Temperature rate at data point 1, forward difference used.
            tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

            // Temperature rate at data point 2, central difference used.
            tempRate[1] = (temp[2] - temp[0]) / (time[2] - time[0]);

            double a, b, c;

            for (int ii = 2; ii < numberOfDataPoints - 2; ii++)
            {
                for (int kk = 0; kk < 5; kk++)
                {
                    data.X[kk] = time[ii + kk - 2];
                    data.Y[kk] = temp[ii + kk - 2];
                } // end for
                data.CalculateQuadraticRegressionConstants(out a, out b, out c);
                tempRate[ii] = b + 2 * c * time[ii];
            } // end for

            // Temperature rate at second to last point, central difference used.
            tempRate[numberOfDataPoints - 2] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 3]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 3]);

            // Temperature rate at last point, backward difference used.
            tempRate[numberOfDataPoints - 1] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
        }

        /// <summary>
        /// Calculate the quadratic weighted regression temperature rate method with a five point
        /// smoothing algorithm.
        /// </summary>
        public void CalculateThetaDotQuadratic5PointRegressionWeighted(double[] w)
        {
            tempRate = new double[numberOfDataPoints];

            // Calculate weighted quadratic regression five point method auxilary parameters
            TaldeVan.XYData data = new TaldeVan.XYData();
            data.NumberOfData = 5;

            // Temperature rate at data point 1, forward difference used.
            tempRate[0] = (temp[1] - temp[0]) / (time[1] - time[0]);

            // Temperature rate at data point 2, central difference used.
            tempRate[1] = (temp[2] - temp[0]) / (time[2] - time[0]);

            double a, b, c;

            for (int ii = 2; ii < numberOfDataPoints - 2; ii++)
            {
                for (int kk = 0; kk < 5; kk++)
                {
                    data.X[kk] = time[ii + kk - 2];
                    data.Y[kk] = temp[ii + kk - 2];
                } // end for
                // The weights array w is passed to each 5-point fit, one weight per window
                // position.
                data.CalculateQuadraticRegressionConstantsUsingWeights(w, out a, out b, out c);
                tempRate[ii] = b + 2 * c * time[ii];
            } // end for

            // Temperature rate at second to last point, central difference used.
            tempRate[numberOfDataPoints - 2] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 3]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 3]);

            // Temperature rate at last point, backward difference used.
            tempRate[numberOfDataPoints - 1] =
                (temp[numberOfDataPoints - 1] - temp[numberOfDataPoints - 2]) /
                (time[numberOfDataPoints - 1] - time[numberOfDataPoints - 2]);
        }

		/// <summary>
		/// Loads time, temperature and heat flow from the first three columns of the data file. 
		/// </summary>
		public void LoadDataFromFile()
		{
			// Must be called after "FileName" and "NumberOfDataPoints" are set.

			string[,] data = new string[NumberOfDataPoints,3];
			// Reads the first NumberOfDataPoints lines from the top of the file with no header
			// skipped; each of the first three fields on a line must end with a comma.
			DSCData.myCommaFormattedRead(FileName,NumberOfDataPoints,3,out data);

			for (int ii = 0; ii < NumberOfDataPoints; ii++)
			{
				time[ii] = System.Convert.ToDouble(data[ii,0]);
				temp[ii] = System.Convert.ToDouble(data[ii,1]);
				heatFlow[ii] = System.Convert.ToDouble(data[ii,2]);
			}
		}

		/// <summary>
		/// Loads data from data file.
		/// </summary>
		/// <param name="StartAtColumn">First column in data file to be read.</param> 
		public void LoadDataFromFile(int StartAtColumn)
		{
			// Must be called after "FileName" and "NumberOfDataPoints" are set.
			string[,] data = new string[NumberOfDataPoints,StartAtColumn+3];
			// StartAtColumn + 3 fields are read per line and only the last three are kept;
			// StartAtColumn 2 reads 5 fields and uses fields 2, 3 and 4.
			DSCData.myCommaFormattedRead(FileName,NumberOfDataPoints,StartAtColumn+3,out data);

			for (int ii = 0; ii < NumberOfDataPoints; ii++)
			{
				time[ii] = System.Convert.ToDouble(data[ii,StartAtColumn]);
				temp[ii] = System.Convert.ToDouble(data[ii,StartAtColumn+1]);
				heatFlow[ii] = System.Convert.ToDouble(data[ii,StartAtColumn+2]);
			}
		}

		/// <summary>
		/// Load data of the form produced by DSCDataAdjuster
		/// </summary>
		public void LoadDataFromDSCDataAdjusterFile()
		{
			string[,] dataOneLine = new string[1,10];
		    // When the file is missing, a message is shown and the method returns without changing
		    // any field.
		    if (!File.Exists(FileName))
		    {
		        System.Windows.Forms.MessageBox.Show("The file \"" + FileName +
		                                             "\" does not exist in this directory. \n \n Have you run \"DSCDataAdjuster\" on your file?",
		                                             "File input error!");
		        return;
		    } // end if

			// Skipping 3 lines lands on the fourth line, which holds mass then point count, each
			// followed by a comma.
			DSCData.myCommaFormattedRead(FileName,1,2,out dataOneLine,3);
			Mass = System.Convert.ToDouble(dataOneLine[0,0]);
			// Setting NumberOfDataPoints reallocates all four arrays, so it must come before the
			// rows are stored below.
			NumberOfDataPoints = System.Convert.ToInt32(dataOneLine[0,1]);
			string[,] data = new string[NumberOfDataPoints,4];
			// Data rows start after the 5 header lines; a file with fewer rows than the stated
			// count fails when the reader reaches the end of the file.
			DSCData.myCommaFormattedRead(FileName,NumberOfDataPoints,4,out data,5);

			for (int ii = 0; ii < NumberOfDataPoints; ii++)
			{
				time[ii] = System.Convert.ToDouble(data[ii,0]);
				temp[ii] = System.Convert.ToDouble(data[ii,1]);
				heatFlow[ii] = System.Convert.ToDouble(data[ii,2]);
				tempRate[ii] = System.Convert.ToDouble(data[ii,3]);
			} // end for
		} // end LoadDataFromDSCDataAdjusterFile

		/// <summary>
		/// Loads data at value given by StartAtColumn. 
		/// </summary>
		/// <param name="StartAtColumn">First column in data file to be read.</param>
		/// <param name="SkipInitialNLines">Skip this number lines prior to loading data.</param>
		public void LoadDataFromFile(int StartAtColumn, int SkipInitialNLines)
		{
			// Must be called after "FileName" and "NumberOfDataPoints" are set.
			string[,] data = new string[NumberOfDataPoints,StartAtColumn+3];
			// Like the two-argument overload, but the first SkipInitialNLines lines, such as a
			// header, are discarded before the data rows.
			DSCData.myCommaFormattedRead(FileName,NumberOfDataPoints,StartAtColumn+3,out data,SkipInitialNLines);

			for (int ii = 0; ii < NumberOfDataPoints; ii++)
			{
				time[ii] = System.Convert.ToDouble(data[ii,StartAtColumn]);
				temp[ii] = System.Convert.ToDouble(data[ii,StartAtColumn+1]);
				heatFlow[ii] = System.Convert.ToDouble(data[ii,StartAtColumn+2]);
			}
		}


		/// <summary>
		/// Write the data to file in an excel readable format.
		/// </summary>
		public void WriteDataToFile(string OutputFileName)
		{
			// CreateText overwrites an existing file of this name.
			StreamWriter sw = File.CreateText(OutputFileName);

			// First line
			string dataLine = FileName + ", ";
			dataLine +=  System.DateTime.Now.DayOfWeek.ToString() + ", ";
			dataLine += System.DateTime.Now.TimeOfDay + ", ";
			dataLine += System.DateTime.Today.Date + ", ";
			sw.WriteLine(dataLine);

			// Second line, Operations conducted on data
			dataLine = OperationsConductedOnData;
			sw.WriteLine(dataLine);

			// Third line, titles of sample mass and number of data
			dataLine = "Mass (mg) , ";
			dataLine += "No. of data, ";
			sw.WriteLine(dataLine);

			// Forth line, mass and number of data
			dataLine = mass + ", ";
			dataLine += numberOfDataPoints + ", ";
			sw.WriteLine(dataLine);

			// Fifth line
			dataLine = "Time (sec), ";
			dataLine += "Temperature (C), ";
			dataLine += "Heat flow (mW/mg), ";
			dataLine += "Temperature rate (C/sec), ";
			sw.WriteLine(dataLine);

			for (int ii = 0; ii < numberOfDataPoints; ii++)
			{
				dataLine = time[ii] + ", ";
				dataLine += temp[ii] + ", ";
				dataLine += heatFlow[ii] + ", ";
				// tempRate is written as it stands; it holds zeros unless a rate method was run or
				// the rates were loaded.
				dataLine += tempRate[ii] + ", ";
				sw.WriteLine(dataLine);
			}
			sw.Close();
		}

		/// <summary>
		/// Write crystallinity against data to file in an excel readable format.
		/// </summary>
		public void WriteCrystallinityToFile(string OutputFileName) 
		{
			StreamWriter sw = File.CreateText(OutputFileName);

			// First line
			string dataLine = FileName + ", ";
			dataLine +=  System.DateTime.Now.DayOfWeek.ToString() + ", ";
			dataLine += System.DateTime.Now.TimeOfDay + ", ";
			dataLine += System.DateTime.Today.Date + ", ";
			sw.WriteLine(dataLine);

			// Second line, Operations conducted on data
			dataLine = OperationsConductedOnData;
			sw.WriteLine(dataLine);

			// Third line, titles of sample mass and number of data
			dataLine = "Mass (mg) , ";
			dataLine += "No. of data, ";
			sw.WriteLine(dataLine);

			// Forth line, mass and number of data
			dataLine = mass + ", ";
			dataLine += numberOfDataPoints + ", ";
			sw.WriteLine(dataLine);

			// Fifth line
			dataLine = "Time (sec), ";
			dataLine += "Temperature (C), ";
			dataLine += "Crystallinity, ";
			dataLine += "Crystallinity rate (1/sec), ";
			sw.WriteLine(dataLine);

			for (int ii = 0; ii < numberOfDataPoints; ii++)
			{
				dataLine = time[ii] + ", ";
				dataLine += temp[ii] + ", ";
				// The columns written are the heatFlow and tempRate arrays under crystallinity
				// headings, so callers store crystallinity values in those arrays before calling.
				dataLine += heatFlow[ii] + ", ";
				dataLine += tempRate[ii] + ", ";
				sw.WriteLine(dataLine);
			}
			sw.Close();
		}
		


		/// <summary>
		/// Open a data file and read NumberOfLines lines of data, NumberOfDataPerLine
		/// comma separated strings per line. Store this data in "data".
		/// </summary>
		/// <param name="FileName">File name and directory path</param>
		/// <param name="NumberOfLines">The number of lines to be read in from the file</param>
		/// <param name="NumberOfDataPerLine">The number of data strings on each line to be re)
		///										turned by reference</param>
		/// <param name="data">The array of data read, returned by reference</param> 
		public static void myCommaFormattedRead(string FileName, int NumberOfLines, 
			int NumberOfDataPerLine, out string[,] data)
		{
			// ASCII decoding is used, so non-ASCII characters in the file are not preserved.
			System.IO.StreamReader myFile = new System.IO.StreamReader(System.IO.File.OpenRead(FileName),System.Text.Encoding.ASCII);
			myFile.BaseStream.Seek(0,System.IO.SeekOrigin.Begin);
			data = new string[NumberOfLines,NumberOfDataPerLine];
			try
			{
				DSCData.myReadData(myFile, NumberOfLines, NumberOfDataPerLine, data);
			}
			finally
			{
				// myReadData closes the file only when it reads to the end.
				myFile.Close();
			}
		}

		/// <summary>
		/// Open DSC data data file. Skip first "SkipInitialNLines" number of lines.
		/// </summary>
		/// <param name="FileName">Name of data file to open</param>
		/// <param name="NumberOfLines">The number of lines to be read in from the file</param>
		/// <param name="NumberOfDataPerLine">The number of data strings on each line to be re)
		///										turned by reference</param>
		/// <param name="data">The array of data read, returned by reference</param>
		/// <param name="SkipInitialNLines">Number of initial lines to skip.</param>
		public static void myCommaFormattedRead(string FileName, int NumberOfLines, 
			int NumberOfDataPerLine, out string[,] data, int SkipInitialNLines)
		{
			System.IO.StreamReader myFile = new System.IO.StreamReader(System.IO.File.OpenRead(FileName),System.Text.Encoding.ASCII);
			myFile.BaseStream.Seek(0,System.IO.SeekOrigin.Begin);
			data = new string[NumberOfLines,NumberOfDataPerLine];
			try
			{
				DSCData.myReadData(myFile, NumberOfLines, NumberOfDataPerLine, data, SkipInitialNLines);
			}
			finally
			{
				myFile.Close();
			}
		}

		/// <summary>
		/// Method to be used with MyCommaFormattedRead. STreamReader streams in a string and
		/// formats it. Stores value in "data" for use in calling function. Strings on line
		/// must each be terminated by a comma.
		/// </summary>
		public static void myReadData(StreamReader srReadLine, int Lines, int datas, string[,] data)
		{
			string DataLine;

			// Read entire data line by line
			for (int ii = 0; ii < Lines; ii++)
			{
			    System.Globalization.TextElementEnumerator te;
			    // Each field is built by appending text elements until a comma; the cell starts as
			    // null and null + t yields t. Text after the last required comma on a line is
			    // ignored.
			    DataLine = srReadLine.ReadLine();

				// Initialize string terator for seperating single characters from string
				te = System.Globalization.StringInfo.GetTextElementEnumerator(DataLine);
				te.MoveNext();

				// Read data element by element
				for (int jj = 0; jj < datas; jj++)
				{
					bool done = true;

					while (done)
					{
						string t;
						// If a line has fewer commas than datas, the enumerator passes the end of
						// the line and GetTextElement throws InvalidOperationException; a missing
						// line gives a null DataLine, which also throws.
						t = te.GetTextElement();
						
						// Stop when get to a comma (end of nnumber)
						if (t == ",")
						{
							// get out of while (done) loop
							done = false;
						}
						else
						{
							// append character to current data string
							data[ii,jj] = data[ii,jj] + t;
						}
						te.MoveNext();
					}// end while
				}// end for
			}// end for
			// Closing the reader also closes the file stream opened by myCommaFormattedRead.
			srReadLine.Close();
		}// end myReadData

		/// <summary>
		/// Method to be used with MyCommaFormattedRead. STreamReader streams in a string and
		/// formats it. Stores value in "data" for use in calling function. Strings on line
		/// must each be terminated by a comma. Skip initial
		/// "SkipInitialNLines" lines. 
		/// </summary>
		public static void myReadData(StreamReader srReadLine, int Lines, int datas, string[,] data, 
			int SkipInitialNLines)
		{
			string DataLine;

			// Read and skip initial "SkipInitialNLines" lines.
			for (int ii = 0; ii < SkipInitialNLines; ii++)
			{
				DataLine = srReadLine.ReadLine();
			}

			// Read entire data line by line
			for (int ii = 0; ii < Lines; ii++)
			{
			    System.Globalization.TextElementEnumerator te;
			    DataLine = srReadLine.ReadLine();

				// Initialize string terator for seperating single characters from string
				te = System.Globalization.StringInfo.GetTextElementEnumerator(DataLine);
				te.MoveNext();

				// Read data element by element
				for (int jj = 0; jj < datas; jj++)
				{
					bool done = true;
					while (done)
					{
						string t;
						t = te.GetTextElement();

						// Stop when get to a comma (end of nnumber)
						if (t == ",")
						{
							// get out of while (done) loop
							done = false;
						}
						else
						{
							// append character to current data string
							data[ii,jj] = data[ii,jj] + t;
						}
						te.MoveNext();
					}// end while
				}// end for
			}// end for
			srReadLine.Close();
		}// end myReadData

		// ----------------------- MISC FUNCTIONS ------------------------

		/// <summary>
		/// Convert data (string type) to integer type. Argument col is same as index (coloumn index).
		/// </summary>
		private static void myDataConvertInt(int NumberOfData, int col, string[,] data,
			out int[] dataout)
		{
			dataout = new int[NumberOfData];
			for (int ii=0; ii<NumberOfData; ii++)
			{
				// Parses with the current culture; an empty or non-numeric field throws
				// FormatException.
				dataout[ii] = System.Convert.ToInt32(data[ii,col]);
			}// end for
		}//end myDataConvertInt

		/// <summary>
		/// Convert data (string type) to double type. Argument col is same as index
		/// (data coloumn index).
		/// </summary>
		private static void myDataConvertDouble(int NumberOfData, int col, string[,] data,
			out double[] dataout)
		{
			dataout = new double[NumberOfData];
			for (int ii=0; ii<NumberOfData; ii++)
			{
				dataout[ii] = System.Convert.ToDouble(data[ii,col]);
			}// end for
		}//end myDataConvertDouble

		/// <summary>
		///  Return the names of the different temperature rate calculations as strings.
		///Strings arranged by enumeration index.
		/// </summary>
		public string[] TemperatureRateCalculationTitles()
		{
			// The order matches TemperatureRateCalculationMethods, so an enum value cast to int
			// indexes its title; keep the two in step when adding a method.
			string[] TemperatureRateCalculationNames = new string[10];
			TemperatureRateCalculationNames[0] = "Central Difference";
			TemperatureRateCalculationNames[1] = "Backward Difference";
			TemperatureRateCalculationNames[2] = "Forward Difference";
			TemperatureRateCalculationNames[3] = "Linear 3-Point Regression";
			TemperatureRateCalculationNames[4] = "Linear 5-Point Regression";
			TemperatureRateCalculationNames[5] = "Linear N-Point Regression";
			TemperatureRateCalculationNames[6] = "Quadratic 3-Point Regression";
			TemperatureRateCalculationNames[7] = "Quadratic 5-Point Regression";
			TemperatureRateCalculationNames[8] = "Quadratic N-Point Regression";
			TemperatureRateCalculationNames[9] = "Weighted Quadratic 5-Point Regression";

			return TemperatureRateCalculationNames;
		}
	} // end DSCData
}
