/*
 * Holds paired x and y samples and runs numeric routines on them: plain sums and dot products,
 * least-squares linear and quadratic fits (the quadratic optionally weighted), linear
 * interpolation over ascending x, finite-difference derivatives, range filtering and
 * concatenation, and a cubic fit through two points with given slopes. Most routines take explicit
 * arrays, and their parameterless overloads pass this object's own x and y. Some overloads take
 * the count from numberOfData and others from the array length, and these two can differ once X or
 * Y is assigned directly. The fits build small normal-equation systems and solve them with the
 * Matrix type's inverse operator.
 */
using System;
using System.Linq;
using LinearAlgebra;

namespace TaldeVan
{
    public class XYData
    {
       
        /// <summary>
        /// Sample arrays. Index i of x pairs with index i of y, and nothing here checks that both
        /// have the same length.
        /// </summary>
        private double[] x;
        private double[] y;
        /// <summary>
        /// Count used by the quadratic-fit and CalculateDYDX overloads. The X and Y setters do not
        /// change it.
        /// </summary>
        private int numberOfData;

        public double[] X
        {
            get { return x; }
            set { x = value; }
        }
         
        public double[] Y
        {
            get { return y; }
            set { y = value; }
        }

        public int NumberOfData
        {
            get
            {
                return numberOfData;
            }
            // Setting the count allocates new zero-filled arrays, so any earlier samples are
            // dropped. Set the count first, then fill or replace X and Y.
            set
            {
                numberOfData = value;
                 x = new double[numberOfData];
                y = new double[numberOfData];
            }
        }

        public XYData()
        {

        }

      

        #region HELPFUL BASIC MATH FUNCTIONS

        /// <summary>
        /// Averages the whole array. An empty array gives 0/0, which is NaN.
        /// </summary>
        public double MNMean(double[] data)
        {
            int n;
            n = data.Length;
            return MNMean(n, data);
        }

        /// <summary>
        /// Sums the first n entries and divides by n. An n larger than the array throws, and n = 0
        /// gives NaN.
        /// </summary>
        public double MNMean(int n, double[] data)
        {
            double sum=0;
            int i;

            for (i = 0; i < n; i++)
                sum += data[i];

            sum = sum / (Convert.ToDouble(n));
            return sum;
        }

        public double MNSumNorm(double[] data)
        {
            int n;

            n = data.Length;
            return MNSumNorm(n, data);
        }

        /// <summary>
        /// Returns the plain sum of the first n values, with no absolute values taken. The
        /// regressions use it as Σx or Σy.
        /// </summary>
        public double MNSumNorm(int n, double[] data)
        {
            double sum=0;
            int i;

            for (i = 0; i < n; i++)
                sum += data[i];

            return sum;
        }

        /// <summary>
        /// A length mismatch returns NaN instead of throwing. The quadratic fits rely on this only
        /// when their arrays agree in length.
        /// </summary>
        public double MNInnerProduct(double[] vector1, double[] vector2)
        {
            if (vector1.Length != vector2.Length)
                return double.NaN;

            int n = vector1.Length;

            return MNInnerProduct(n, vector1, vector2);
        }
        public double MNInnerProduct(int n, double[] vector1, double[] vector2)
        {
            double sum = 0;
            int i;

            for (i = 0; i < n; i++)
                sum += vector1[i] * vector2[i];

            return sum;
        }

        public double MNL2Norm(double[] data)
        {
            int n;

            n = data.Length;
            return MNL2Norm(n, data);
        }

        /// <summary>
        /// Returns the sum of squares with no square root taken. The fits use it directly as Σx².
        /// </summary>
        public double MNL2Norm(int n, double[] data)
        {
            double sum = 0;
            int i;

            for (i = 0; i < n; i++)
                sum += data[i] * data[i];

            return sum;
        }


        #endregion


        #region CALCULATING LINEAR AND QUADRATIC REGRESSION FIT CONSTANTS

        // get the regression fit constants for the data the type specified
        #region LINEAR

        public void CalculateLinearRegressionConstants(out double OrderZeroConstant, out double OrderOneConstant)
        {
            CalculateLinearRegressionConstants(x, y, out OrderZeroConstant, out OrderOneConstant);
        }

