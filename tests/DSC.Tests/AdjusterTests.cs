/*
 * Drives the DSC Data Adjuster end to end through its Form1: each test writes a synthetic raw run
 * with Runs.WriteRaw, loads it through GetData, then ticks boxes and invokes the form's private
 * handlers by name with the Ui helpers. Assertions read the form's working DSCData fields, the
 * text boxes, the saved files or the plot objects. Answering wraps a click that opens dialogs, and
 * its callback fills and closes the forms it recognises. The tests cover time scaling, the rate
 * methods, zeroing, smoothing, drift, baseline and sapphire corrections, saving and plotting.
 */
extern alias Adjuster;

using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ExperimentalData;
using IxdeVia;
using Xunit;
using AdjusterForm = Adjuster::DataConvert1.Form1;
using IsothermSelector = Adjuster::DataConvert1.IsothermSelector;

namespace DSC.Tests
{
	/// <summary>
	/// The DSC Data Adjuster, driven through its Form1.
	/// </summary>
	public class AdjusterTests : Ui
	{
		// A run of 140 points 3 s apart, starting at 1 min: a hold at 30 C, a ramp at 10 C/min to
		// 60 C, and a hold at 60 C.
		const int N = 140;
		/// <summary>
		/// Minutes from 1 in steps of 0.05 (3 s), so point 139 sits at 7.95 min.
		/// </summary>
		static readonly double[] TimeMin = Runs.Series(N, i => 1 + 0.05 * i);
		/// <summary>
		/// Flat at 30 C up to i = 39, then 0.5 C a point (10 C/min) up to i = 99, then flat at 60
		/// C; for example, i = 70 gives 30 + 0.5 * 31 = 45.5 C.
		/// </summary>
		static readonly double[] Temp = Runs.Series(N, i => 30 + 0.5 * Math.Min(Math.Max(i - 39, 0), 60));
		/// <summary>
		/// Indices into the AddData dialog's check box and mass arrays; GetData gives them masses
		/// 2, 3, 4 and 5.
		/// </summary>
		const int Baseline = 0, Sapphire = 1, Unsubtracted = 2, Subtracted = 3;

		/// <summary>
		/// xUnit builds a new test class instance for each test, so every test starts from an
		/// untouched form.
		/// </summary>
		private readonly AdjusterForm form = new AdjusterForm();

		/// <summary>
		/// Get Data with the AddData dialog answered: the types ticked, each with mass type + 2.
		/// The file holds the runs of those types, in order.
		/// </summary>
		private void GetData(string file, params int[] types)
		{
			// The file name must be in place before Get Data opens its dialog.
			Type(form, "FileNameTextBox", file);
			Answering(() => Click(form, "GetDataButton_Click"), f =>
			{
				Type(f, "NumberOfDataPointsTextBox", N);
				foreach (int t in types)
				{
					// The same index t picks both the type check box and its mass box.
					Get<CheckBox[]>(f, "DataTypecheckBox")[t].Checked = true;
					Get<TextBox[]>(f, "DataMassTextBox")[t].Text = (t + 2).ToString();
				}
				Click(f, "GetDataButton_Click");
				// Returning true marks this dialog as handled.
				return true;
			});
		}

		/// <summary>
		/// Element 0 of the named private DSCData array field on the form.
		/// </summary>
		private DSCData Working(string field)
		{
			return Get<DSCData[]>(form, field)[0];
		}

		[Fact]
		public void GetDataScalesTimeAndResetDataRebuildsFromTheOriginals()
		{
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.3));
			GetData("run.csv", Unsubtracted);

			DSCData data = Working("expData");
			Assert.Equal("140", Get<TextBox>(form, "NumberOfDataTextBox").Text);
			// Mass 4 is Unsubtracted (2) + 2.
			Assert.Equal(4.0, data.Mass);
			// Minutes are scaled to seconds: point 7 is 1.35 min, so 81 s.
			Assert.Equal(60 * TimeMin[7], data.Time[7], 9);
			// Point 70 is on the ramp, where 10 C/min is 1/6 C/s.
			Assert.Equal(10.0 / 60, data.TempRate[70], 9);

