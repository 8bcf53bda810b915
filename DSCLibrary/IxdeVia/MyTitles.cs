/*
 * Holds the text settings for a plot's title, two axis titles and two sample axis-value strings,
 * each as its own MyText. Setting Title, XAxisTitle or YAxisTitle also turns that title's Exists
 * flag on. PlotData's layout methods measure these texts to size the title and axis rectangles.
 */
using System.Drawing;
using System.Drawing.Text;

namespace IxdeVia 
{
	/// <summary>
	/// The MyTitles class contains all the MyText objects needed to label and 
	/// title a plot object: the plot title, the xAxis title, the xAxis number-label,
	/// the yAxis title, and the yAxis number-label.
	/// </summary>
	public class MyTitles
	{

		/// <summary>
		/// XAxisText and YAxisText hold sample value strings used for measuring; unlike the three
		/// title setters, their setters set no flag.
		/// </summary>
		private MyText title,xAxisTitle,xAxisText,yAxisTitle,yAxisText;
		private bool titleExists,xAxisTitleExists,yAxisTitleExists;
		public MyText Title
		{
			get { return title; }
			set { title = value; TitleExists = true; }
		}
		public MyText XAxisTitle
		{
			get { return xAxisTitle; }
			set { xAxisTitle = value; XAxisTitleExists = true; }
		}
		public MyText YAxisTitle
		{
			get { return yAxisTitle; }
			set { yAxisTitle = value; YAxisTitleExists = true; }
		}
		public bool TitleExists
		{
			get { return titleExists; }
			set { titleExists = value; }
		}
		public bool XAxisTitleExists
		{
			get { return xAxisTitleExists; }
			set { xAxisTitleExists = value; }
		}
		public bool YAxisTitleExists
		{
			get { return yAxisTitleExists; }
			set { yAxisTitleExists = value; }
		}
		public MyText XAxisText
		{
			get { return xAxisText; }
			set { xAxisText = value; }
		}
		public MyText YAxisText
		{
			get { return yAxisText; }
			set { yAxisText = value; }
		}
		
		public MyTitles()
		{
			Title = new MyText();
			Title.TextFontSize = 16.0F;
			Title.TextFontStyle = FontStyle.Bold;
			Title.TextString = "Title";
			TitleExists = true;

			// The flag is cleared after the assignment because the setter has just set it to true;
			// swapping the two lines would leave the axis title on.
			XAxisTitle = new MyText();
			XAxisTitle.TextFontSize = 14.0F;
			XAxisTitle.TextString = "X MyAxis";
			XAxisTitleExists = false;

            YAxisTitle = new MyText();
            YAxisTitle.TextFontSize = 14.0F;
			YAxisTitle.TextString = "Y MyAxis";
			YAxisTitleExists = false;

			XAxisText = new MyText();
			XAxisText.TextFontSize = 12.0F;
			XAxisText.TextFontStyle = FontStyle.Italic;
			XAxisText.TextString = "000";
			YAxisText = new MyText();
			YAxisText.TextFontSize = 10.0F;
			YAxisText.TextFontStyle = FontStyle.Italic;
            // This sample string's measured width becomes YAxisValueWidth, so its length sets the
            // room reserved for y-axis values.
            yAxisText.TextString = "0.00E+000";
		 }
	}
}
