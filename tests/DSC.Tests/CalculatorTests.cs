/*
 * Exercises the crystallinity calculator end to end: it sets private controls, invokes click
 * handlers and answers the modal windows they open, all through the reflection helpers of Ui. Each
 * run is built with Runs.Adjusted and written by GetData under the prefixed name the form opens
 * when given run.csv, so every test reads only files it made in its own working directory. The two
 * extern aliases let the Adjuster's Form1 and the calculator's Form1, which share one namespace
 * and name, be used side by side; the second test saves with one and loads with the other. Tests
 * that read the Cpa and Cpc splines, or that use the spline model, click Calibrate Cp first.
 */
extern alias Adjuster;
extern alias Calculator;

using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataDataAdjuster;
using ExperimentalData;
using IxdeVia;
using TaldeVan;
using Xunit;
using AdjusterForm = Adjuster::DataConvert1.Form1;
using CalculatorForm = Calculator::DataConvert1.Form1;

namespace DSC.Tests
{
	/// <summary>
	/// The DSC Crystallinity Calculator, driven through its Form1.
	/// </summary>
	public class CalculatorTests : Ui
	{
		/// <summary>
		/// C# runs this initializer before the Ui constructor, so the form is created before the
		/// culture and working directory are switched. xUnit makes a new instance, and so a new
		/// form, for each test.
		/// </summary>
		private readonly CalculatorForm form = new CalculatorForm();

		private ThermodynamicPropertiesOfPolymers Pet
		{
			// Index 0 is the table's first polymer, which the first test shows is PET and is
			// checked by default.
			get { return Get<ThermodynamicPropertiesOfPolymers[]>(form, "existingThermodynamicConstants")[0]; }
		}

		private DSCData Result(string field)
		{
			// Crystallinity results are stored in DSCData fields such as CrystEquationCp: HeatFlow
			// holds the crystallinity and TempRate holds its rate, as
			// EachModelIntegratesTheLatentHeatForwardOrFromTheEnd checks.
			return Get<DSCData>(form, field);
		}

		/// <summary>
		/// Saves the run as the Adjuster would for run.csv, and runs Get Data on it.
		/// </summary>
		private void GetData(DSCData run)
		{
			run.WriteDataToFile("Modified-HeatFlow-run.csv");
			// The text box takes the plain name; the form looks for it with the Modified-HeatFlow-
			// prefix written above, so the two names must stay in step.
			Type(form, "FileNameTextBox", "run.csv");
			Click(form, "GetDataButton_Click");
		}

		// 101 s at 200 C, where PET crystallizes at a constant rate: heat flow -0.28 W/g
		private static DSCData Isothermal(double temp)
		{
			// Point i is at time i s, so times run 0 to 100 s with a temperature rate of zero;
			// temp is a parameter so that callers can sit below the melting temperature (200) or
			// above it (270).
			return Runs.Adjusted(101, i => i, i => temp, i => 0, i => -0.28);
		}

		// Cooling at 0.1 C/s from 280 to 200 C
		private static DSCData Cooling(Func<double, double> apparentCp)
		{
			// Heat flow is apparent Cp times dT/dt; for example, i = 0 is at 280 C with heat flow
			// -0.1 × apparentCp(280), and i = 800 ends at 200 C.
			return Runs.Adjusted(801, i => i, i => 280 - 0.1 * i, i => -0.1, i => apparentCp(280 - 0.1 * i) * -0.1);
		}