        /// <summary>
        /// Mismatched x and y lengths set both constants to NaN and skip the fit.
        /// </summary>
        public void CalculateLinearRegressionConstants(double[] dataX, double[] dataY,
            out double OrderZeroConstant, out double OrderOneConstant)
        {
            if (dataX.Length != dataY.Length)
            {
                OrderZeroConstant = double.NaN;
                OrderOneConstant = double.NaN;
                return;
            }
            int n = dataX.Length;
            CalculateLinearRegressionConstants(n, dataX, dataY, out OrderZeroConstant, out OrderOneConstant);
        }
        #endregion

        #region QUADRATIC

        /// <summary>
        /// Builds the normal equations for y = a + b x + c x². The symmetric matrix holds n, Σx,
        /// Σx², Σx³ and Σx⁴, and the right side holds Σy, Σxy and Σx²y. The sums run over the full
        /// dataX array while Xsquared has n entries, so n must equal dataX.Length or the dot
        /// products return NaN.
        /// </summary>
        public void CalculateQuadraticRegressionConstants(int n, double[] dataX, double[] dataY,
            out double OrderZeroConstant, out double OrderOneConstant, out double OrderTwoConstant)
        {
            
            double[] Xsquared = new double[n];
            int i;
            Matrix mA;
            Matrix mB;
            Matrix solution;

            for ( i = 0; i < n; i++)
            {
                Xsquared[i] = dataX[i] * dataX[i];
            }

            double nnn = Convert.ToDouble(n);

            mA = new Matrix(3, 3);
            mA.Values[0, 0] = nnn;
            mA.Values[0, 1] = MNSumNorm(dataX);
            mA.Values[0, 2] = MNL2Norm(dataX);
            mA.Values[1, 0] = mA.Values[0, 1];
            mA.Values[1, 1] = mA.Values[0, 2];
            mA.Values[1, 2] = MNInnerProduct(dataX, Xsquared);
            mA.Values[2, 0] = mA.Values[0, 2];
            mA.Values[2, 1] = mA.Values[1, 2];
            mA.Values[2, 2] = MNInnerProduct(Xsquared, Xsquared);

            mB = new Matrix(3, 1);
            mB.Values[0, 0] = MNSumNorm(dataY);
            mB.Values[1, 0] = MNInnerProduct(dataX, dataY);
            mB.Values[2, 0] = MNInnerProduct(Xsquared, dataY);

            solution = new Matrix(3, 1);
            // solve x = inv(a) * b
            solution = (mA ^ -1) * mB;

            // grab values for the regression constants;
            OrderZeroConstant = solution.Values[0, 0]; ;
            OrderOneConstant = solution.Values[1, 0];
            OrderTwoConstant = solution.Values[2, 0];
        }

        /// <summary>
        /// Same system as the unweighted fit, with w[i] scaling every term. With every w equal to
        /// 1, each entry reduces to the unweighted sum, for example Σw = n. The inputs need n
        /// entries, since the products are built for n points and compared by length against w.
        /// </summary>
        public void CalculateQuadraticRegressionConstantsUsingWeights(int n, double[] dataX, double[] dataY, double[] w,
          out double OrderZeroConstant, out double OrderOneConstant, out double OrderTwoConstant)
        {

            double[] Xsquared = new double[n];
            double[] Xcubed = new double[n];
            double[] XFourthPower = new double[n];
            double[] dX_dY = new double[n];
            double[] dXsquared_dY = new double[n];
            int i;
            Matrix mA;
            Matrix mB;
            Matrix solution;

            for (i = 0; i < n; i++)
            {
                Xsquared[i] = dataX[i] * dataX[i];
                Xcubed[i] = Xsquared[i] * dataX[i];
                XFourthPower[i] = Xcubed[i] * dataX[i];
                dX_dY[i] = dataX[i] * dataY[i];
                dXsquared_dY[i] = Xsquared[i] * dataY[i];
            }

            mA = new Matrix(3, 3);
            mA.Values[0, 0] = MNSumNorm(w);
            mA.Values[0, 1] = MNInnerProduct(w,dataX);
            mA.Values[0, 2] = MNInnerProduct(w,Xsquared);
            mA.Values[1, 0] = mA.Values[0, 1];
            mA.Values[1, 1] = mA.Values[0, 2];
            mA.Values[1, 2] = MNInnerProduct(w,Xcubed);
            mA.Values[2, 0] = mA.Values[0, 2];
            mA.Values[2, 1] = mA.Values[1, 2];
            mA.Values[2, 2] = MNInnerProduct(w,XFourthPower);

            mB = new Matrix(3, 1);
            mB.Values[0, 0] = MNInnerProduct(w,dataY);
            mB.Values[1, 0] = MNInnerProduct(w,dX_dY);
            mB.Values[2, 0] = MNInnerProduct(w,dXsquared_dY);

            solution = new Matrix(3, 1);
            // solve x = inv(a) * b
            solution = (mA ^ -1) * mB;

            // grab values for the regression constants;
            OrderZeroConstant = solution.Values[0, 0]; ;
            OrderOneConstant = solution.Values[1, 0];
            OrderTwoConstant = solution.Values[2, 0];
        }

