using System;
using System.IO;
using ExperimentalData;

namespace TaldeVan
{
    /// <summary>
    /// Piecewise cubic through the fitted centre of each data group, continued by straight tangent
    /// lines beyond the first and last knots.
    /// </summary>
    public class FunctionRepresentedAsCubicSplines
    {
        // this class is very specific as written - makes assumption that this class will be used
        // when data does not have a consistent range

        // "x" is the vector of x range values,  x_i <= x < x_i+1 is the i'th range

        private int numberOfRanges;
        private double[] x;
        private double[,] splineCoef;

        private double IntConst0;
        private double IntConstN;
        /// <summary>
        /// Offsets that make the piecewise integral continuous at each knot.
        /// </summary>
        private double[] IntConst;

        public int NumberOfRanges
        {
            // sets up size of x and splineCoef
            get { return numberOfRanges; }
            set
            {
                numberOfRanges = value;
                // There is one more knot than there are ranges. Setting this reallocates every
                // array, so stored coefficients are lost.
                x = new double[numberOfRanges + 1];
                splineCoef = new double[numberOfRanges, 4];
                IntConst = new double[numberOfRanges];
            }
        }
        public double[] RangeX
        {
            get { return x; }
            set { x = value; }
        }

        public double[,] SplineCoef
        {
            get { return splineCoef; }
            set { splineCoef = value; }

        }


        #region  Constructors

        public FunctionRepresentedAsCubicSplines()
        {

        }
        #endregion

        #region functions to perform after you have been given a vector of XYData

        // fills x, and splineCoef based on a vector of sets of XYData
        public void GivenXYDataSetsFillFunctionRepresentedAsCubicSplines(XYData[] xy)
        {
            // Needs at least two data sets; with one set there are no ranges, and evaluation reads
            // splineCoef[-1].
            NumberOfRanges = xy.Length - 1;

            double[] middleXValues = new double[xy.Length];
            double[] y0Fit = new double[xy.Length];
            double[] coefYfit = new double[xy.Length];
            double[,] Consts = new double[xy.Length, 2];
            int i;

            
                // locate the middle of every range - and calculate the linear regression
            // fit constants in every range
            for (i = 0; i < xy.Length; i++)
            {
                middleXValues[i] = xy[i].MNMean(xy[i].X);
                xy[i].CalculateLinearRegressionConstants(out Consts[i, 0], out Consts[i, 1]);
                // The knot value is the line fit at the mean x. That equals the mean of y, so the
                // curve passes through each group's centroid, with the fitted slope there.
                y0Fit[i] = Consts[i, 0] + Consts[i, 1] * middleXValues[i];
                coefYfit[i] = Consts[i, 1];
            }

            int[] map;
            // Sorts by the group centres; map[i] is the original index of the i-th smallest
            // centre, so the fit values are looked up through map.
            SortMonotonicData(middleXValues, out map);

            for (i = 0; i < xy.Length; i++)
                x[i] = middleXValues[map[i]];

            
             // use two point cubic spline fit with cross derivatives --
                // assume boundary conditions beyond ends of data sets are the linear fits
                // store results in splineCoef
                for (int j = 0; j < xy.Length - 1; j++)
                {
                    // Each cubic matches both end values and both end slopes, so the joined curve
                    // and its first derivative are continuous at the knots.
                    double[] consts = new double[4];
                    xy[j].TwoPointCubicSplineFit(x[j], x[j + 1], y0Fit[map[j]], y0Fit[map[j + 1]], coefYfit[map[j]], coefYfit[map[j + 1]], out consts);
                    splineCoef[j, 0] = consts[0];
                    splineCoef[j, 1] = consts[1];
                    splineCoef[j, 2] = consts[2];
                    splineCoef[j, 3] = consts[3];
                }            

        }

        /// <summary>
        /// Selection style sort of indices only; xIn itself is not changed. It is O(n^2), which is
        /// fine for a few groups.
        /// </summary>
        public void SortMonotonicData(double[] xIn, out int[] sortMap)
        {
            sortMap = new int[xIn.Length];

            for (int i = 0; i < xIn.Length; i++)
                sortMap[i] = i;

            for (int i = 0; i < xIn.Length; i++)
            {
                for (int j = i + 1; j < xIn.Length; j++)
                {
                    if (xIn[sortMap[j]] < xIn[sortMap[i]])
                    {
                        int temp = sortMap[i];
                        sortMap[i] = sortMap[j];
                        sortMap[j] = temp;
                    }
                }
            }
        }

