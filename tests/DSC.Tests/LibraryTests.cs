/*
 * Renders PlotData and DrawPlot.myDrawBar onto bitmaps and checks the colour of the pixels at
 * points computed from the axis ranges and the plot layout, and checks the Metafile sizes. The
 * other half runs the plane-stress simple-shear simulation through PlaneStressSimpleShear, which
 * the Shear helper fills and evaluates, and probes Stress and its PrimaryVariables directly. Ui
 * supplies only the per-test working directory and culture here; no form is driven.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using DeformationSim;
using IxdeVia;
using LinearAlgebra;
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
				// Set k has x from 3 to 13 and y = 20 + (k + 1)i, so set 0 spans y 20–30 and set 1
				// spans 20–40.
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
			// The Graphics overload is non-public, so it is picked by its parameter types through
			// reflection.
			typeof(PlotData).GetMethod("DrawPlot", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Graphics) }, null)
				.Invoke(plot, new object[] { g });
			g.Dispose();

			// Autoscaling may pad each end by up to one unit beyond the data's 3–13 and 20–40.
			Assert.InRange(plot.XAxis.Min, 2, 3);
			Assert.InRange(plot.XAxis.Max, 13, 14);
			Assert.InRange(plot.YAxis.Min, 19, 20);
			Assert.InRange(plot.YAxis.Max, 40, 41);
			MyPlotLayout layout = plot.ThisPlotLayout;
			// The graph area begins after the margin, the axis title and the axis values, with
			// their pads.
			float left = layout.LeftMargin + layout.YAxisTitleWidth + layout.YAxisTitlePad + layout.YAxisValueWidth + layout.YAxisValuePad;
			float top = layout.TopMargin + layout.TitleHeight + layout.TitlePad;
			for (int k = 0; k < 2; k++)
			{
				// The middle point of each set, (8, 20 + 5 (k + 1))
				int x = (int)Math.Round(left + (8 - plot.XAxis.Min) / (plot.XAxis.Max - plot.XAxis.Min) * layout.GraphWidth);
				int y = (int)Math.Round(top + layout.GraphHeight - (20 + 5 * (k + 1) - plot.YAxis.Min) / (plot.YAxis.Max - plot.YAxis.Min) * layout.GraphHeight);
				Color expected = k == 0 ? Color.Blue : Color.Green;
				// The rows above and below are accepted as well, to allow for rounding and line
				// width.
				Assert.Contains(expected.ToArgb(), new[] { bitmap.GetPixel(x, y).ToArgb(), bitmap.GetPixel(x, y - 1).ToArgb(), bitmap.GetPixel(x, y + 1).ToArgb() });
			}
		}

		[Fact]
		public void AutoScaleGivesAnAxisOfConstantValuesOneDivision()
		{
			// An isothermal run against temperature
			PlotData plot = new PlotData();
			plot.NumberOfDataSets = 1;
			plot.Data[0] = new MyDataSet(5);
			plot.Data[0].NumberOfDataPoints = 5;
			for (int i = 0; i < 5; i++)
			{
				plot.Data[0].Data[i, 0] = 200;
				plot.Data[0].Data[i, 1] = i;
			}
			plot.PlotLayout340x440();

			plot.DrawPlot();

			Assert.Equal(200, plot.XAxis.Min);
			// All x values are 200, so the range must widen above 200 rather than stay zero-wide.
			Assert.InRange(plot.XAxis.Max, 200.05, 300);
		}

		[Fact]
		public void DrawPlotSizesTheMetafileByLayoutAndMagnification()
		{
			PlotData plot = new PlotData();
			plot.PlotLayout850x1100();
			Metafile large = plot.DrawPlot();
			// Size is width by height, so the 850x1100 layout gives 1100 × 850.
			Assert.Equal(new Size(1100, 850), large.Size);

			plot.PlotLayout340x440();
			plot.Magnification = 2;
			// 440 × 340 doubled by the magnification of 2.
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
			// A new Bitmap's pixels are ARGB 0, so nothing is drawn at (170, 100).
			Assert.Equal(0, bitmap.GetPixel(170, 100).ToArgb());
		}

		/// <summary>
		/// The default material at 25 C sheared at 0.001 a second over n times, evaluated.
		/// </summary>
		private static PlaneStressSimpleShear Shear(int n, Func<int, double> time)
		{
			PlaneStressSimpleShear shear = new PlaneStressSimpleShear();
			shear.NumberOfData = n;
			shear.Time = Runs.Series(n, time);
			shear.Theta = Runs.Series(n, i => 25);
			// The shear strain is 0.001 times the time in seconds, so for example 0.01 at 10 s.
			shear.Gamma = Runs.Series(n, i => 0.001 * time(i));
			shear.MaterialConst = new MaterialConstants();
			shear.EvaluateResponse();
			return shear;
		}

		[Fact]
		public void SimpleShearRisesElasticallyAtZeroThroughThicknessStressThenFlows()
		{
			int n = 41;
			PlaneStressSimpleShear shear = Shear(n, i => i);

			double modulus = shear.MaterialConst.EC.GE;
			// At t = 1 s, γ = 0.001, so the stress is G × 0.001, to 2 decimals.
			Assert.Equal(modulus * 0.001, shear.T[1].Values[0, 1], 2);
			// Plane stress: σ33 stays 0 at every step checked.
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
			// F is still F[0] and the time step is 0, so the rates are computed with no strain
			// applied.
			stress.FpDotSub(ref unstrained, shear.F[0], 0, out fpRate, out kRate);
			foreach (double rate in fpRate.Values)
				Assert.Equal(0.0, rate, 12);
			Assert.Equal(0.0, kRate, 12);
			Assert.Equal(0.0, shear.Fp[1].Values[0, 1], 6);
			// The plastic shear grows with the stress, so the stress falls below the elastic line
			Assert.True(shear.Fp[n - 2].Values[0, 1] > 0);
			// At n − 3, the stress must lie below 90% of G × γ.
			Assert.True(shear.T[n - 3].Values[0, 1] < 0.9 * modulus * shear.Gamma[n - 3]);
		}

		[Fact]
		public void AStepFiveTimesLongerThanTheNextStillAdvancesThePlasticShear()
		{
			// A step of 6 s from 30 s, the others 1 s
			PlaneStressSimpleShear shear = Shear(41, i => i < 31 ? i : i + 5);

			// Fp's shear must still grow across the 30 to 36 s step.
			Assert.True(shear.Fp[31].Values[0, 1] > shear.Fp[30].Values[0, 1]);
		}

		[Fact]
		public void PrimaryVariablesDeriveWhatTheirInputsGiveAndNaNForTheRest()
		{
			Matrix f = new Matrix(3, 3);
			f.Identity();
			f.Values[0, 1] = 0.2;
			Stress.PrimaryVariables pv = new Stress.PrimaryVariables();
			pv.F = f;

			// Fp was never set, so it is derived as NaN; the copy constructor keeps the NaN.
			Assert.True(double.IsNaN(pv.Fp.Values[0, 0]));
			Assert.True(double.IsNaN(new Stress.PrimaryVariables(pv).Fp.Values[1, 1]));

			Matrix fp = new Matrix(3, 3);
			fp.Identity();
			fp.Values[0, 0] = 2;
			fp.Values[2, 2] = 0.5;
			pv.Fp = fp;
			// Fe^-1 = Fp F^-1
			Assert.Equal(2.0, pv.Fei.Values[0, 0], 12);
			// F⁻¹ is the identity with -0.2 at (0,1), so row 0 of Fp F⁻¹ is 2, 2 × -0.2 = -0.4 and
			// 0.
			Assert.Equal(-0.4, pv.Fei.Values[0, 1], 12);
		}

		[Fact]
		public void StressStaysFiniteWhereRoundingPutsTheNormalizedPlasticTraceBelowThree()
		{
			// A plastic dilatation: tr(Bp) / Jp^(2/3) is 3, but rounds to just below it
			Matrix fp = new Matrix(3, 3);
			fp.Identity();
			Matrix f = new Matrix(3, 3);
			f.Identity();
			f.Values[0, 1] = 0.01;
			Stress.PrimaryVariables pv = new Stress.PrimaryVariables();
			pv.F = f;
			// Bp = Fp Fpᵀ = 0.3025 I, with trace 0.9075, and Jp = 0.55³, whose 2/3 power is
			// 0.3025, so the ratio is 3 before rounding.
			pv.Fp = 0.55 * fp;
			pv.k = 0;
			pv.Theta = 25;
			Assert.True(pv.Bp.Trace() / Math.Pow(pv.Jp, 2.0 / 3.0) < 3);
			Stress stress = new Stress();
			stress.MaterialConst = new MaterialConstants();

			Matrix t = stress.CauchyStress(ref pv);

			// σ12 must stay a number when the rounded ratio falls below 3.
			Assert.False(double.IsNaN(t.Values[0, 1]));
		}
	}
}
