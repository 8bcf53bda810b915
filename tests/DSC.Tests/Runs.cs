using System;
using System.Globalization;
using System.IO;
using ExperimentalData;

namespace DSC.Tests
{
	/// <summary>
	/// The files a user brings: raw runs as exported, and runs in the form the Adjuster saves.
	/// </summary>
	public static class Runs
	{
		/// <summary>
		/// A raw file: two header lines, then per point the runs side by side, each as time
		/// (min), temperature (C) and heat flow (mW), every field ending in a comma.
		/// </summary>
		public static void WriteRaw(string fileName, double[] timeMin, double[] temp, params double[][] heatFlows)
		{
			using (StreamWriter sw = File.CreateText(fileName))
			{
				sw.WriteLine("Exported DSC runs,");
				sw.WriteLine("Time (min), Temperature (C), Heat flow (mW),");
				for (int i = 0; i < timeMin.Length; i++)
				{
					string line = "";
					foreach (double[] heatFlow in heatFlows)
						line += R(timeMin[i]) + "," + R(temp[i]) + "," + R(heatFlow[i]) + ",";
					sw.WriteLine(line);
				}
			}
		}

		/// <summary>
		/// A run of n points in the Adjuster's output form, with time in seconds.
		/// </summary>
		public static DSCData Adjusted(int n, Func<int, double> time, Func<int, double> temp, Func<int, double> tempRate, Func<int, double> heatFlow)
		{
			DSCData d = new DSCData();
			d.NumberOfDataPoints = n;
			d.Mass = 1;
			d.OperationsConductedOnData = "";
			for (int i = 0; i < n; i++)
			{
				d.Time[i] = time(i);
				d.Temp[i] = temp(i);
				d.TempRate[i] = tempRate(i);
				d.HeatFlow[i] = heatFlow(i);
			}
			return d;
		}

		public static double[] Series(int n, Func<int, double> f)
		{
			double[] values = new double[n];
			for (int i = 0; i < n; i++)
				values[i] = f(i);
			return values;
		}

		private static string R(double v)
		{
			return v.ToString("R", CultureInfo.InvariantCulture);
		}
	}
}