        // this function evaluates the y value given an x using the cubic spline range fits
        public double GetYGivenX(double xIn)
        {
            double returnValue=double.NaN;

            // Outside the knots the curve is continued by its tangent line at the end knot, so the
            // value and slope stay continuous there. x exactly at the last knot also takes this
            // path.
            if (xIn < x[0] || xIn >= x[numberOfRanges])
            {
                if (xIn < x[0])
                {
                    double c1 = splineCoef[0,1] + 2.0 * splineCoef[0,2] * x[0] + 3.0 * splineCoef[0,3] * x[0]*x[0];
                    double c0 = -c1 * x[0] + EvaluateYGivenXUsingCubicFunction(x[0],0);
                    returnValue = EvaluateYGivenXUsingLinearFunction(xIn, c0, c1);
                }
                else
                {
                    double c1 = splineCoef[NumberOfRanges-1, 1] + 2.0 * splineCoef[NumberOfRanges-1, 2] * x[NumberOfRanges] 
                        + 3.0 * splineCoef[NumberOfRanges-1, 3] * x[NumberOfRanges] * x[NumberOfRanges];
                    double c0 = -c1 * x[NumberOfRanges] + EvaluateYGivenXUsingCubicFunction(x[NumberOfRanges],NumberOfRanges-1);
                    returnValue = EvaluateYGivenXUsingLinearFunction(xIn, c0, c1);
                }
                return returnValue;
            }

            for (int i = 0; i < numberOfRanges; i++)
            {
                if (xIn >= x[i] && xIn < x[i + 1])
                {
                    returnValue = EvaluateYGivenXUsingCubicFunction(xIn,i);
                    break;
                }
            }
 
            return returnValue;
        }

        // this function sets up the value IntConst based on the splines fits
        // this funciton must be called before calling "IntegralOfSpline"
        public void SetupIntegralOfSpline()
        {
            // The left tail offset stays 0, which makes the integral's zero point lie on that tail
            // line.
            IntConst0 = 0;
            IntConstN = 0;

            for (int i = 0; i < numberOfRanges; i++)
            {
                IntConst[i] = 0;
            }

            // this algorithm calculate the integral up to the start of a range, and stores the value in IntConst[i]
            // well be used by the call the the IntegralOfSpline function
            for (int i = 0; i < numberOfRanges; i++)
            {
                // Chain order matters: range i-1's offset must already be set. For i = 0 this
                // reads the left tail, which uses IntConst0.
                IntConst[i] = EvaluateIntegralOfSplineInRangeI(i - 1, RangeX[i]) - 
                              EvaluateIntegralOfSplineInRangeI(i, RangeX[i]);
            }

            // Matches the right tail to the last cubic at the last knot.
            IntConstN = EvaluateIntegralOfSplineInRangeI(NumberOfRanges - 1, RangeX[NumberOfRanges]) -
                              EvaluateIntegralOfSplineInRangeI(NumberOfRanges, RangeX[NumberOfRanges]);
        }

        // evaluate the integral at a point xIN that is on the interval of ends
        // ends of the ranges are extended to -infinity and +inifnity
        // must set up the constants in advance by calling "SetupIntegralOfSpline"
        public double EvaluateIntegralOfSplineInRangeI(int i, double xIn)
        {
            // The antiderivative in range i is used with its offset; i runs from -1, the left
            // tail, up to numberOfRanges, the right tail.
            double Out = double.NaN;

            if (i == -1)
            {
                double c1 = splineCoef[0, 1] + 2.0 * splineCoef[0, 2] * x[0] + 3.0 * splineCoef[0, 3] * x[0] * x[0];
                double c0 = -c1 * x[0] + EvaluateYGivenXUsingCubicFunction(x[0], 0);
                Out = IntConst0 + c0 * xIn + c1 * xIn * xIn / 2.0;
            }
            else if (i == numberOfRanges)
            {
                double c1 = splineCoef[NumberOfRanges - 1, 1] + 2.0 * splineCoef[NumberOfRanges - 1, 2] * x[NumberOfRanges]
                    + 3.0 * splineCoef[NumberOfRanges - 1, 3] * x[NumberOfRanges] * x[NumberOfRanges];
                double c0 = -c1 * x[NumberOfRanges] + EvaluateYGivenXUsingCubicFunction(x[NumberOfRanges], NumberOfRanges - 1);
                Out = IntConstN + c0 * xIn + c1 * xIn * xIn / 2.0;
            }
            else
            {
                Out = IntConst[i] + splineCoef[i, 0] * xIn + splineCoef[i, 1] * xIn * xIn / 2.0 +
                    splineCoef[i, 2] * xIn * xIn * xIn / 3.0 + splineCoef[i, 3] * xIn * xIn * xIn * xIn / 4.0;
            }

            return Out;
        }

