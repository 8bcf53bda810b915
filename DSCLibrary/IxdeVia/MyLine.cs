using System.Drawing;

namespace IxdeVia 
{
	/// <summary>
	/// The MyLine class contains the color, width, and type of line characteristics 
	/// such as:  solid, dotted, dash, etc. 
	/// It also creates a Pen object that is used to draw lines.
	/// </summary>
	public class MyLine
	{
		
		private int lineWidth;
		private Color lineColor;
		private string lineType;
		private Pen linePen;

		public int MyLineWidth
		{
			get { return lineWidth; }
			set 
			{	
				lineWidth = value;
			}
		}

		public Color MyLineColor
		{
			get { return lineColor; }
			set 
			{	
				lineColor = value;
			}
		}
		public string MyLineType
		{
			get { return lineType; }
			set 
			{	
				lineType = value;
			}
		}

		public Pen MyLinePen
		{
			get { return linePen; }
			set 
			{	
				linePen = value;
			}
		}	
		
		public MyLine()
		{
			MyLineColor = Color.Black; 
			MyLineWidth = 1;
			MyLineType = "Solid";
			MyLinePen = new Pen(MyLineColor, MyLineWidth);
		}

		public Pen GetPen()
		{
			MyLinePen = new Pen(MyLineColor, MyLineWidth);
			return MyLinePen;
		}

		/// <summary>
		/// Ten colours, indexed by data set number; PlotData relies on exactly ten.
		/// </summary>
		public Color[] DefaultMyLineColors()
		{
			Color[] mycolors = new Color[10];
			mycolors[0] = Color.Black;
			mycolors[1] = Color.DarkRed;
			mycolors[2] = Color.Brown;
			mycolors[3] = Color.DarkOrange;
			mycolors[4] = Color.DarkSeaGreen;
			mycolors[5] = Color.Blue;
			mycolors[6] = Color.Indigo;
			mycolors[7] = Color.Orange;
			mycolors[8] = Color.DarkBlue;
			mycolors[9] = Color.Wheat;
			return mycolors;
		}


	}
}
