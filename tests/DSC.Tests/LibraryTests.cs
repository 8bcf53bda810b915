using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using DeformationSim;
using IxdeVia;
using Xunit;

namespace DSC.Tests
{
	/// <summary>
	/// The library's parts for callers: plotting and the simple-shear simulation.
	/// </summary>
	public class LibraryTests : Ui
	{
		[Fact]
		public void DrawPlotDrawsEachSetInItsColourWithinAxesScaledToTheData()
		{
			PlotData plot = new PlotData();
			plot.NumberOfDataSets = 2;
			for (int k = 0; k < 2; k++)
			{
				plot.Data[k] = new MyDataSet(11);
				plot.Data[k].NumberOfDataPoints = 11;
				for (int i = 0; i <= 10; i++)
				{
					plot.Data[k].Data[i, 0] = 3 + i;
					plot.Data[k].Data[i, 1] = 20 + (k + 1) * i;
				}
			}
			plot.PlotLayout340x440();
			plot.UseDefaultLinesAndSymbols();
			plot.Data[0].DataLine.MyLineColor = Color.Blue;
			plot.Data[1].DataLine.MyLineColor = Color.Green;

			// A Metafile plays back blank under libgdiplus, so the same drawing goes on a Bitmap
			Bitmap bitmap = new Bitmap(440, 340);
			Graphics g = Graphics.FromImage(bitmap);
			typeof(PlotData).GetMethod("DrawPlot", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Graphics) }, null)
				.Invoke(plot, new object[] { g });
			g.Dispose();

			Assert.InRange(plot.XAxis.Min, 2, 3);
			Assert.InRange(plot.XAxis.Max, 13, 14);
			Assert.InRange(plot.YAxis.Min, 19, 20);
			Assert.InRange(plot.YAxis.Max, 40, 41);
			MyPlotLayout layout = plot.ThisPlotLayout;
			float left = layout.LeftMargin + layout.YAxisTitleWidth + layout.YAxisTitlePad + layout.YAxisValueWidth + layout.YAxisValuePad;
			float top = layout.TopMargin + layout.TitleHeight + layout.TitlePad;
			for (int k = 0; k < 2; k++)
			{
				// The middle point of each set, (8, 20 + 5 (k + 1))
				int x = (int)Math.Round(left + (8 - plot.XAxis.Min) / (plot.XAxis.Max - plot.XAxis.Min) * layout.GraphWidth);
				int y = (int)Math.Round(top + layout.GraphHeight - (20 + 5 * (k + 1) - plot.YAxis.Min) / (plot.YAxis.Max - plot.YAxis.Min) * layout.GraphHeight);
				Color expected = k == 0 ? Color.Blue : Color.Green;
				Assert.Contains(expected.ToArgb(), new[] { bitmap.GetPixel(x, y).ToArgb(), bitmap.GetPixel(x, y - 1).ToArgb(), bitmap.GetPixel(x, y + 1).ToArgb() });
			}
		}

		[Fact]
		public void DrawPlotSizesTheMetafileByLayoutAndMagnification()
		{
			PlotData plot = new PlotData();
			plot.PlotLayout850x1100();
			Metafile large = plot.DrawPlot();
			Assert.Equal(new Size(1100, 850), large.Size);

			plot.PlotLayout340x440();
			plot.Magnification = 2;
			Assert.Equal(new Size(880, 680), plot.DrawPlot().Size);
		}

		[Fact]
		public void DrawBarDrawsTheResponseAlongTheBar()
		{
			double[] x = { 0, 5, 10 };
			double[] f = { 0, 5, 10 };
			Bitmap bitmap = new Bitmap(300, 300);
			Graphics g = Graphics.FromImage(bitmap);

			DrawPlot.myDrawBar(g, x, f, 3, new double[] { 0, 10, 0, 10 }, false, true, false, false, true);
			g.Dispose();

			// x spans pixels 70 to 270 and 0 to 10 maps to 250 up to 50, so the line from the first
			// point, (70, 250), to the middle one, (170, 150), passes (120, 200)
			Assert.Contains(Color.Red.ToArgb(), new[] { bitmap.GetPixel(120, 199).ToArgb(), bitmap.GetPixel(120, 200).ToArgb(), bitmap.GetPixel(120, 201).ToArgb() });
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(170, 200).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(120, 250).ToArgb());
			Assert.Equal(0, bitmap.GetPixel(170, 100).ToArgb());
		}

		[Fact]
		public void SimpleShearRisesElasticallyAtZeroThroughThicknessStressThenFlows()
		{
			int n = 41;
			PlaneStressSimpleShear shear = new PlaneStressSimpleShear();
			shear.NumberOfData = n;
			shear.Time = new double[n];
			shear.Theta = new double[n];
			shear.Gamma = new double[n];
			for (int i = 0; i < n; i++)
			{
				shear.Time[i] = i;
				shear.Theta[i] = 25;
				shear.Gamma[i] = 0.001 * i;
			}
			shear.MaterialConst = new MaterialConstants();

			shear.EvaluateResponse();

			double modulus = shear.MaterialConst.EC.GE;
			Assert.Equal(modulus * 0.001, shear.T[1].Values[0, 1], 2);
			for (int i = 0; i < n - 2; i++)
				Assert.Equal(0.0, shear.T[i].Values[2, 2], 5);
			// Unstrained, there is no driving stress, so Fp and k do not change
			Stress stress = new Stress();
			stress.MaterialConst = shear.MaterialConst;
			Stress.PrimaryVariables unstrained = new Stress.PrimaryVariables();
			unstrained.F = shear.F[0];
			unstrained.Fp = shear.Fp[0];
			unstrained.k = 0;
			unstrained.Theta = 25;
			LinearAlgebra.Matrix fpRate;
			double kRate;
			stress.FpDotSub(ref unstrained, shear.F[0], 0, out fpRate, out kRate);
			foreach (double rate in fpRate.Values)
				Assert.Equal(0.0, rate, 12);
			Assert.Equal(0.0, kRate, 12);
			Assert.Equal(0.0, shear.Fp[1].Values[0, 1], 6);
			// The plastic shear grows with the stress, so the stress falls below the elastic line
			Assert.True(shear.Fp[n - 2].Values[0, 1] > 0);
			Assert.True(shear.T[n - 3].Values[0, 1] < 0.9 * modulus * shear.Gamma[n - 3]);
		}
	}
}