        /// <summary>
        /// Fits this object's samples, taking the point count from numberOfData.
        /// </summary>
        public void CalculateQuadraticRegressionConstantsUsingWeights(double[] w, out double OrderZeroConstant, out double OrderOneConstant, out double OrderTwoConstant)
        {
            CalculateQuadraticRegressionConstantsUsingWeights(numberOfData,x, y, w, out OrderZeroConstant, out OrderOneConstant, out OrderTwoConstant);
        }

        public void CalculateQuadraticRegressionConstants(out double OrderZeroConstant, out double OrderOneConstant, out double OrderTwoConstant)
        {
             CalculateQuadraticRegressionConstants(numberOfData,x,y,out OrderZeroConstant, out OrderOneConstant, out OrderTwoConstant);
        }

        #endregion

        // compute solution to overly determined set of equations using least squares methodology
        public void CalculateLinearRegressionConstants(int n, double[] dataX, double[] dataY,
            out double OrderZeroConstant, out double OrderOneConstant)
        {
            // Closed-form least squares: slope b = (nΣxy − ΣxΣy)/(nΣx² − (Σx)²) and intercept a =
            // ȳ − b·x̄. For the points (0,1), (1,3), (2,5): n=3, Σx=3, Σy=9, Σxy=13, Σx²=5, so
            // b=(39−27)/(15−9)=2 and a=3−2·1=1. All-equal x values make the denominator zero,
            // which gives a non-finite slope rather than an exception.
            double nnn = Convert.ToDouble(n);

            OrderOneConstant = (nnn * MNInnerProduct(dataX, dataY) - MNSumNorm(dataX) * MNSumNorm(dataY)) /
                (nnn * MNL2Norm(dataX) - MNSumNorm(dataX) * MNSumNorm(dataX));
            OrderZeroConstant = MNMean(dataY) - OrderOneConstant * MNMean(dataX);
        }

        #endregion

        #region compute value of y given a monotonic x set and a given value of x
        // this function assumes that the dataX values are monotonic and finds the equivalent y value for a given x value
        // if the given value of x is out of range -- Found is returned false
        // if Found was returned false -- the returned value of y should not be used.
        public void FindYGivenMonotonicX(int n, double[] dataX, double[] dataY, double GivenX, out double YValue, out bool Found)
        {
            YValue = 0;
            Found = false;

            // Range test assumes ascending x, checking first and last only. Outside the range,
            // YValue is NaN and Found stays false.
            if (GivenX >= dataX[0] && GivenX <= dataX[n - 1])
            {
                for (int j = 0; j < n - 1; j++)
                {
                    // The first segment holding GivenX wins. At a shared knot both neighbours give
                    // the same y, so the choice does not matter.
                    if (GivenX >= dataX[j] && GivenX <= dataX[j + 1])
                    {
                        double distance = dataX[j + 1] - dataX[j];


                        // w1 is the weight on the left point. With dataX {0,2}, dataY {10,20} and
                        // GivenX 0.5: w1 = 1.5/2 = 0.75, so y = 7.5 + 5 = 12.5. Two equal
                        // consecutive x values that equal GivenX give distance 0 and a NaN result.
                        double w1 = (dataX[j + 1] - GivenX) /distance;

                        YValue = w1 * dataY[j] + (1 - w1) * dataY[j + 1];
                        Found = true;
                        return;
                    }
                }
            }
            else
            {
                YValue = double.NaN;
            }
        } 

