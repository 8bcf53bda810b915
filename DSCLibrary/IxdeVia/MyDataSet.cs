namespace IxdeVia 
{
	/// <summary>
	/// The MyDataSet class contains the arrays of XY data points that comprise the
	/// set of data to be ploted, as well as other attributes of a dataset: 
	/// the line used to plot the data, the symbol used to plot the data,
	/// the data legend's MyText, and whether to display the dataline, datasymbol,
	/// and legend.
	/// </summary>
	public class MyDataSet
	{
		
		private int numberOfDataPoints;
		private double[,] data;
		private MyLine dataLine;
		private MySymbol dataSymbol;
		private MyText legend;
		private bool dataLineOn;
		private bool dataSymbolOn;
		private bool legendOn;

		public bool DataLineOn
		{
			get { return dataLineOn; }
			set { dataLineOn = value; }
		}
		public bool DataSymbolOn
		{
			get { return dataSymbolOn; }
			set { dataSymbolOn = value; }
		}
		public bool LegendOn
		{
			get { return legendOn; }
			set { legendOn = value; }
		}
		public int NumberOfDataPoints
		{
			get { return numberOfDataPoints; }
			set { numberOfDataPoints = value; }
		}
		public double[,] Data
		{
			get { return data; }
			set { data = value; }
		}
		public MyLine DataLine
		{
			get { return dataLine; }
			set { dataLine = value; }
		}
		public MySymbol DataSymbol
		{
			get { return dataSymbol; }
			set { dataSymbol = value; }
		}
		public MyText Legend
		{
			get { return legend; }
			set { legend = value; }
		}
		public MyDataSet(int numberOfDataPoints)
		{
			// The array is sized here, but NumberOfDataPoints is left at 0, so callers must set it
			// before auto scaling reads any point.
			Data = new double[numberOfDataPoints,2];
			DataLine = new MyLine();
			DataSymbol = new MySymbol();
			Legend = new MyText();
			DataLineOn = true;
			DataSymbolOn = true;
			LegendOn = true;

		}
	}
}
