/*
 * Draws values f at positions x as a profile inside a fixed pixel box: positions map onto 70 to
 * 270 pixels across, and values map onto 50 to 250 pixels down, with the baseline at 250. The
 * single static method first chooses one of three vertical scalings. It then draws, each layer
 * switched by its own flag, a title, a thick bar along the baseline, a red polyline, a thin stem
 * for every point, and axis ticks with labels that match the chosen scaling.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace IxdeVia
{
	/// <summary>
	/// Static drawing of a bar's response profile.
	/// </summary>
	public class DrawPlot
	{
		/// <summary>
		/// Only the first nn entries of x and f are read, and dim needs four entries: xmin, xmax,
		/// ymin, ymax. Because scaleAdjust writes into dim, the caller's array holds the new range
		/// afterwards. Setting scale or scaleAdjust needs nn of at least 1, since both read index
		/// 0.
		/// </summary>
		public static void myDrawBar(Graphics g, Double[] x, Double[] f, int nn, Double[] dim, Boolean title, Boolean bar, Boolean scale, Boolean scaleAdjust, Boolean line)
		{
			//draw line given by input pairs

			Int32 i;

			Pen penBlack;
			penBlack = new Pen (Color.Black, 10);
			Pen penBlack1;
			penBlack1 = new Pen (Color.Black, 1);
			Pen penRed;
			penRed = new Pen (Color.Red, 2);
			Pen penGreen;
			penGreen = new Pen (Color.Green, 10);

			Point p1 = new Point (0, 0);
			Point p2 = new Point (0, 0);

			System.String msg;
			FontFamily fontFamily = new FontFamily ("Times New Roman");
			Font font = new Font (
				fontFamily,
				16,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			PointF ppp = new PointF (20, 10);
			SolidBrush solidBrush = new SolidBrush (Color.FromArgb(255, 0, 0, 255));

			if (title) 
			{
				msg = "Dynamic Response in a Bar";
				g.DrawString(msg, font, solidBrush, ppp);
			}

			Double x1, x2, y1, y2;

			// The horizontal range is taken from the data and written back into dim, while the
			// vertical range is set to the fixed interval 0 to 10.
			if (scaleAdjust) 
			{
				x1=x[0]; x2=x[0]; y1=f[0]; y2=f[0];
				for (i = 0; i<nn; i++)
				{
					x1=Math.Min(x1, x[i]);
					x2=Math.Max(x2, x[i]);
					y1=Math.Min(y1, f[i]);
					y2=Math.Max(y2, f[i]);
				}
				dim[0] = x1;
				dim[1] = x2;
				dim[2] = 0.0;
				dim[3] = 10.0;
			}

			x1=dim[0];
			x2=dim[1];
			// Equal x bounds, as for a single point, put every point at the left end.
			if (x2 == x1)
				x2 = x1 + 1.0;
			y1=dim[2];
			y2=dim[3];

			Double yavg = (dim[2]+dim[3])/2.0;
			Double ydif = (dim[3]-dim[2])/2.0;
			Double ymax = Math.Max(Math.Abs(dim[2]), Math.Abs(dim[3]));

			int[] xp = new int[nn];
			int[] yp = new int[nn];

			// Records which scaling was used (1, 2 or 3) so the value labels below match it; with
			// nn of 0 it stays 0 and no value labels are drawn.
			int nswitch = 0;

			// When both vertical bounds are near zero, every point sits on the middle line at 150
			// pixels.
			if (Math.Abs(ymax) < 0.0000000001) 
			{
				for (i = 0; i<nn; i++)
				{
					xp[i]= Convert.ToInt32(70 + 200 * (x[i]-x1) / (x2-x1));
					yp[i]= 150;

					nswitch = 1;
				}
			}
			else if (Math.Abs(ydif) < 0.0000000001) 
			{
				// With equal nonzero bounds, values are scaled symmetrically about 150 by the
				// larger bound, so ymax lands at 50 and -ymax at 250.
				for (i = 0; i<nn; i++)
				{
					xp[i]= Convert.ToInt32(70 + 200 * (x[i]-x1) / (x2-x1));
					yp[i]= Convert.ToInt32(150 - 100 * f[i] / ymax);
					nswitch = 2;
				}
			}
			else
			{
				// The general case maps y1 to 250 and y2 to 50; with dim {0, 10, 0, 10}, x of 5
				// and f of 2.5 give xp = 70+200*5/10 = 170 and yp = 250-200*2.5/10 = 200.
				for (i = 0; i<nn; i++)
				{
					xp[i]= Convert.ToInt32(70 + 200 * (x[i]-x1) / (x2-x1));
					yp[i]= Convert.ToInt32(250 - 200 * (f[i]-y1) / (y2-y1));
					nswitch = 3;
				}
			}

			if (bar)
			{
				for (i=0; i<nn-1; i++)
				{
					p1 = new Point(xp[i], 250);
					p2 = new Point(xp[i+1], 250);
					g.DrawLine(penBlack, p1, p2);
				}
			}

			if (line)
			{
				for (i=0; i<nn-1; i++)
				{
					p1 = new Point(xp[i], yp[i]);
					p2 = new Point(xp[i+1], yp[i+1]);
					g.DrawLine(penRed, p1, p2);
				}
			}

			// Each point gets a thin stem from the baseline up or down to its value.
			for (i=0; i<nn; i++)
			{
				p1 = new Point(xp[i], 250);
				p2 = new Point(xp[i], yp[i]);
				g.DrawLine(penBlack1, p1, p2);
			}

			if (scale)
			{
				p1 = new Point(xp[0],245);
				p2 = new Point(xp[0],255);
				g.DrawLine(penBlack1, p1, p2);
				p1 = new Point(xp[nn-1],245);
				p2 = new Point(xp[nn-1],255);
				g.DrawLine(penBlack1, p1, p2);

				fontFamily = new FontFamily ("Times New Roman");
				font = new Font (
					fontFamily,
					12,
					FontStyle.Italic,
					GraphicsUnit.Pixel);
				ppp = new PointF (xp[0]-2, 255);
				solidBrush = new SolidBrush (Color.FromArgb(255, 0, 0, 255));

				msg = System.Convert.ToString(x[0]);
				g.DrawString(msg, font, solidBrush, ppp);

				ppp = new PointF (xp[nn-1]-2, 255);
				msg = System.Convert.ToString(x[nn-1]);
				g.DrawString(msg, font, solidBrush, ppp);

				ppp = new PointF ((xp[nn-1]+xp[0])/2-20, 260);
				font = new Font (
					fontFamily,
					14,
					FontStyle.Italic,
					GraphicsUnit.Pixel);
				g.DrawString("Position", font, solidBrush, ppp);

				font = new Font (
					fontFamily,
					12,
					FontStyle.Italic,
					GraphicsUnit.Pixel);
	
				// The vertical axis stands at the first point's position, with ticks at 50, 150
				// and 250, the three heights the value labels below describe.
				p1 = new Point(xp[0],50);
				p2 = new Point(xp[0],250);
				g.DrawLine(penBlack1, p1, p2);

				p1 = new Point(xp[0]-3,50);
				p2 = new Point(xp[0]+3,50);
				g.DrawLine(penBlack1, p1, p2);

				p1 = new Point(xp[0]-3,150);
				p2 = new Point(xp[0]+3,150);
				g.DrawLine(penBlack1, p1, p2);

				p1 = new Point(xp[0]-3,250);
				p2 = new Point(xp[0]+3,250);
				g.DrawLine(penBlack1, p1, p2);

				ppp = new PointF (xp[0] - 32, 30);
				font = new Font (
					fontFamily,
					14,
					FontStyle.Italic,
					GraphicsUnit.Pixel);
				g.DrawString("Temperature", font, solidBrush, ppp);

				font = new Font (
					fontFamily,
					12,
					FontStyle.Italic,
					GraphicsUnit.Pixel);


				if (nswitch == 1)
				{
					ppp = new PointF (xp[0] - 55, 45);
					g.DrawString("1", font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 145);
					g.DrawString("0", font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 245);
					g.DrawString("-1", font, solidBrush, ppp);
				}
				if (nswitch == 2)
				{
					ppp = new PointF (xp[0] - 55, 45);
					g.DrawString(ymax.ToString("e1"), font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 145);
					g.DrawString("0", font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 245);
					g.DrawString((-ymax).ToString("e1"), font, solidBrush, ppp);
				}
				if (nswitch == 3)
				{
					// These labels are y2, the midpoint and y1, the values the general mapping
					// places at 50, 150 and 250.
					ppp = new PointF (xp[0] - 55, 45);
					g.DrawString((yavg+ydif).ToString("e1"), font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 145);
					g.DrawString((yavg).ToString("e1"), font, solidBrush, ppp);
					ppp = new PointF (xp[0] - 55, 245);
					g.DrawString((yavg-ydif).ToString("e1"), font, solidBrush, ppp);
				}


			}
		}
	}
}
