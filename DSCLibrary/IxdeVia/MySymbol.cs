using System.Drawing;
using System.Drawing.Imaging;

namespace IxdeVia 
{
	/// <summary>
	/// The MySymbol class contains the attributes needed to plot a symbol on a plot.
	/// It can create different types of symbols such as:
	///    Square
	///    TriangleTipUp
	///    TriangleTipDown
	///    Diamond
	///    BowtieUpDown
	///    BowtieLeftRight
	///    DiamondHorizontalMyLine
	///    DiamondVerticalMyLine
	///    Plus
	///    Times
	///    TriangleTipRight
	///    TriangleTipLeft
	///
	/// It draws symbols in .NET by creating a Metafile object of specified symbol type,
	/// size, fillColor, and MyLine attributes.
	/// </summary>
	public class MySymbol : System.Windows.Forms.Form
	{
		private Metafile symbolMetafile;
		private DataSymbolTypes symbolType;
		private MyLine symbolLine;			// MyLine data type (dataLineclass)
		/// <summary>
		/// Symbol size is in pixels and defaults to 10 on a side.
		/// </summary>
		private int symbolSize;				// Length of symbol sides in pixels
		private Color symbolFillColor;

		// Constants used to specify the symbol shape
		public enum DataSymbolTypes
		{
			Square,
			TriangleTipUp,
			TriangleTipDown,
			Diamond,
			BowtieUpDown,
			BowtieLeftRight,
			DiamondHorizontalMyLine,
			DiamondVerticalMyLine,
			Plus,
			Times,
			TriangleTipRight,
			TriangleTipLeft,
		}


		public Metafile MySymbolMetafile
		{
			get { return symbolMetafile; }
			set { symbolMetafile = value; }
		}
		public DataSymbolTypes SymbolType
		{
			get { return symbolType; }
			set { symbolType = value; }
		}
		public MyLine SymbolLine
		{
			get { return symbolLine; }
			set { symbolLine = value; }
		}
		public int SymbolSize
		{
			get { return symbolSize; }
			set { symbolSize = value; }
		}
		public Color SymbolFillColor
		{
			get { return symbolFillColor; }
			set { symbolFillColor = value; }
		}

		public MySymbol()
		{
			SymbolLine = new MyLine();
			SymbolSize = 10;
			SymbolType = DataSymbolTypes.TriangleTipUp;
			SymbolFillColor = Color.Red;
		}
		//-------------------------------------------------------
		// Description: Returns a color array of fill colors for the plot symbols.
		// This is a default icon/fillcolors suggestion.
		//-------------------------------------------------------
		public Color[] DataSymbolFillColors()
		{
			Color[] mycolors = new Color[10];
			mycolors[0] = Color.LightBlue;
			mycolors[1] = Color.Orange;
			mycolors[2] = Color.Red;
			mycolors[3] = Color.Brown;
			mycolors[4] = Color.LightGreen;
			mycolors[5] = Color.Orange;
			mycolors[6] = Color.LightBlue;
			mycolors[7] = Color.Brown;
			mycolors[8] = Color.Orange;
			mycolors[9] = Color.Brown;
			return mycolors;
		}
	}
}