        // get the integral value at any value, xIn, whether on a spline range or not.
        public double IntegralOfSpline(double xIn)
        {
            double Out = double.NaN;


            // The result is a continuous antiderivative, not a definite integral from a fixed
            // start; take differences of two calls to get an area.
            if (xIn < x[0] || xIn >= x[numberOfRanges])
            {
                if (xIn < x[0])
                {
                    Out = EvaluateIntegralOfSplineInRangeI(-1, xIn);
                }
                else
                {
                    Out = EvaluateIntegralOfSplineInRangeI(NumberOfRanges, xIn);
                }
            }
            else
            {
                for (int i = 0; i < numberOfRanges; i++)
                {
                    if (xIn >= x[i] && xIn < x[i + 1])
                    {
                        Out = EvaluateIntegralOfSplineInRangeI(i, xIn);
                    }
                }
            }

            return Out;
        }

        // sets up the integral constants as SetupIntegralOfSpline does, then shifts all of them
        // by the same amount so that IntegralOfSpline(xIn) returns value
        public void SetupIntegralConstantsToFitAPoint(double xIn, double value)
        {
            SetupIntegralOfSpline();

            double shift = value - IntegralOfSpline(xIn);
            IntConst0 += shift;
            IntConstN += shift;
            for (int i = 0; i < numberOfRanges; i++)
            {
                IntConst[i] += shift;
            }
        }

        // adds the line constant + slope x to every cubic range; the tangent tails beyond the
        // knots are built from the end ranges, so they follow
        public void ImposeLinearFunctionOnSpline(double constant, double slope)
        {
            for (int i = 0; i < numberOfRanges; i++)
            {
                splineCoef[i, 0] += constant;
                splineCoef[i, 1] += slope;
            }
        }

        // this function evaluates the y value given an x using the passed in coefficient values
        public double EvaluateYGivenXUsingCubicFunction(double xIn, double c0, double c1, double c2, double c3)
        {
            double returnValue = c0 + c1 * xIn + c2 * xIn * xIn + c3 * xIn * xIn * xIn;
            // y = c0 + c1 x + c2 x^2 + c3 x^3;

            return returnValue;
        }

        public double EvaluatedYdXGivenXUsingCubicFunction(double xIn, double c0, double c1, double c2, double c3)
        {
            double returnValue = c1 + 2 * c2 * xIn + 3 * c3 * xIn * xIn;
            // y = c0 + c1 x + c2 x^2 + c3 x^3;
            // y' = c1 + 2 c2 x + 3 c3 x^2

            return returnValue;
        }

        // this function evaluates the y value given an x using the cubic function in global memory
        public double EvaluateYGivenXUsingCubicFunction(double xIn, int range)
        {
            double returnValue = EvaluateYGivenXUsingCubicFunction(xIn, splineCoef[range, 0], splineCoef[range, 1],
                splineCoef[range, 2], splineCoef[range, 3]);

            return returnValue;
        }

        public double EvaluatedYdXGivenXUsingCubicFunction(double xIn, int range)
        {
            double returnValue = EvaluatedYdXGivenXUsingCubicFunction(xIn, splineCoef[range, 0], splineCoef[range, 1],
                splineCoef[range, 2], splineCoef[range, 3]);

            return returnValue;
        }

        // evalutes a y value given an x and the constants for a linear function
        // y = c0 + c1 x
        public double EvaluateYGivenXUsingLinearFunction(double xIn, double c0, double c1)
        {
            double returnValue = c0 + c1 * xIn;

            return returnValue;
        }
        #endregion

