/*
 * Holds the float sizes of the rectangles that make up one plot image and has no logic of its own.
 * The constructor sets nothing, so every size is 0 until a PlotData layout method such as
 * PlotLayout300x300 replaces the whole object. That method fills in fixed sizes, margins and pads,
 * plus text heights and widths measured with a Graphics.
 */
using System.Drawing;


namespace IxdeVia 
{
	/// <summary>
	/// The MyPlotLayout class contains all sizes of the separate rectangles,
	/// that when combined, comprise the MyPlot image.
	/// </summary>
	public class MyPlotLayout
	{
		// Size of mypicture box
		private float plotWidth;
		/// <summary>
		/// Whole image size; PlotLayout300x300 also uses these two values to size the Bitmap it
		/// measures text on.
		/// </summary>
		private float plotHeight;

        // Margins and Pads

		private float topMargin;
		private float leftMargin;
        /// <summary>
        /// Pads are gaps between neighbouring rectangles; each layout method sets all six, for
        /// example 2 for each axis pad in the 300 by 300 layout.
        /// </summary>
        private float titlePad;
        private float legendPad;
        private float xAxisTitlePad;
        private float yAxisTitlePad;
        private float xAxisValuePad;
        private float yAxisValuePad;

        // Headers.

		private float yAxisTitleWidth;
        private float yAxisValueWidth;
		/// <summary>
		/// The graph area is given a fixed size by each layout method, 200 by 200 in the 300 by 300
		/// layout.
		/// </summary>
		private float graphWidth;
		private float legendWidth;
		private float titleHeight;
		private float graphHeight;
		private float xAxisValueHeight;
		private float xAxisTitleHeight;

        //-------------------
        // properties
        //---------------------


		public float PlotWidth
		{
			get { return plotWidth; }
            set { plotWidth = value; }
		}
		public float PlotHeight
		{
			get { return plotHeight; }
            set { plotHeight = value; }
		}
		public float TopMargin
		{
			get { return topMargin; }
            set { topMargin = value; }
        }
		public float LeftMargin
		{
			get { return leftMargin; }
            set { leftMargin = value; }
        }
		public float YAxisTitleWidth
		{
			get { return yAxisTitleWidth; }
            set { yAxisTitleWidth = value; }
        }
		public float YAxisValueWidth
        {
    		get { return yAxisValueWidth; }
        	set { yAxisValueWidth = value; }
    	}
		public float GraphWidth
		{
			get { return graphWidth; }
            set { graphWidth = value; }
        }
		public float LegendPad
		{
			get { return legendPad; }
            set { legendPad = value; }
		}
		public float LegendWidth
		{
			get { return legendWidth; }
            set { legendWidth = value;}
		}
		public float TitleHeight
		{
			get { return titleHeight; }
            set { titleHeight = value; }
        }
		public float GraphHeight
		{
			get { return graphHeight; }
            set { graphHeight = value; }
        }
		public float XAxisValueHeight
		{
			get { return xAxisValueHeight; }
            set { xAxisValueHeight = value; }
        }
		public float XAxisTitleHeight
		{
			get { return xAxisTitleHeight; }
            set { xAxisTitleHeight = value; }
        }
		public float TitlePad
		{
			get { return titlePad; }
            set { titlePad = value; }
        }
		public float XAxisTitlePad
		{
			get { return xAxisTitlePad; }
			set { xAxisTitlePad = value; }
		}
        public float YAxisTitlePad
		{
			get { return yAxisTitlePad; }
            set { yAxisTitlePad = value; }
        }
		public float XAxisValuePad
        {
			get { return xAxisValuePad; }
            set { xAxisValuePad = value; }
        }
        public float YAxisValuePad
        {
			get { return yAxisValuePad; }
            set { yAxisValuePad = value; }
        }
		/// <summary>
		/// Leaves every size at 0 until a layout method sets them.
		/// </summary>
		public MyPlotLayout()
		{
		}
    }
}
