using System;
using System.Drawing;
using System.Drawing.Text;

namespace IxdeVia 
{
	/// <summary>
	/// The MyText class contains all the attributes of text such as:
	/// the color, the font, the size of the text, the actual string of text, and
	/// the font style such as normal, bold, or italic, <b>bold</b>,<i>italic</i>. It also constructs
	/// a font object out of all its properties.
	/// </summary>
	
	public class MyText
	{
		private string textString;
		private FontFamily textFontFamily;
		private Color textColor;
		private float textFontSize;
		private FontStyle textFontStyle;
		private Font textFont;
		public string TextString
		{
			get { return textString; }
			set { textString = value; }
		}
		public Font TextFont
		{
			get { return textFont; }
			// Font style keeps only one flag, Bold winning over Italic, so a bold italic font
			// comes back as bold alone.
			set { textFont = value; 
				TextFontFamily = TextFont.FontFamily;
				// SizeInPoints goes into TextFontSize, while fonts are created in document units
				// at three times that size.
				TextFontSize = TextFont.SizeInPoints;
				if (TextFont.Bold)
					TextFontStyle = FontStyle.Bold;
				else if (TextFont.Italic)
					TextFontStyle = FontStyle.Italic;
				else
					TextFontStyle = FontStyle.Regular;
			}
		}
		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}
		public float TextFontSize
		{
			get { return textFontSize; }
			set { textFontSize = value; }
		}
		public FontFamily TextFontFamily
		{
			get { return textFontFamily; }
			set { textFontFamily = value; }
		}
		public FontStyle TextFontStyle
		{
			get { return textFontStyle; }
			set { textFontStyle = value; }
		}
		public MyText()
		{
			TextColor = Color.Black;
			TextFontFamily = new FontFamily("Times New Roman");  
			textFontSize = 12.0F;
			TextFontStyle = FontStyle.Regular;
			// Set on the field: the setter would make TextFontSize the font's size in points,
			// 8.64 for a size of 12.
			textFont = new Font(TextFontFamily,TextFontSize * 3,TextFontStyle,GraphicsUnit.Document);


		}
		public Font GetFont(float Magnification)
		{
			// The magnified size is rounded to a whole point, so 12 at 1.1 gives 13 and a document
			// size of 39.
			int sizenum = Convert.ToInt32(TextFontSize * Magnification);
			Font textFont = new Font(TextFontFamily,sizenum * 3,TextFontStyle,GraphicsUnit.Document);
			return textFont;
		}
		public SizeF GetTextSize(Graphics g,float Magnification)
		{
			Font font = GetFont(Magnification);
			SizeF sizeOfString = g.MeasureString(TextString,font);
			font.Dispose();
			return sizeOfString;
		}
	}
}
