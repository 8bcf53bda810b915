using System;
using System.IO;
using System.Globalization;

namespace ExperimentalData
{
	/// <summary>
	/// Chemical and thermodynamic properties each polymer.
	/// </summary>
	public class ThermodynamicPropertiesOfPolymers
	{
		#region Fields

		string name;
		double amorphousDensityAt298K;
		double crystalDensityAt298K;
		double glassTransitionTemperature;
		double meltingTemperature;
		double amorphousHeatCapacityAt298K;
		double crystalHeatCapacityAt298K;
		double dCpaDTAt298K;
		double dCpcDTAt298K;
		double heatOfFusion;

		#endregion Fields

		#region Properties

		public string Name { get{return name;} set{name = value;} }

		#region Units (g/cm^3)
		public double AmorphousDensityAt298K
		{
			get { return amorphousDensityAt298K; }
			set { amorphousDensityAt298K = value; }
		}

		public double CrystalDensityAt298K
		{
			get { return crystalDensityAt298K; }
			set { crystalDensityAt298K = value; }
		}
		#endregion 

		#region Units (centigrade)
		public double GlassTransitionTemperature
		{
			get { return glassTransitionTemperature; }
			set { glassTransitionTemperature = value; }
		}

		public double MeltingTemperature
		{
			get { return meltingTemperature; }
			set { meltingTemperature = value; }
		}
		#endregion 

		#region Units (J / g K)
		public double AmorphousHeatCapacityAt298K
		{
			get { return amorphousHeatCapacityAt298K; }
			set { amorphousHeatCapacityAt298K = value; }
		}

		public double CrystalHeatCapacityAt298K
		{
			get { return crystalHeatCapacityAt298K; }
			set { crystalHeatCapacityAt298K = value; }
		}

		public double DCpaDTAt298K
		{
			get { return dCpaDTAt298K; }
			set { dCpaDTAt298K = value; }
		}

		public double DCpcDTAt298K
		{
			get { return dCpcDTAt298K; }
			set { dCpcDTAt298K = value; }
		}

		public double HeatOfFusion
		{
			get { return heatOfFusion; }
			set { heatOfFusion = value; }
		}
		#endregion 

		#endregion Properties

		/// <summary>
		/// Default Cunstructor.
		/// </summary>
		public ThermodynamicPropertiesOfPolymers()
		{
		}

		/// <summary>
		/// Total Heat capacity (J / g K).
		/// </summary>
		public double Cp(double TemperatureCentigrade, double Crystallinity)
		{
			double Cp;
			// Heat capacity as a mass-weighted mix of the crystalline and amorphous phases;
			// Crystallinity is a fraction from 0 to 1, so 0.4 gives 0.4*Cpc + 0.6*Cpa.
			Cp = ( Crystallinity * Cpc(TemperatureCentigrade) +
				(1.0-Crystallinity) * Cpa(TemperatureCentigrade) );
			return Cp;
		} // end Cp

		/// <summary>
		/// Heat Capacity amorphous (J / g K)
		/// </summary>
		public double Cpa(double TemperatureCentigrade)
		{
			double Cp;
			// Linear in temperature about 25 C, which is the 298K in the field names: at 25 C the
			// result is exactly amorphousHeatCapacityAt298K.
			Cp = amorphousHeatCapacityAt298K + 
				dCpaDTAt298K * (TemperatureCentigrade - 25);
			return Cp;
		} // end Cpa

		/// <summary>
		/// Heat Capacity crystalline (J / g K)
		/// </summary>
		public double Cpc(double TemperatureCentigrade)
		{
			double Cp;
			Cp = crystalHeatCapacityAt298K + 
				dCpcDTAt298K * (TemperatureCentigrade - 25);
			return Cp;
		} // end Cpc

		/// <summary>
		/// Enthalpy of amorphous phase as a function of temperature (J / g).
		/// Note that the enthalpy at the melting temperature of an amorphous
		/// polymer is H(T=Tm) = Hc(T=Tm) + dHf
		/// </summary>
		public double Ha(double TemperatureCentigrade)
		{
			double H;
			// Integral of Cpa with respect to temperature, up to a constant.
			H =			   amorphousHeatCapacityAt298K 
				* (TemperatureCentigrade) +
				dCpaDTAt298K * (TemperatureCentigrade-25) 
				* (TemperatureCentigrade-25) / 2;
			// Subtracting the same integral at the melting temperature makes the first two terms
			// cancel at T = Tm, so Ha(Tm) = Hc(Tm) + heatOfFusion exactly.
			H = H - ( amorphousHeatCapacityAt298K * (MeltingTemperature) +
				dCpaDTAt298K * (MeltingTemperature-25) 
				* (MeltingTemperature-25) / 2);
			H = H + Hc(MeltingTemperature) + heatOfFusion;
			return H;
		} // end Ha

