using System.Drawing.Text;

namespace IxdeVia 
{
	/// <summary>
	/// The MyAxis class contains all the information needed to plot a specified
	/// axis including: the max and min values displayed, where/whether to display
	/// large and small division lines, 
 	/// where the other axis crosses it, and where to place the axis grid.
	/// </summary>
	public class MyAxis
	{
		
		private double  min,max;
		private int numberOfLargeDiv;
		private bool  largeDivOn;
		private int numberOfSmallDiv;
		private bool  smallDivOn;
		private double  otherMyAxisIntercept;
		private bool gridOn;
		public double Min
		{
			get { return min; }
			set { min = value; }
		}
		public double Max
		{
			get { return max; }
			set { max = value; }
		}
		public int NumberOfLargeDiv
		{
			get { return numberOfLargeDiv; }
			set { numberOfLargeDiv = value; }
		}
		public bool LargeDivOn
		{
			get { return largeDivOn; }
			set { largeDivOn = value; }
		}
		public int NumberOfSmallDiv
		{
			get { return numberOfSmallDiv; }
			set { numberOfSmallDiv = value; }
		}
		public bool SmallDivOn
		{
			get { return smallDivOn; }
			set { smallDivOn = value; }
		}
		public double OtherMyAxisIntercept
		{
			get { return otherMyAxisIntercept; }
			set { otherMyAxisIntercept = value; }
		}
		public bool GridOn
		{
			get { return gridOn; }
			set { gridOn = value; }
		}

		public MyAxis()
		{
			Min = 0.0;
			Max = 1.0;
			LargeDivOn = true;
			SmallDivOn = false;
			NumberOfLargeDiv = 2;
			NumberOfSmallDiv = 5;
			OtherMyAxisIntercept = 0.0;
			GridOn = true;
		}

    }
}