        // this function outputs dY/dX given an X value in global memory
        public double GetdYdXGivenX(double xIn)
        {
            double returnValue = double.NaN;

            if (xIn < x[0] || xIn >= x[numberOfRanges])
            {
                if (xIn < x[0])
                {
                    double c1 = splineCoef[0, 1] + 2.0 * splineCoef[0, 2] * x[0] + 3.0 * splineCoef[0, 3] * x[0] * x[0];
                    returnValue = c1;
                }
                else
                {
                    double c1 = splineCoef[NumberOfRanges - 1, 1] + 2.0 * splineCoef[NumberOfRanges - 1, 2] * x[NumberOfRanges]
                        + 3.0 * splineCoef[NumberOfRanges - 1, 3] * x[NumberOfRanges] * x[NumberOfRanges];
                    returnValue = c1;
                }
                return returnValue;
            }

            for (int i = 0; i < numberOfRanges; i++)
            {
                if (xIn >= x[i] && xIn < x[i + 1])
                {
                    returnValue = EvaluatedYdXGivenXUsingCubicFunction(xIn, i);
                    break;
                }
            }

            return returnValue;
        }


        #region Save and Load Spline data for debugging
        public void SaveSplineToFile(string OutputFileName)
        {

            // The file is overwritten if it exists. The header line and the column layout must
            // match what LoadSplineFromFile reads back.
            StreamWriter sw = File.CreateText(OutputFileName);

            // write header line to file
            string outputToFile = "TaldeVan FunctionRepresentedAsCubicSpline, " + OutputFileName + ", ";
            outputToFile = outputToFile + DateTime.Now.DayOfWeek.ToString() + ", ";
            outputToFile = outputToFile + DateTime.Now.TimeOfDay + ", ";
            outputToFile = outputToFile + DateTime.Today.Date + ", ";
            sw.WriteLine(outputToFile);

            outputToFile = " Number of ranges , " + NumberOfRanges.ToString() + ", ";
            sw.WriteLine(outputToFile);

            outputToFile = "Range , start, end, Const0, Cont1, Const2, Const3,";
            sw.WriteLine(outputToFile);

            for (int i = 0; i < NumberOfRanges; i++)
            {
                outputToFile = i.ToString() + ", ";
                outputToFile = outputToFile + RangeX[i].ToString() + ", ";
                outputToFile = outputToFile + RangeX[i+1].ToString() + ", ";
                for (int j = 0; j < 4; j++)
                {
                    outputToFile = outputToFile + SplineCoef[i,j].ToString() + ", ";
                }
                sw.WriteLine(outputToFile);
            }

            sw.Close();
        }

        public void LoadSplineFromFile(string fileName)
        {
            string test = "";
            string[,] output = new string[1, 10];
            if (File.Exists(fileName))
            {
                // Reads the range count from column 1 of the second line. Values are written with
                // the current culture and read back the same way, so a comma decimal separator
                // would break the columns.
                ExperimentalData.DSCData.myCommaFormattedRead(fileName, 1, 2, out output, 1);
                NumberOfRanges = Convert.ToInt32(output[0, 1]);
                test = test + NumberOfRanges.ToString() + "\n";
                string[,] outputRead = new string[NumberOfRanges, 7];
                // The coefficient rows start after the header line, the count line and the column
                // title line.
                ExperimentalData.DSCData.myCommaFormattedRead(fileName, NumberOfRanges, 7, out outputRead, 3);
                for (int i = 0; i < NumberOfRanges; i++)
                {
                    test = test + i.ToString() + ", ";
                    // Each row's start and end share knots with the next row, so x[i+1] is written
                    // and then overwritten by the next row's start.
                    x[i] = Convert.ToDouble(outputRead[i, 1]);
                    test = test + x[i].ToString() + ", ";
                    x[i + 1] = Convert.ToDouble(outputRead[i, 2]);
                    test = test + x[i + 1].ToString() + ", ";
                    for (int j = 0; j < 4; j++)
                    {
                        splineCoef[i, j] = Convert.ToDouble(outputRead[i, 3 + j]);
                        test = test + splineCoef[i, j].ToString() + ", ";
                    }
                    test = test + '\n';
                }
                System.Windows.Forms.MessageBox.Show(test, "Spline values");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("The file \"" + fileName + "\" does not exist in this directory. \n \n Have you run \"DSCDataAdjuster\" on your file?","File input error!");
            }
        }
        #endregion
    }
}