        // this function assumes that the dataX values are monotonic and finds the equivalent y value for a given x value
        // if the given value of x is out of range -- Found is returned false
        // if Found was returned false -- the returned value of y should not be used.
        public void FindYGivenMonotonicX(double GivenX, out double YValue, out bool Found)
        {
            int n;

            // This overload counts by the array length, not numberOfData.
            n = x.Length;
            FindYGivenMonotonicX(n, x, y, GivenX, out YValue, out Found);
        }
        #endregion

        #region compute derivative dY/dX of data
        // computes the derivative using the first order approximation dy/dx = (y_i+1 - y_i-1)/(x_i+1 - x_i-1)
        // which is exact on linear functions.
        public void CalculateDYDX(out double[] DYDX)
        {
            // Uses numberOfData as the point count, so it must match the filled length of x and y.
            CalculateDYDX(numberOfData, x, y, out DYDX);
        }

        public void CalculateDYDX(double[] dataX, double[] dataY, out double[] DYDX)
        {
            CalculateDYDX(dataX.Length, dataX, dataY, out DYDX);
        }

        /// <summary>
        /// Uses one-sided differences at both ends and central differences inside, so at least two
        /// points are needed. For x {0,1,3} and y {0,1,9}: DYDX = {1, 9/3 = 3, 8/2 = 4}.
        /// </summary>
        public void CalculateDYDX(int numberOfDataPoints, double[] dataX, double[] dataY, out double[] DYDX)
        {
            DYDX = new double[numberOfDataPoints];

            DYDX[0] = (dataY[1] - dataY[0]) / (dataX[1] - dataX[0]);

            for (int i = 1; i < numberOfDataPoints - 1; i++)
            {
                DYDX[i] = (dataY[i + 1] - dataY[i - 1]) / (dataX[i + 1] - dataX[i - 1]);
            }

            DYDX[numberOfDataPoints-1] = (dataY[numberOfDataPoints-1] - dataY[numberOfDataPoints-2]) / (dataX[numberOfDataPoints-1] - dataX[numberOfDataPoints-2]);
        }
        #endregion

        #region misc utilities -- for finding range, extracting data in a range, appending one data set to another
        public void GetMinMaxOfX(out double min, out double max)
        {
            GetMinMaxOfData(X, out min, out max);
        }

        public void GetMinMaxOfY(out double min, out double max)
        {
            GetMinMaxOfData(Y, out min, out max);
        }

        /// <summary>
        /// Both min and max start at the first element, so an empty array throws.
        /// </summary>
        public void GetMinMaxOfData(double[] data, out double min, out double max)
        {
            min = data[0];
            max = data[0];

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                    max = data[i];
                if (data[i] < min)
                    min = data[i];
            }
        }

        public void ExtractDataInXRange(double xmin, double xmax, out double[] xout, out double[] yout)
        {
            ExtractDataInRange(this.X, this.Y, xmin, xmax, out xout, out yout);
        }

        /// <summary>
        /// Swaps the arrays going in and the outputs coming out, so the filter applies to Y while
        /// the results still come back in x, y order.
        /// </summary>
        public void ExtractDataInYRange(double ymin, double ymax, out double[] xout, out double[] yout)
        {
            // implementation by using original function for X out of range, and switching order
            ExtractDataInRange(this.Y, this.X, ymin, ymax, out yout, out xout);
        }

        /// <summary>
        /// Counts matches first and fills second, so the outputs are sized exactly. Bounds are
        /// inclusive and the input order is kept.
        /// </summary>
        public void ExtractDataInRange(double[] xIn, double[] yIn, double xmin, double xmax, out double[] xout, out double[] yout)
        {
            int n = 0;

            for (int i = 0; i < xIn.Length; i++)
            {
                if (xIn[i] >= xmin && xIn[i] <= xmax)
                    n++;
            }

            xout = new double[n];
            yout = new double[n];

            n = 0;
            for (int i = 0; i < xIn.Length; i++)
            {
                if (xIn[i] >= xmin && xIn[i] <= xmax)
                {
                    xout[n] = xIn[i];
                    yout[n] = yIn[i];
                    n++;
                }
            }
        }