		/// <summary>
		///  Enthalpy of crystalline phase as a function of temperature (J / g)
		/// </summary>
		public double Hc(double TemperatureCentigrade) 
		{
			double H;
			// Integral of Cpc with respect to temperature, up to a constant.
			H = 		 crystalHeatCapacityAt298K 
				* (TemperatureCentigrade) +
				dCpcDTAt298K * (TemperatureCentigrade-25) 
				* (TemperatureCentigrade-25) / 2;
			H = H - (crystalHeatCapacityAt298K * (-273) +
				dCpcDTAt298K * (-298) 
				* (-298) / 2);
			return H;
		} // end Hc

		/// <summary>
		/// Load ThermodynamicPropertiesOfPolymers data from file and store as an
		/// array of ThermodynamicPropertiesOfPolymers.
		/// </summary>
		public ThermodynamicPropertiesOfPolymers[] LoadFromFile(string fileName, int numberOfPolymers)
		{
			// Returned array
			ThermodynamicPropertiesOfPolymers[] tppArray = new ThermodynamicPropertiesOfPolymers[numberOfPolymers];
			// Loading data temporarily
			string[,] polyTPData = new string[numberOfPolymers,10];

			// Load ThermodynamicPropertiesOfPolymers data from data file
			// 'fileName', skipping first "2" lines. Its numbers take '.' as the decimal mark
			// in any culture.
			myCommaFormattedRead(fileName, numberOfPolymers, 10,
				out polyTPData,2);

			// Store it in "tppArray"
			for (int ii = 0; ii < numberOfPolymers; ii++)
			{
				tppArray[ii] = new ThermodynamicPropertiesOfPolymers();
				// Name is kept as read, including any spaces before or after it.
				tppArray[ii].Name = polyTPData[ii,0];
				tppArray[ii].AmorphousDensityAt298K = 
					System.Convert.ToDouble(polyTPData[ii,1], CultureInfo.InvariantCulture);
				tppArray[ii].CrystalDensityAt298K = 
					System.Convert.ToDouble(polyTPData[ii,2], CultureInfo.InvariantCulture);
				tppArray[ii].GlassTransitionTemperature = 
					System.Convert.ToDouble(polyTPData[ii,3], CultureInfo.InvariantCulture);
				tppArray[ii].MeltingTemperature = 
					System.Convert.ToDouble(polyTPData[ii,4], CultureInfo.InvariantCulture);
				tppArray[ii].AmorphousHeatCapacityAt298K =
					System.Convert.ToDouble(polyTPData[ii,5], CultureInfo.InvariantCulture);
				tppArray[ii].CrystalHeatCapacityAt298K =
					System.Convert.ToDouble(polyTPData[ii,6], CultureInfo.InvariantCulture);
				tppArray[ii].DCpaDTAt298K = 
					System.Convert.ToDouble(polyTPData[ii,7], CultureInfo.InvariantCulture);
				tppArray[ii].DCpcDTAt298K = 
					System.Convert.ToDouble(polyTPData[ii,8], CultureInfo.InvariantCulture);
				tppArray[ii].HeatOfFusion = 
					System.Convert.ToDouble(polyTPData[ii,9], CultureInfo.InvariantCulture);
			} // for (int ii = 0; ii < numberOfPolymers; ii++)

			return tppArray;
		} // end LoadFromFile(string fileName, int numberOfPolymers)

		/// <summary>
		/// Open polymer data file. Skip first "SkipInitialNLines" number of lines.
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
			// Same comma-terminated format and parsing rules as the DSCData reader.
			System.IO.StreamReader myFile = new System.IO.StreamReader(System.IO.File.OpenRead(FileName),System.Text.Encoding.ASCII);
			myFile.BaseStream.Seek(0,System.IO.SeekOrigin.Begin);
			data = new string[NumberOfLines,NumberOfDataPerLine];
			try
			{
				myReadData(myFile, NumberOfLines, NumberOfDataPerLine, data, SkipInitialNLines);
			}
			finally
			{
				// myReadData closes the file only when it reads to the end.
				myFile.Close();
			}
		}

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
			    TextElementEnumerator te;
			    DataLine = srReadLine.ReadLine();

				// Initialize string terator for seperating single characters from string
				te = StringInfo.GetTextElementEnumerator(DataLine);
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
	} // end ThermodynamicPropertiesOfPolymers class
}// end namespace