		[Fact]
		public void PolymerListComesFromTheTableAndSelectionLoadsItsConstants()
		{
			CheckedListBox polymers = Get<CheckedListBox>(form, "SelectPolymerCheckBox");
			// Items come from ThermodynamicConstants.csv in table order.
			Assert.Equal(new object[] { "PET", "PP" }, polymers.Items.Cast<object>().ToArray());
			Assert.Equal(new[] { 0 }, polymers.CheckedIndices.Cast<int>().ToArray());
			Assert.Equal("225", Get<TextBox>(form, "CoolingRangeMinTextBox").Text);
			Assert.Equal(1.29, Get<double>(form, "CoolingCpa"));

			// Selecting an item also checks it and unchecks the other, so exactly one index stays
			// checked.
			polymers.SelectedIndex = 1;

			Assert.Equal(new[] { 1 }, polymers.CheckedIndices.Cast<int>().ToArray());
			Assert.Equal("125", Get<TextBox>(form, "CoolingRangeMinTextBox").Text);
			Assert.Equal("165", Get<TextBox>(form, "CoolingRangeMaxTextBox").Text);
			Assert.Equal("165", Get<TextBox>(form, "HeatingRangeMinTextBox").Text);
			Assert.Equal("175", Get<TextBox>(form, "HeatingRangeMaxTextBox").Text);
			// PP's table values replace PET's in the fields the calculations read.
			Assert.Equal(1.86, Get<double>(form, "OriginalCpa"));
			Assert.Equal(0.0038, Get<double>(form, "HeatingDCpaDT"));

			// The table's numbers read the same where the decimal mark is ','
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// Under de-DE, '.' is a group separator, so reading "1.29" with the current culture
			// would give 129.
			Assert.Equal(1.29, new ThermodynamicPropertiesOfPolymers().LoadFromFile("ThermodynamicConstants.csv", 2)[0].AmorphousHeatCapacityAt298K);
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		[Fact]
		public void GetDataReadsWhatTheAdjusterSavedAndResetDataRestoresIt()
		{
			AdjusterForm adjuster = new AdjusterForm();
			// There are 50 points, 3 s apart (0.05 min), rising 1 C each, with a constant heat
			// flow of 0.6 mW.
			Runs.WriteRaw("run.csv", Runs.Series(50, i => 0.05 * i), Runs.Series(50, i => 30 + i), Runs.Series(50, i => 0.6));
			Type(adjuster, "FileNameTextBox", "run.csv");
			// The Adjuster's Get Data opens a modal window; the answer fills in the point count
			// and the mass for column 2 and confirms it. Any other window is closed.
			Answering(() => Click(adjuster, "GetDataButton_Click"), f =>
			{
				Type(f, "NumberOfDataPointsTextBox", 50);
				Get<CheckBox[]>(f, "DataTypecheckBox")[2].Checked = true;
				Get<TextBox[]>(f, "DataMassTextBox")[2].Text = "4";
				Click(f, "GetDataButton_Click");
				return true;
			});
			Click(adjuster, "SaveButton_Click");

			Type(form, "FileNameTextBox", "run.csv");
			Click(form, "GetDataButton_Click");

			Assert.Equal("50", Get<TextBox>(form, "NumberOfDataTextBox").Text);
			Assert.Equal("CrystallinityFor-run.csv", Get<TextBox>(form, "NewFileNameTextBox").Text);
			DSCData data = Get<DSCData[]>(form, "expData")[0];
			// The heat flow is 0.6 mW divided by the 4 typed as the mass, which gives 0.15.
			Assert.Equal(0.15, data.HeatFlow[5], 9);
			// The temperature rises 1 C per 0.05 min, which is 3 s, so the rate is 1/3 C/s.
			Assert.Equal(1.0 / 3, data.TempRate[5], 9);

			data.HeatFlow[5] = 99;
			// The edit to expData is undone, so Reset reloads from a source other than this array.
			Click(form, "ResetDataButton_Click");
			Assert.Equal(0.15, Get<DSCData[]>(form, "expData")[0].HeatFlow[5], 9);
		}

		[Fact]
		public void GetDataOfAFileTheAdjusterNeverWroteSaysSo()
		{
			Type(form, "FileNameTextBox", "missing.csv");

			// A missing file must raise exactly one message box and leave the count at 0.
			List<string> closed = Answering(() => Click(form, "GetDataButton_Click"));

			Assert.Equal(new List<string> { "File input error!" }, closed);
			Assert.Equal("0", Get<TextBox>(form, "NumberOfDataTextBox").Text);
		}

		[Fact]
		public void MakeAdjustmentsScalesTheHeatFlowToTheTabulatedCpa()
		{
			// The instrument reads Cp 20% high
			GetData(Cooling(t => 1.2 * Pet.Cpa(t)));
			Tick(form, "ScaleHeatFlowToMatchCpaCheckBox", true);

			// Exactly one modal window must open, and it is closed unanswered.
			List<string> closed = Answering(() => Click(form, "MakeAdjustmentsButton_Click"));

			Assert.Single(closed);
			DSCData data = Get<DSCData[]>(form, "expData")[0];
			// Every 50th point (0, 50, ..., 800) must be back on the table Cpa times the -0.1 C/s
			// rate, that is, divided by the 1.2 factor.
			for (int i = 0; i < data.NumberOfDataPoints; i += 50)
				Assert.Equal(Pet.Cpa(data.Temp[i]) * -0.1, data.HeatFlow[i], 9);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MakeAdjustmentsScalingCpaRaisesTheCpaSplineToTheHeatFlow(bool separateWindows)
		{
			// Builds the table's Cpa and Cpc splines, which the scaling then shifts.
			Click(form, "CalibrateCpToDataButton_Click");
			// Cooling as above, then heating back to 280 C
			Func<int, double> temp = i => i <= 800 ? 280 - 0.1 * i : 120 + 0.1 * i;
			Func<int, double> rate = i => i <= 800 ? -0.1 : 0.1;
			// The apparent Cp is 0.05 above the table's Cpa throughout, on both cooling and
			// heating.
			GetData(Runs.Adjusted(1601, i => i, temp, rate, i => (Pet.Cpa(temp(i)) + 0.05) * rate(i)));
			Tick(form, "ScalingRangeUseHeatingCheckBox", separateWindows);
			Tick(form, "UseSeperateCorrectionForHeatingAndCoolingCheckBox", separateWindows);
			Tick(form, "LinearCpcNonlinearCpaCheckBox", true);
			Tick(form, "ScaleCpaToMathcHeatFlowCheckBox", true);

			Answering(() => Click(form, "MakeAdjustmentsButton_Click"));

			FunctionRepresentedAsCubicSplines cpa = Get<FunctionRepresentedAsCubicSplines>(form, "CpaFunction");
			FunctionRepresentedAsCubicSplines cpc = Get<FunctionRepresentedAsCubicSplines>(form, "CpcFunction");
			// 100 and 1200 lie outside the 200–280 C run, so the whole spline, not only the run's
			// range, must move by the same 0.05.
			foreach (double t in new[] { 100.0, 245.0, 1200.0 })
				Assert.Equal(Pet.Cpa(t) + 0.05, cpa.GetYGivenX(t), 9);
			Assert.Equal(Pet.Cpa(25) + 0.05, Get<double>(form, "CoolingCpa"), 9);
			// The enthalpies stay anchored
			Assert.Equal(0.0, cpc.IntegralOfSpline(-273), 9);
			Assert.Equal(-Pet.HeatOfFusion, cpc.IntegralOfSpline(Pet.MeltingTemperature) - cpa.IntegralOfSpline(Pet.MeltingTemperature), 9);
		}

		[Fact]
		public void CalibrateCpFromTheTableBuildsLinearCpAndAnchorsTheEnthalpies()
		{
			Click(form, "CalibrateCpToDataButton_Click");

			FunctionRepresentedAsCubicSplines cpa = Get<FunctionRepresentedAsCubicSplines>(form, "CpaFunction");
			FunctionRepresentedAsCubicSplines cpc = Get<FunctionRepresentedAsCubicSplines>(form, "CpcFunction");
			Assert.Equal(Pet.Cpa(150), cpa.GetYGivenX(150), 9);
			Assert.Equal(Pet.Cpc(-100), cpc.GetYGivenX(-100), 9);
			Assert.Equal(0.0, cpc.IntegralOfSpline(-273), 9);
			Assert.Equal(-Pet.HeatOfFusion, cpc.IntegralOfSpline(Pet.MeltingTemperature) - cpa.IntegralOfSpline(Pet.MeltingTemperature), 9);
		}

		[Fact]
		public void CalibrateCpFromFilesFitsSplinesThroughTheLineFitsAndPlotsThem()
		{
			// Three calibration runs of Cp against temperature, around 100, 150 and 200 C
			double[] constant = { 1.1, 1.0, 1.6 }, slope = { 0.003, 0.004, 0.001 };
			for (int k = 0; k < 3; k++)
			{
				// The lambdas capture this per-iteration copy rather than the loop variable k.
				int run = k;
				// Run k covers 90 + 50k to 110 + 50k C with Cp = constant[k] + slope[k] × T; for
				// example, run 0 goes 90 to 110 C.
				Runs.Adjusted(21, i => i, i => 90 + 50 * run + i, i => 1, i => constant[run] + slope[run] * (90 + 50 * run + i)).WriteDataToFile("cal" + k + ".csv");
			}
			Tick(form, "CalibrateCpaCheckBox", true);
			Type(form, "NumberOfFilesForCpaTextBox", 3);

			Answering(() => Click(form, "CalibrateCpToDataButton_Click"), f =>
			{
				// Only the calibration-files window is filled in; message boxes return false and
				// are closed.
				if (!(f is GetCpCalibrationFilesAndConditions))
					return false;
				GetCpCalibrationFileAndConditionsControl[] rows = Get<GetCpCalibrationFileAndConditionsControl[]>(f, "GetFilesControl");
				for (int k = 0; k < 3; k++)
					Type(rows[k], "FileNameTextBox", "cal" + k + ".csv");
				Click(f, "DoneButton_Click");
				return true;
			});

			FunctionRepresentedAsCubicSplines cpa = Get<FunctionRepresentedAsCubicSplines>(form, "CpaFunction");
			// The knots are each run's middle temperature: 100, 150 and 200.
			Assert.Equal(new[] { 100.0, 150.0, 200.0 }, cpa.RangeX);
			for (int k = 0; k < 3; k++)
			{
				// At each knot, the spline must take the value and the slope of that run's line.
				Assert.Equal(constant[k] + slope[k] * cpa.RangeX[k], cpa.GetYGivenX(cpa.RangeX[k]), 9);
				Assert.Equal(slope[k], cpa.GetdYdXGivenX(cpa.RangeX[k]), 9);
			}
			Assert.IsType<Metafile>(Get<PictureBox>(form, "PlotPictureBox").Image);
		}

		[Fact]
		public void SaveCpAndLoadCpRoundTripTheSplines()
		{
			Click(form, "CalibrateCpToDataButton_Click");
			// The Save Cp handler; it must write the PET spline file that the new form loads next.
			Click(form, "button2_Click");
			Assert.True(File.Exists("CpaSpline-PETSplines.csv"));

			CalculatorForm other = new CalculatorForm();
			List<string> closed = Answering(() => Click(other, "LoadCpFromFileButton_Click"));

			// Loading raises two "Spline values" message boxes, both closed.
			Assert.Equal(new List<string> { "Spline values", "Spline values" }, closed);
			FunctionRepresentedAsCubicSplines cpa = Get<FunctionRepresentedAsCubicSplines>(form, "CpaFunction");
			FunctionRepresentedAsCubicSplines loaded = Get<FunctionRepresentedAsCubicSplines>(other, "CpaFunction");
			Assert.Equal(cpa.RangeX, loaded.RangeX);
			Assert.Equal(cpa.SplineCoef, loaded.SplineCoef);
			Assert.Equal(cpa.IntegralOfSpline(300), loaded.IntegralOfSpline(300), 9);
		}

		[Theory]
		[InlineData("LinearCpConstantDeltaHmCheckBox", "CrystLCpCDHm", false)]
		[InlineData("LinearCpConstantDeltaHmCheckBox", "CrystLCpCDHm", true)]
		[InlineData("LinearCpCheckBox", "CrystLCp", false)]
		[InlineData("LinearCpCheckBox", "CrystLCp", true)]
		[InlineData("LinearCpcNonlinearCpaCheckBox", "CrystSplineCp", false)]
		[InlineData("LinearCpcNonlinearCpaCheckBox", "CrystSplineCp", true)]
		[InlineData("EquationCpcEquationCpaCheckBox", "CrystEquationCp", false)]
		[InlineData("EquationCpcEquationCpaCheckBox", "CrystEquationCp", true)]
		public void EachModelIntegratesTheLatentHeatForwardOrFromTheEnd(string model, string result, bool fromEnd)
		{
			Click(form, "CalibrateCpToDataButton_Click");
			GetData(Isothermal(200));
			Tick(form, model, true);
			Tick(form, "StartFromEndCheckBox", fromEnd);
			// The crystallinity at the start of the run, or at its end when fromEnd is set.
			Type(form, "InitialCrystallinityTextBox", 0.1);

			Answering(() => Click(form, "CalculateCrystallinityButton_Click"));

			// Hc - Ha at 200 C: the heat of fusion, less what the Cp difference gives back below Tm
			double tm = Pet.MeltingTemperature;
			double latentHeat = -Pet.HeatOfFusion;
			if (model == "LinearCpCheckBox" || model == "LinearCpcNonlinearCpaCheckBox")
				latentHeat += (Pet.AmorphousHeatCapacityAt298K - Pet.CrystalHeatCapacityAt298K) * (tm - 200) +
					(Pet.DCpaDTAt298K - Pet.DCpcDTAt298K) * ((tm - 25) * (tm - 25) - 175 * 175) / 2;
			if (model == "EquationCpcEquationCpaCheckBox")
				latentHeat = (double)Call(form, "HpcEquation", 200.0) - (double)Call(form, "HpaEquation", 200.0);
			// Crystallinity per second: the -0.28 W/g heat flow divided by the latent heat, taken
			// once per 1 s step.
			double rate = -0.28 / latentHeat;

			DSCData crystallinity = Result(result);
			for (int i = 0; i < 101; i++)
				Assert.Equal(fromEnd ? 0.1 - rate * (100 - i) : 0.1 + rate * i, crystallinity.HeatFlow[i], 9);
			Assert.Equal(rate, crystallinity.TempRate[50], 9);
		}

		[Fact]
		public void CrystallinityHoldsAboveTheMeltingTemperature()
		{
			GetData(Isothermal(270));
			Tick(form, "EquationCpcEquationCpaCheckBox", true);
			Type(form, "InitialCrystallinityTextBox", 0.3);

			// There is no Answering here, so this run must open no modal window, or ShowDialog
			// would block the test.
			Click(form, "CalculateCrystallinityButton_Click");

			// At 270 C, above the melting temperature, every point keeps the initial 0.3.
			Assert.All(Result("CrystEquationCp").HeatFlow, x => Assert.Equal(0.3, x));
		}

		[Fact]
		public void SaveWritesOneFileForEachModelComputed()
		{
			GetData(Isothermal(200));
			Tick(form, "LinearCpConstantDeltaHmCheckBox", true);
			Tick(form, "EquationCpcEquationCpaCheckBox", true);
			Answering(() => Click(form, "CalculateCrystallinityButton_Click"));

			Click(form, "SaveButton_Click");

			// Only the two ticked models get a file; the names are built from the input name
			// run.csv.
			Assert.True(File.Exists("Crystallinity-BasedOn-LinearCp-ConstHm-run.csv"));
			Assert.False(File.Exists("Crystallinity-BasedOn-LinearCp-run.csv"));
			Assert.False(File.Exists("Crystallinity-BasedOn-SpineCalibratedCpToData-run.csv"));
			DSCData saved = new DSCData();
			saved.FileName = "Crystallinity-BasedOn-StoredEquationForCp-run.csv";
			// The results are saved in the Adjuster's file format, so DSCData reads them back.
			saved.LoadDataFromDSCDataAdjusterFile();
			Assert.Equal(Result("CrystEquationCp").HeatFlow[60], saved.HeatFlow[60], 9);
			Assert.Equal(Result("CrystEquationCp").TempRate[60], saved.TempRate[60], 9);
		}

		[Fact]
		public void PlotButtonsShowThePlotAndFollowTheAxisModes()
		{
			// Cools at 0.02 C/s from 200 C, so point 50 is at 199 C.
			GetData(Runs.Adjusted(101, i => i, i => 200 - 0.02 * i, i => -0.02, i => -0.28));
			Tick(form, "EquationCpcEquationCpaCheckBox", true);
			Tick(form, "PlotEquationCheckBox", true);
			Click(form, "CalculateCrystallinityButton_Click");

			Click(form, "PlotCrystallinityButton_Click");
			Assert.IsType<Metafile>(Get<PictureBox>(form, "PlotPictureBox").Image);

			// Switches the x axis to temperature, which the 199.0 checked below relies on.
			Click(form, "XTimeTempButton_Click");
			// Cleared so the next assertion shows that this click drew a new plot.
			Get<PictureBox>(form, "PlotPictureBox").Image = null;
			Click(form, "PlotModifiedDataButton_Click");
			Assert.IsType<Metafile>(Get<PictureBox>(form, "PlotPictureBox").Image);
			PlotData plot = new PlotData();
			plot.NumberOfDataSets = 1;
			Call(form, "AddDataToPlot", plot, 0, Result("CrystEquationCp"), "Equation Cp");
			// x is point 50's temperature, 200 − 0.02 × 50.
			Assert.Equal(199.0, plot.Data[0].Data[50, 0], 9);
			Assert.Equal(Result("CrystEquationCp").TempRate[50], plot.Data[0].Data[50, 1]);
			Assert.Equal("Equation Cp", plot.Data[0].Legend.TextString);

			// Heat flow of the data the equation model ran on
			Get<PictureBox>(form, "PlotPictureBox").Image = null;
			Click(form, "PlotOriginalDataButton_Click");
			Assert.IsType<Metafile>(Get<PictureBox>(form, "PlotPictureBox").Image);

			Click(form, "XTimeTempButton_Click");
			// Toggled back, the original-data plot opens exactly one modal window.
			Assert.Single(Answering(() => Click(form, "PlotOriginalDataButton_Click")));
		}

		[Fact]
		public void HelpExplainsTheProgram()
		{
			Assert.Equal(new List<string> { "DSCDataAnalysis Help" }, Answering(() => Click(form, "button1_Click")));
		}
	}
}