        /// <summary>
        /// Puts the new samples after the existing ones.
        /// </summary>
        public void AppendXYDataAtEnd(XYData NewXYData)
        {
            double[] newX;
            double[] newY;
            AppendDataSets(this.X, this.Y, NewXYData.X, NewXYData.Y, out newX, out newY);

            // Order matters here: the NumberOfData setter reallocates x and y, so the combined
            // arrays must be assigned after it, or they would be wiped.
            this.NumberOfData += NewXYData.NumberOfData;
            this.X = newX;
            this.Y = newY;
        }

        /// <summary>
        /// Same as AppendXYDataAtEnd, but the new samples go before the existing ones.
        /// </summary>
        public void AppendXYDataAtFirst(XYData NewXYData)
        {
            double[] newX;
            double[] newY;
            AppendDataSets(NewXYData.X, NewXYData.Y, this.X, this.Y, out newX, out newY);

            this.NumberOfData += NewXYData.NumberOfData;
            this.X = newX;
            this.Y = newY;
        }

        /// <summary>
        /// Each y array is read with its x array's length, so a shorter y array throws.
        /// </summary>
        public void AppendDataSets(double[] x1, double[] y1, double[] x2, double[] y2, out double[] xout, out double[] yout)
        {
            xout = new double[x1.Length + x2.Length];
            yout = new double[x1.Length + x2.Length];
            int n = 0;

            for (int i = 0; i < x1.Length; i++)
            {
                xout[n] = x1[i];
                yout[n] = y1[i];
                n++;
            }

            for (int i = 0; i < x2.Length; i++)
            {
                xout[n] = x2[i];
                yout[n] = y2[i];
                n++;
            }

        }

        /// <summary>
        /// Ranges that only touch at an endpoint, such as max1 == min2, count as overlapping and
        /// return false.
        /// </summary>
        public bool AreRangesDisjoined(double min1, double max1, double min2, double max2)
        {
            // this function returns true if the (min,max) ranges have no relation to each other.
            if (max1 < min2 || max2 < min1)
            {
                return true;
            }
            return false;
        }

        #endregion
       
        #region two point cubic spline fit

        // implemented from equation 3.9.5 from Burden & Faires 7'th Edition --
        // given two points, and corresponding dY/dx values at the points, find the cubic spline which
        // interpolates the data between the two points
        // outputs the four constants a - d for the equation, y = a + bx + cx^2 + dx^3
        public void TwoPointCubicSplineFit(double x1, double x2, double y1, double y2, double dydx1, double dydx2,
                                            out double[] constants)
        {
            constants = new double[4];
            Matrix mA;
            Matrix solution;
            Matrix mOut;

            // The four rows require the cubic to match y1 and y2 at x1 and x2 and to have slopes
            // dydx1 and dydx2 there. With x1 = x2 the matrix has no inverse. For example, x 0→1, y
            // 0→1 and both slopes 1 give the constants {0, 1, 0, 0}, the line y = x.
            mA = new Matrix(4, 4);

            mA.Values[0, 0] = 1; mA.Values[0, 1] = x1; mA.Values[0, 2] = x1 * x1; mA.Values[0, 3] = x1 * x1 * x1;
            mA.Values[1, 0] = 1; mA.Values[1, 1] = x2; mA.Values[1, 2] = x2 * x2; mA.Values[1, 3] = x2 * x2 * x2;
            mA.Values[2, 0] = 0; mA.Values[2, 1] = 1; mA.Values[2, 2] = 2 * x1; mA.Values[2, 3] = 3 * x1 * x1;
            mA.Values[3, 0] = 0; mA.Values[3, 1] = 1; mA.Values[3, 2] = 2 * x2; mA.Values[3, 3] = 3 * x2 * x2;

            mOut = new Matrix(4, 1);
            mOut.Values[0, 0] = y1;
            mOut.Values[1, 0] = y2;
            mOut.Values[2, 0] = dydx1;
            mOut.Values[3, 0] = dydx2;

            solution = new Matrix(4, 1);
            // solve x = inv(a) * b
            solution = (mA ^ -1) * mOut;

            // The order matches the powers: constants[k] multiplies x^k.
            constants[0] = solution.Values[0, 0];
            constants[1] = solution.Values[1, 0];
            constants[2] = solution.Values[2, 0];
            constants[3] = solution.Values[3, 0];
        }

        #endregion
    }
}
