using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace IxdeVia
{
    /// <summary>
    /// The input to PlotData consists of multiple 
    /// XY pairs 1-D datasets representing XY data points. Class MyTitles has the label fields, 
    /// MyPlotLayout has the plot layout and sizes, MyAxis contains the XY axes specifications.
    /// </summary>
    public partial class PlotData : System.Windows.Forms.Form
    {
        private MyPlotLayout thisPlotLayout;
        private MyTitles plotTitles;
        private int numberOfDataSets;
        private MyDataSet[] data;
        private MyLine[] dataLine;
        private MySymbol[] dataSymbol;
        private MyAxis xAxis;
        private MyAxis yAxis;
        private float magnification;
        private bool plotAutoScale;
        private bool landscape;


        //------------------------------------------
        // Properties
        //------------------------------------------

        /// <summary>
        /// This is the MyTitles object that contains the text and fonts for the plot and axes headers.
        /// </summary>
        public MyTitles PlotTitles
        {
            get { return plotTitles; }
            set { plotTitles = value; }
        }


        /// <summary>
        /// This is the MyPlotLayout object that contains all the plot 
        /// and header rectangles sizes and determines the size of the Bitmap image.
        /// </summary>
        public MyPlotLayout ThisPlotLayout
        {
            get { return thisPlotLayout; }
            set { thisPlotLayout = value; }
        }


        /// <summary>
        /// This is the MyAxis object that contains the specifications for the x axis. 
        /// </summary>
        public MyAxis XAxis
        {
            get { return xAxis; }
            set { xAxis = value; }
        }

        /// <summary>
        /// This is the MyAxis object that contains the specifications for the y axis.
        /// </summary>
        public MyAxis YAxis
        {
            get { return yAxis; }
            set { yAxis = value; }
        }

        /// <summary>
        /// The PlotData object can be magnified by the value of magnification. Magnification is normally 1
        /// for the default screen size.
        /// </summary>
        public float Magnification
        {
            get { return magnification; }
            set { magnification = value; }

        }

        /// <summary>
        /// The number of 1-D datasets plotted.
        /// </summary>
        public int NumberOfDataSets
        {
            get { return numberOfDataSets; }
            set
            {
                numberOfDataSets = value;
                // Setting the count replaces Data with a new array of null entries, dropping any
                // sets already assigned.
                Data = new MyDataSet[NumberOfDataSets];
            }
        }

        /// <summary>
        /// Array of 1-D datasets containing XY data points.
        /// </summary>
        public MyDataSet[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public bool PlotAutoScale
        {
            get { return plotAutoScale; }
            set { plotAutoScale = value; }
        }

        public bool Landscape
        {
            get { return landscape; }
            set { landscape = value; }
        }

        /// <summary>
        /// Array of data lines used to plot the datasets.
        /// </summary>
        public MyLine[] DataLine
        {
            get { return dataLine; }
            set { dataLine = value; }
        }

        /// <summary>
        /// Array of data symbols used to plot the datasets.
        /// </summary>
        public MySymbol[] DataSymbol
        {
            get { return dataSymbol; }
            set { dataSymbol = value; }
        }


        //------------------------------------------
        // Constructors
        //------------------------------------------
        public PlotData()
        {
            // All components to be constructed                         
            PlotTitles = new MyTitles();
            XAxis = new MyAxis();
            YAxis = new MyAxis();
            ThisPlotLayout = new MyPlotLayout();

            PlotLayout300x300();
            plotAutoScale = true;
            Magnification = 1.0F;

            // Ten lines and symbols are built, matching the ten default colours; a data set at
            // index 10 or above has no default.
            DataLine = new MyLine[10];
            MyLine ll = new MyLine();
            Color[] c = ll.DefaultMyLineColors();
            dataSymbol = new MySymbol[10];
            Metafile[] mfs;
            MySymbol ds = new MySymbol();
            Color[] d = ds.DataSymbolFillColors();
            // Symbol metafiles are made at magnification 1 here; UseDefaultLinesAndSymbols uses
            // the current Magnification instead.
            mfs = MakeDataSymbols(c, d, 1);
            int kk;
            for (kk = 0; kk <= 9; kk++)
            {
                DataLine[kk] = new MyLine();
                DataLine[kk].MyLineColor = c[kk];
                DataSymbol[kk] = new MySymbol();
                DataSymbol[kk].MySymbolMetafile = mfs[kk];

            }

            // Landscape starts true even though the default layout is the square 300x300.
            Landscape = true;

        }

        /// <summary>
        /// This method sets the default icons and colors for the non-AutoScale plot.
        /// </summary>
        public void UseDefaultLinesAndSymbols()
        {
            DataLine = new MyLine[10];
            MyLine ll = new MyLine();
            Color[] c = ll.DefaultMyLineColors();
            dataSymbol = new MySymbol[10];
            Metafile[] mfs;
            MySymbol ds = new MySymbol();
            Color[] d = ds.DataSymbolFillColors();
            // Magnification is rounded to a whole number for the symbols, so 1.5 becomes 2.
            mfs = MakeDataSymbols(c, d, Convert.ToInt32(Magnification));
            int kk;
            // Writes into each data set's own line and symbol rather than into DataLine and
            // DataSymbol; every Data entry must exist and there may be at most ten sets.
            for (kk = 0; kk < NumberOfDataSets; kk++)
            {
                Data[kk].DataSymbol.MySymbolMetafile = mfs[kk];
                Data[kk].DataLine.MyLineColor = c[kk];
            }
        }

        //-------------------------------------------------------
        // This routine will set the plot layout rectangles to create 
        // a 300 (width) x 300 (height) pixel jpg/gif/png image file.     
        // 200 (wide) x 200 (high) plot graph area

        public void PlotLayout300x300()
        {
            ThisPlotLayout = new MyPlotLayout();

            ThisPlotLayout.PlotHeight = 300;
            ThisPlotLayout.PlotWidth = 300;
            // This bitmap only supplies a Graphics for measuring text; the layout is filled from
            // text sizes at magnification 1.
            Bitmap B = new Bitmap(Convert.ToInt32(ThisPlotLayout.PlotWidth), Convert.ToInt32(ThisPlotLayout.PlotHeight));
            Graphics g = Graphics.FromImage(B);


            ThisPlotLayout.LegendPad = 10;
            ThisPlotLayout.LeftMargin = 5;
            ThisPlotLayout.LegendWidth = 40;
            ThisPlotLayout.GraphHeight = 200;
            ThisPlotLayout.GraphWidth = 200;
            ThisPlotLayout.TopMargin = 10;
            ThisPlotLayout.TitlePad = 7;
            ThisPlotLayout.XAxisTitlePad = 2;
            ThisPlotLayout.YAxisTitlePad = 2;
            ThisPlotLayout.XAxisValuePad = 2;
            ThisPlotLayout.YAxisValuePad = 2;

            ThisPlotLayout.TitleHeight = PlotTitles.Title.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisTitleHeight = PlotTitles.XAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisValueHeight = PlotTitles.XAxisText.GetTextSize(g, 1).Height;
            // The y-axis title width uses the text height, since that title is drawn turned on its
            // side.
            ThisPlotLayout.YAxisTitleWidth = PlotTitles.YAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.YAxisValueWidth = PlotTitles.YAxisText.GetTextSize(g, 1).Width;
            g.Dispose();
            B.Dispose();

        }

        // 1100 (wide) x 850 (high) plot area
        public void PlotLayout850x1100()
        {
            ThisPlotLayout = new MyPlotLayout();

            ThisPlotLayout.PlotHeight = 850;
            ThisPlotLayout.PlotWidth = 1100;
            // A metafile built on the form's device context is used for measuring, so text sizes
            // come from vector units instead of a bitmap's pixels.
            Graphics gg = this.CreateGraphics();
            System.IntPtr ygg = gg.GetHdc();
            Metafile mf = new Metafile(new MemoryStream(), ygg);
            gg.ReleaseHdc(ygg);
            gg.Dispose();
            Graphics g = Graphics.FromImage(mf);

            ThisPlotLayout.LegendPad = 25;

            ThisPlotLayout.GraphHeight = 625;
            ThisPlotLayout.GraphWidth = 625;
            ThisPlotLayout.TopMargin = 25;
            ThisPlotLayout.LeftMargin = 15;
            ThisPlotLayout.LegendWidth = 125;
            ThisPlotLayout.TitlePad = 20;
            ThisPlotLayout.XAxisTitlePad = 5;
            ThisPlotLayout.YAxisTitlePad = 5;
            ThisPlotLayout.XAxisValuePad = 5;
            ThisPlotLayout.YAxisValuePad = 5;

            ThisPlotLayout.TitleHeight = PlotTitles.Title.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisTitleHeight = PlotTitles.XAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisValueHeight = PlotTitles.XAxisText.GetTextSize(g, 1).Height;
            ThisPlotLayout.YAxisTitleWidth = PlotTitles.YAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.YAxisValueWidth = PlotTitles.YAxisText.GetTextSize(g, 1).Width;
            g.Dispose();
            mf.Dispose();

        }


        // 440 (wide) x 340 (high) plot area
        public void PlotLayout340x440()
        {
            ThisPlotLayout = new MyPlotLayout();

            ThisPlotLayout.PlotHeight = 340;
            ThisPlotLayout.PlotWidth = 440;
            Graphics gg = this.CreateGraphics();
            System.IntPtr ygg = gg.GetHdc();
            Metafile mf = new Metafile(new MemoryStream(), ygg);
            gg.ReleaseHdc(ygg);
            gg.Dispose();
            Graphics g = Graphics.FromImage(mf);


            ThisPlotLayout.LegendPad = 10;
            ThisPlotLayout.GraphHeight = 250;
            ThisPlotLayout.GraphWidth = 250;
            ThisPlotLayout.TopMargin = 10;
            ThisPlotLayout.LeftMargin = 5;
            ThisPlotLayout.LegendWidth = 50;
            ThisPlotLayout.TitlePad = 7;
            ThisPlotLayout.XAxisTitlePad = 2;
            ThisPlotLayout.YAxisTitlePad = 2;
            ThisPlotLayout.XAxisValuePad = 2;
            ThisPlotLayout.YAxisValuePad = 2;

            ThisPlotLayout.TitleHeight = PlotTitles.Title.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisTitleHeight = PlotTitles.XAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.XAxisValueHeight = PlotTitles.XAxisText.GetTextSize(g, 1).Height;
            ThisPlotLayout.YAxisTitleWidth = PlotTitles.YAxisTitle.GetTextSize(g, 1).Height;
            ThisPlotLayout.YAxisValueWidth = PlotTitles.YAxisText.GetTextSize(g, 1).Width;
            g.Dispose();
            mf.Dispose();

        }



        //-------------------------------------------------------
        // 		Description: Automatically scales the  plot window based on maximum and
        // minimum values of the input dataset.
        //-------------------------------------------------------

        private void AutoScalePlot()
        {
            double minValueXAxis; 						// min scale value is declared for x axis
            double maxValueXAxis; 						// max scale value is declared for x axis
            double minValueYAxis; 						// min scale value is declared for y axis
            double maxValueYAxis; 						// max scale value is declared for y axis
			
            double xRange; 						// x range used to calc new auto scaled min and max
            double yRange;							// y range used to calc new auto scaled min and max
            string numChar; 					// number of characters in xRange and yRange
            int k;

            double xAxisMinHolder;					// holds unscaled min value x axis
            double xAxisMaxHolder; 					// holds unscaled max value x axis
            double yAxisMinHolder; 					// holds unscaled min value y axis
            double yAxisMaxHolder; 					// holds unscaled max value y axis
			
            double xAxisDivision;					// the major division on the x axis
            double yAxisDivision;					// the major division on the y axis

            // Axis values are determined from the input dataset

            minValueXAxis = data[0].Data[0, 0];
            maxValueXAxis = data[0].Data[0, 0];
            minValueYAxis = data[0].Data[0, 1];
            maxValueYAxis = data[0].Data[0, 1];
            int NumSets;
            int j;
            // Only the first NumberOfDataSets entries of Data are scanned, and each set only up to
            // its NumberOfDataPoints, not the full Data array length.
            for (NumSets = 0; NumSets < NumberOfDataSets; NumSets++)
            {
                for (j = 0; j < Data[NumSets].NumberOfDataPoints; j++)
                {
                    if (minValueXAxis >= data[NumSets].Data[j, 0])
                        minValueXAxis = data[NumSets].Data[j, 0];
                    if (maxValueXAxis <= data[NumSets].Data[j, 0])
                        maxValueXAxis = data[NumSets].Data[j, 0];
                    if (minValueYAxis >= data[NumSets].Data[j, 1])
                        minValueYAxis = data[NumSets].Data[j, 1];
                    if (maxValueYAxis <= data[NumSets].Data[j, 1])
                        maxValueYAxis = data[NumSets].Data[j, 1];


                }
            }


            // A major axis division is found based on the smallest magnitude of the x and y
            // axis values

            xRange = maxValueXAxis - minValueXAxis;
            // The "e0" format gives one significant digit with a three-digit exponent, e.g. a
            // range of 57 gives "6e+001" and 0.0042 gives "4e-003".
            numChar = xRange.ToString("e0");

            // find the exponent numbers for the axes (60000 = 6 * 10^4) = 60e3

            k = numChar.IndexOf(".");
            if (k >= 0)
            {
                numChar = numChar.Remove(k + 1, 1);
                numChar = numChar.Insert(k + 1, "1");
            }
            else
            {
                numChar = numChar.Remove(0, 1);
                numChar = numChar.Insert(0, "1");
            }
				
            // The file minValueXAxis value which is to be the minimum in range and maximum value are calculated to
            // be integral multiples of the new major division xAxisDivision
			
            xAxisDivision = Convert.ToDouble(numChar);
            xAxisMinHolder = Math.Floor(minValueXAxis / xAxisDivision) * xAxisDivision;
            xAxisMaxHolder = Math.Ceiling(maxValueXAxis / xAxisDivision) * xAxisDivision;
            // Equal values on a whole division still get one division, so the steps below are
            // not 0/0.
            if (xAxisMaxHolder == xAxisMinHolder)
                xAxisMaxHolder += xAxisDivision;

            // Temporary storage for scale min and max variables

            double maxValueXAxisHolder = xAxisMaxHolder;		
            double minValueXAxisHolder = xAxisMinHolder;	

            // Determine the new minimum and maximum scale values for the x axis

            int j1 = Convert.ToInt32(10.0 * (xAxisMaxHolder - xAxisMinHolder) / xAxisDivision);
            double delValueHolder = (xAxisMaxHolder - xAxisMinHolder) / Convert.ToDouble(j1);

            // The axis ends are pulled in step by step toward the data while staying outside it;
            // since k rises, the last step that still qualifies wins, giving the tightest bound,
            // e.g. the minimum becomes 2 for data starting at 3.
            for (k = 0; k < j1; k++)
            {
                if (xAxisMinHolder + Convert.ToDouble(k) * delValueHolder < minValueXAxis)
                    minValueXAxisHolder = xAxisMinHolder + Convert.ToDouble(k) * delValueHolder;
                if (xAxisMaxHolder - Convert.ToDouble(k) * delValueHolder > maxValueXAxis)
                    maxValueXAxisHolder = xAxisMaxHolder - Convert.ToDouble(k) * delValueHolder;
				
            }
            // reset minValueXAxis and maxValueXAxis
            minValueXAxis = minValueXAxisHolder;
            maxValueXAxis = maxValueXAxisHolder;

            // Reset divisions on X axis

            XAxis.NumberOfLargeDiv = 1; // # Large div into which the x axis is divided is always 1
            // The whole axis is drawn as one large division split into small steps of
            // delValueHolder, e.g. a 2 to 61 axis gets 59 small divisions.
            XAxis.NumberOfSmallDiv = Convert.ToInt32((maxValueXAxis - minValueXAxis) / delValueHolder);


            // Now repeat this process for calculating minValueYAxis and maxValueYAxis

            yRange = maxValueYAxis - minValueYAxis;
            numChar = yRange.ToString("e0");

            // find the exponent numbers for the axes (60000 = 6 * 10^4) = 60e3

            k = numChar.IndexOf(".");
            if (k >= 0)
            {
                numChar = numChar.Remove(k + 1, 1);
                numChar = numChar.Insert(k + 1, "1");
            }
            else
            {
                numChar = numChar.Remove(0, 1);
                numChar = numChar.Insert(0, "1");
            }

            // Determine the new apporpriate scale values based on the input dataset
			
            yAxisDivision = Convert.ToDouble(numChar); 
            yAxisMinHolder = Math.Floor(minValueYAxis / yAxisDivision) * yAxisDivision;
            yAxisMaxHolder = Math.Ceiling(maxValueYAxis / yAxisDivision) * yAxisDivision;
            if (yAxisMaxHolder == yAxisMinHolder)
                yAxisMaxHolder += yAxisDivision;
            double maxValueYAxisHolder = yAxisMaxHolder;
            double minValueYAxisHolder = yAxisMinHolder;
            j1 = Convert.ToInt32(10.0 * (yAxisMaxHolder - yAxisMinHolder) / yAxisDivision);
            delValueHolder = (yAxisMaxHolder - yAxisMinHolder) / Convert.ToDouble(j1);
            for (j = 0; j < j1; j++)
            {
                if (yAxisMinHolder + Convert.ToDouble(j) * delValueHolder < minValueYAxis)
                    minValueYAxisHolder = yAxisMinHolder + Convert.ToDouble(j) * delValueHolder;
                if (yAxisMaxHolder - Convert.ToDouble(j) * delValueHolder > maxValueYAxis)
                    maxValueYAxisHolder = yAxisMaxHolder - Convert.ToDouble(j) * delValueHolder;
            }
			
            // reset minValueYAxis and maxValueYAxis

            minValueYAxis = minValueYAxisHolder;
            maxValueYAxis = maxValueYAxisHolder;

            YAxis.NumberOfLargeDiv = 1; // # Large div into which the y axis is divided is always 1
            YAxis.NumberOfSmallDiv = Convert.ToInt32((maxValueYAxis - minValueYAxis) / delValueHolder);

            // Finally the minimum and maximum axis limits are set

            XAxis.Min = minValueXAxis;
            XAxis.Max = maxValueXAxis;
            YAxis.Min = minValueYAxis;
            YAxis.Max = maxValueYAxis;

            // Axes cross at zero when zero lies strictly inside the range; otherwise at the axis
            // minimum, so the crossing stays on the plot.
            if ((XAxis.Min < 0) && (XAxis.Max > 0))
                XAxis.OtherMyAxisIntercept = 0;
            else
                XAxis.OtherMyAxisIntercept = XAxis.Min;
            if ((YAxis.Min < 0) && (YAxis.Max > 0))
                YAxis.OtherMyAxisIntercept = 0;
            else
                YAxis.OtherMyAxisIntercept = YAxis.Min;

        }

        public Bitmap ConvertMetafileToBitmap(Metafile mf)
        {

            Graphics gmf = this.CreateGraphics();
            // The metafile size is converted from its own resolution to screen DPI, e.g. a 96 dpi
            // screen and a 300 dpi metafile 600 units wide give 192 pixels.
            int width = (int)((gmf.DpiX * mf.Width) / (mf.HorizontalResolution));
            int height = (int)((gmf.DpiY * mf.Height) / (mf.VerticalResolution));
            // The bitmap takes its resolution from the screen Graphics, which is disposed once the
            // bitmap exists.
            Bitmap myBitmap = new Bitmap(width, height, gmf);
            gmf.Dispose();

            Graphics g = Graphics.FromImage(myBitmap);

            // This function draws the metafile on a bitmap. Resizing is done by 
            // resizing the DrawImage Function.

            g.DrawImage(mf, 0, 0, width, height);
            g.Dispose();

            return myBitmap;


        }
    }
}