			Tick(form, "AdjustDataUnsubtractedCheckBox", true);
			Click(form, "ZeroStartTimeButton_Click");
			// Reset rebuilds the data from the loaded originals, so zeroing is undone and time
			// starts again at 60 s.
			Click(form, "ResetDataButton_Click");
			Assert.Equal(60.0, Working("expData").Time[0], 9);
			Assert.StartsWith("Scaled time by 60", Working("expData").OperationsConductedOnData);
		}

		[Fact]
		public void GetDataAndResetDataWorkWithoutASampleSet()
		{
			// Reset with nothing loaded must not fail.
			Click(form, "ResetDataButton_Click");
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.1));

			GetData("run.csv", Baseline);
			Click(form, "ResetDataButton_Click");

			Assert.Equal("140", Get<TextBox>(form, "NumberOfDataTextBox").Text);
			Assert.Equal("Modified-run.csv", Get<TextBox>(form, "NewFileNameTextBox").Text);
			Assert.Equal(0.1, Working("baselineExpData").HeatFlow[7]);
		}

		[Theory]
		[InlineData("Quadratic 3-Point Regression")]
		[InlineData("Quadratic 5-Point Regression")]
		[InlineData("Quadratic N-Point Regression")]
		[InlineData("Weighted Quadratic 5-Point Regression")]
		public void QuadraticRateMethodsGiveTheExactRateOfAQuadraticHistory(string method)
		{
			// T = 20 + 3 t + 2 t^2 with t in minutes, so dT/dt = (3 + 4 t) / 60 per second. The
			// uneven steps keep a plain central difference from being exact too.
			double[] time = Runs.Series(N, i => TimeMin[i] + 0.01 * (i % 3));
			// The temperature is quadratic in minutes, so the quadratic fits should reproduce the
			// rate to 5 decimals.
			Runs.WriteRaw("run.csv", time, Runs.Series(N, i => 20 + 3 * time[i] + 2 * time[i] * time[i]), Runs.Series(N, i => 0.3));
			CheckedListBox methods = Get<CheckedListBox>(form, "TemperatureRateCalculationCheckedListBox");
			methods.SetItemChecked(methods.Items.IndexOf(method), true);
			GetData("run.csv", Unsubtracted);

			DSCData data = Working("expData");
			// The points nearest each end are left out of the check.
			for (int i = 4; i < N - 4; i++)
				Assert.Equal((3 + 4 * time[i]) / 60, data.TempRate[i], 5);
		}

		[Fact]
		public void ZeroStartTimeActsOnTheTickedTypesOnly()
		{
			// Heat flow columns follow the type order given to GetData: 0.1 for baseline, 0.3 for
			// unsubtracted.
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.1), Runs.Series(N, i => 0.3));
			GetData("run.csv", Baseline, Unsubtracted);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);

			Click(form, "ZeroStartTimeButton_Click");

			Assert.Equal(0.0, Working("expData").Time[0]);
			Assert.Equal(60 * (TimeMin[9] - TimeMin[0]), Working("expData").Time[9], 9);
			// Only unsubtracted is ticked for adjusting, so the baseline still starts at 60 s.
			Assert.Equal(60.0, Working("baselineExpData").Time[0], 9);
		}

		[Fact]
		public void SmoothingFitsALineToTheTemperatureInEachConstantRateRange()
		{
			// The ramp carries an alternating 0.01 C of noise, which the backward difference keeps
			double[] noisy = Runs.Series(N, i => Temp[i] + (i >= 45 && i < 95 ? 0.01 * (i % 2 == 0 ? 1 : -1) : 0));
			Runs.WriteRaw("run.csv", TimeMin, noisy, Runs.Series(N, i => 0.3));
			CheckedListBox methods = Get<CheckedListBox>(form, "TemperatureRateCalculationCheckedListBox");
			methods.SetItemChecked(methods.Items.IndexOf("Backward Difference"), true);
			GetData("run.csv", Unsubtracted);
			// At point 70 the noise is +0.01 and at 69 it is -0.01, so the backward difference
			// gives 0.52 / 3 = 0.1733 rather than 0.1667.
			Assert.NotEqual(10.0 / 60, Working("expData").TempRate[70], 4);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);
			Tick(form, "UseSmoothTempCheckBox", true);
			Tick(form, "UseSmoothThetaDotCheckBox", true);

			// With no callback, Answering is used here for the list of dialog captions that
			// appeared.
			List<string> boxes = Answering(() => Click(form, "SmoothConstantTempRateRangesButton_Click"));

			Assert.Contains("Temperature rate constant ranges", boxes);
			DSCData data = Working("expData");
			for (int i = 50; i < 90; i++)
			{
				// Inside the ramp the fitted line should restore the true rate and temperature
				// despite the noise.
				Assert.Equal(10.0 / 60, data.TempRate[i], 3);
				Assert.Equal(Temp[i], data.Temp[i], 2);
			}
			Assert.Contains("Smoothed temperature and temperature rate", data.OperationsConductedOnData);
		}

		[Fact]
		public void DriftAdjustmentThroughTheIsothermSelectorRemovesALinearTimeDrift()
		{
			// Heat flow drifts by 0.002 mW/s, with a step of 1 mW while heating
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.5 + 0.002 * 60 * TimeMin[i] + (i >= 40 && i < 99 ? 1 : 0)));
			GetData("run.csv", Unsubtracted);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);
			int rows = 0;

			Answering(() => Click(form, "FindConstantTempRangesButton_Click"), f =>
			{
				if (!(f is IsothermSelector))
					return false;
				IsothermSelector selector = (IsothermSelector)f;
				// The number of rows built from the two holds, at 30 C and 60 C.
				rows = selector.NumberOfIsothermalRanges;
				Click(selector, "DoneButton_Click");
				return true;
			});

			Assert.Equal(2, rows);
			DSCData data = Working("expData");
			for (int i = 0; i < N; i++)
				Assert.Equal(i >= 40 && i < 99 ? 1 : 0, data.HeatFlow[i], 6);
			Assert.Contains("Adjusted for drifts with time, Adjusted for shifts with temperature", data.OperationsConductedOnData);
		}

		[Fact]
		public void SubtractBaselineSubtractsPointByPointFromTheTickedTypes()
		{
			double[] baseline = Runs.Series(N, i => 0.1 + 0.001 * i);
			// Columns are baseline, sapphire at 0.5 and unsubtracted at 0.9.
			Runs.WriteRaw("run.csv", TimeMin, Temp, baseline, Runs.Series(N, i => 0.5), Runs.Series(N, i => 0.9));
			GetData("run.csv", Baseline, Sapphire, Unsubtracted);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);

			Click(form, "SubtractBaselineButton_Click");

			DSCData data = Working("expData");
			for (int i = 0; i < N; i++)
				Assert.Equal(0.9 - baseline[i], data.HeatFlow[i], 9);
			// Sapphire is not ticked for adjusting, so the baseline is not subtracted from it.
			Assert.Equal(0.5, Working("sapphireExpData").HeatFlow[70]);
		}

		[Fact]
		public void SapphireCorrectionScalesBySapphireTheoryOverMeasurement()
		{
			// The sapphire (mass 3) reads half its theoretical heat flow while heating
			double[] sapphire = Runs.Series(N, i => i >= 41 && i < 98 ?
				0.5 * (5e-9 * Math.Pow(Temp[i], 3) - 5e-6 * Temp[i] * Temp[i] + 0.0023 * Temp[i] + 0.7238) * (10.0 / 60) * 3 : 0);
			Runs.WriteRaw("run.csv", TimeMin, Temp, sapphire, Runs.Series(N, i => 0.4), Runs.Series(N, i => 0.2));
			GetData("run.csv", Sapphire, Unsubtracted, Subtracted);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);
			Tick(form, "AdjustDataSubtractedCheckBox", true);

			Click(form, "SapphireCorrectionButton_Click");

			// The measurement reads half the theory, so each ticked set is doubled: 0.4 becomes
			// 0.8 and 0.2 becomes 0.4.
			Assert.Equal(0.8, Working("expData").HeatFlow[70], 9);
			Assert.Equal(0.4, Working("subtractedExpData").HeatFlow[70], 9);
			// Where the sapphire reads zero the data is left as it was
			Assert.Equal(0.4, Working("expData").HeatFlow[10]);
		}

		[Fact]
		public void DoAllAdjustmentsRunsEveryStepInOrder()
		{
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.1), Runs.Series(N, i => 0.2),
				Runs.Series(N, i => 0.5 + 0.001 * i), Runs.Series(N, i => 0.3));
			GetData("run.csv", Baseline, Sapphire, Unsubtracted, Subtracted);
			Tick(form, "AdjustDataUnsubtractedCheckBox", true);

			List<string> closed = Answering(() => Click(form, "AdjustAllButton_Click"), f =>
			{
				if (!(f is IsothermSelector))
					return false;
				Click(f, "DoneButton_Click");
				return true;
			});

			Assert.Contains("Temperature rate constant ranges", closed);
			DSCData data = Working("expData");
			Assert.Equal(0.0, data.Time[0]);
			// The operations log records the steps in the order Adjust All runs them.
			Assert.EndsWith("Zeroed start time, Adjusted for drifts with time, Adjusted for shifts with temperature, " +
				"Subtracted baseline, Adjusted based on Sapphire response, ", data.OperationsConductedOnData);
		}

		[Fact]
		public void SaveWritesEachTypeAndDividesAllButTheBaselineByMass()
		{
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.6), Runs.Series(N, i => 0.6),
				Runs.Series(N, i => 0.6), Runs.Series(N, i => 0.6));
			GetData("run.csv", Baseline, Sapphire, Unsubtracted, Subtracted);

			Click(form, "SaveButton_Click");
			// A second save checks that saving leaves nothing behind that would be divided again.
			Click(form, "SaveButton_Click");

			string[] names = { "Modified-Baseline-", "Modified-Sapphire-", "Modified-HeatFlow-", "Modified-SubtractedHeatFlow-" };
			for (int t = Baseline; t <= Subtracted; t++)
			{
				DSCData saved = new DSCData();
				saved.FileName = names[t] + "run.csv";
				saved.LoadDataFromDSCDataAdjusterFile();
				Assert.Equal(N, saved.NumberOfDataPoints);
				Assert.Equal(t + 2.0, saved.Mass);
				// The saved baseline stays at 0.6, while the others are divided by mass: 0.2, 0.15
				// and 0.12.
				Assert.Equal(t == Baseline ? 0.6 : 0.6 / (t + 2), saved.HeatFlow[5], 9);
				Assert.Equal(60 * TimeMin[5], saved.Time[5], 9);
			}
			// Saving never divides the working data
			Assert.Equal(0.6, Working("expData").HeatFlow[5]);
		}

		[Fact]
		public void PlotButtonsShowThePlotAndFollowTheTimeTempToggle()
		{
			Runs.WriteRaw("run.csv", TimeMin, Temp, Runs.Series(N, i => 0.1), Runs.Series(N, i => 0.3));
			GetData("run.csv", Baseline, Unsubtracted);
			Tick(form, "PlotBaselineCheckBox", true);
			Tick(form, "PlotUnsubtractedCheckBox", true);
			Tick(form, "PlotInNewWindowCheckBox", true);
			// With magnification 2 the copy window is twice the plot's 440 width.
			Type(form, "PlotMagnificationTextBox", 2);

			Click(form, "PlotAllButton_Click");

			Assert.IsType<Metafile>(Get<PictureBox>(form, "PlotPictureBox").Image);
			MNEdit.DisplayForm copy = (MNEdit.DisplayForm)Forms().Find(f => f is MNEdit.DisplayForm);
			// Only one plot is expected in the copy window, although two data sets are ticked.
			Assert.Equal(1, copy.NumberOfPlots);
			Assert.Equal(2 * 440, copy.ClientSize.Width);

			Click(form, "XTimeTempButton_Click");
			// After the toggle the x values are temperatures rather than times.
			Click(form, "PlotOriginalDataButton_Click");
			PlotData plot = new PlotData();
			plot.NumberOfDataSets = 1;
			// Calls the private AddDataToPlot to fill data set 0 of a separate PlotData.
			Call(form, "AddDataToPlot", plot, 0, Working("expData"));
			// Temp[70] is 45.5 C.
			Assert.Equal(Temp[70], plot.Data[0].Data[70, 0]);
			Assert.Equal(0.3, plot.Data[0].Data[70, 1]);
			Assert.Equal(N, plot.Data[0].NumberOfDataPoints);
		}

		[Fact]
		public void HelpExplainsTheProgram()
		{
			// button1 opens the help, and its caption is the only dialog expected.
			Assert.Equal(new List<string> { "DSCDataAnalysis Help" }, Answering(() => Click(form, "button1_Click")));
		}
	}
}
