using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace IxdeVia
{
    /// <summary>
    /// Drawing of the plot and of its data symbols.
    /// </summary>
    public partial class PlotData
    {
        /// <summary>
        /// Draws the title, the axes, the data sets and the legend into a new Metafile of
        /// PlotWidth x PlotHeight times Magnification.
        /// </summary>
        public Metafile DrawPlot()
        {
            Metafile mf = NewMetafile(ThisPlotLayout.PlotWidth * Magnification, ThisPlotLayout.PlotHeight * Magnification);
            Graphics g = Graphics.FromImage(mf);
            DrawPlot(g);
            g.Dispose();
            return mf;
        }

        /// <summary>
        /// Draws the whole plot on g, auto scaling the axes first when PlotAutoScale is set.
        /// </summary>
        private void DrawPlot(Graphics g)
        {
            if (PlotAutoScale && NumberOfDataSets > 0)
                AutoScalePlot();

            float m = Magnification;
            MyPlotLayout layout = ThisPlotLayout;
            // Left to right: margin, y title, y numbers, graph, legend. Top to bottom: margin,
            // title, graph, x numbers, x title.
            RectangleF graph = new RectangleF(
                (layout.LeftMargin + layout.YAxisTitleWidth + layout.YAxisTitlePad + layout.YAxisValueWidth + layout.YAxisValuePad) * m,
                (layout.TopMargin + layout.TitleHeight + layout.TitlePad) * m,
                layout.GraphWidth * m, layout.GraphHeight * m);

            g.FillRectangle(Brushes.White, 0, 0, layout.PlotWidth * m, layout.PlotHeight * m);

            StringFormat centred = new StringFormat();
            centred.Alignment = StringAlignment.Center;
            DrawText(g, PlotTitles.Title.TextString, PlotTitles.Title, graph.Left + graph.Width / 2, layout.TopMargin * m, centred);

            DrawAxes(g, graph, layout, m);

            // Data sets, clipped to the graph area
            GraphicsState state = g.Save();
            g.SetClip(graph);
            for (int k = 0; k < NumberOfDataSets; k++)
            {
                MyDataSet set = Data[k];
                PointF[] points = new PointF[set.NumberOfDataPoints];
                for (int j = 0; j < set.NumberOfDataPoints; j++)
                    points[j] = new PointF(MapX(set.Data[j, 0], graph), MapY(set.Data[j, 1], graph));

                if (set.DataLineOn && points.Length > 1)
                    g.DrawLines(new Pen(set.DataLine.MyLineColor, set.DataLine.MyLineWidth * m), points);
                if (set.DataSymbolOn && set.DataSymbol.MySymbolMetafile != null)
                {
                    // About ten symbols a set, so that long runs stay readable
                    float size = set.DataSymbol.SymbolSize * m;
                    for (int j = 0; j < points.Length; j += Math.Max(1, points.Length / 10))
                        g.DrawImage(set.DataSymbol.MySymbolMetafile, points[j].X - size / 2, points[j].Y - size / 2, size, size);
                }
            }
            g.Restore(state);

            // Legend, one row a data set, to the right of the graph
            float legendX = graph.Right + layout.LegendPad * m;
            float rowY = graph.Top;
            for (int k = 0; k < NumberOfDataSets; k++)
            {
                MyDataSet set = Data[k];
                if (!set.LegendOn)
                    continue;
                float rowHeight = set.Legend.GetTextSize(g, m).Height;
                g.DrawLine(new Pen(set.DataLine.MyLineColor, set.DataLine.MyLineWidth * m), legendX, rowY + rowHeight / 2, legendX + 15 * m, rowY + rowHeight / 2);
                DrawText(g, set.Legend.TextString, set.Legend, legendX + 20 * m, rowY, new StringFormat());
                rowY += rowHeight;
            }
        }

        /// <summary>
        /// The graph frame, the grid, each axis at the other axis's intercept, the division
        /// ticks with their numbers, and the axis titles.
        /// </summary>
        private void DrawAxes(Graphics g, RectangleF graph, MyPlotLayout layout, float m)
        {
            Pen axisPen = new Pen(Color.Black, m);
            Pen gridPen = new Pen(Color.LightGray, m);
            g.DrawRectangle(axisPen, graph.X, graph.Y, graph.Width, graph.Height);

            StringFormat below = new StringFormat();
            below.Alignment = StringAlignment.Center;
            StringFormat leftOf = new StringFormat();
            leftOf.Alignment = StringAlignment.Far;
            leftOf.LineAlignment = StringAlignment.Center;

            // x divisions along the bottom of the graph
            for (int i = 0; i <= XAxis.NumberOfLargeDiv; i++)
            {
                double value = XAxis.Min + i * (XAxis.Max - XAxis.Min) / XAxis.NumberOfLargeDiv;
                float x = MapX(value, graph);
                if (XAxis.GridOn)
                    g.DrawLine(gridPen, x, graph.Top, x, graph.Bottom);
                if (XAxis.LargeDivOn)
                {
                    g.DrawLine(axisPen, x, graph.Bottom, x, graph.Bottom - 5 * m);
                    DrawText(g, value.ToString("G4"), PlotTitles.XAxisText, x, graph.Bottom + layout.XAxisValuePad * m, below);
                }
                for (int j = 1; XAxis.SmallDivOn && i < XAxis.NumberOfLargeDiv && j < XAxis.NumberOfSmallDiv; j++)
                {
                    float xs = MapX(value + j * (XAxis.Max - XAxis.Min) / XAxis.NumberOfLargeDiv / XAxis.NumberOfSmallDiv, graph);
                    g.DrawLine(axisPen, xs, graph.Bottom, xs, graph.Bottom - 3 * m);
                }
            }

            // y divisions along the left of the graph
            for (int i = 0; i <= YAxis.NumberOfLargeDiv; i++)
            {
                double value = YAxis.Min + i * (YAxis.Max - YAxis.Min) / YAxis.NumberOfLargeDiv;
                float y = MapY(value, graph);
                if (YAxis.GridOn)
                    g.DrawLine(gridPen, graph.Left, y, graph.Right, y);
                if (YAxis.LargeDivOn)
                {
                    g.DrawLine(axisPen, graph.Left, y, graph.Left + 5 * m, y);
                    DrawText(g, value.ToString("G4"), PlotTitles.YAxisText, graph.Left - layout.YAxisValuePad * m, y, leftOf);
                }
                for (int j = 1; YAxis.SmallDivOn && i < YAxis.NumberOfLargeDiv && j < YAxis.NumberOfSmallDiv; j++)
                {
                    float ys = MapY(value + j * (YAxis.Max - YAxis.Min) / YAxis.NumberOfLargeDiv / YAxis.NumberOfSmallDiv, graph);
                    g.DrawLine(axisPen, graph.Left, ys, graph.Left + 3 * m, ys);
                }
            }

            // The axes cross where each meets the other's intercept
            float xAxisY = MapY(YAxis.OtherMyAxisIntercept, graph);
            float yAxisX = MapX(XAxis.OtherMyAxisIntercept, graph);
            g.DrawLine(axisPen, graph.Left, xAxisY, graph.Right, xAxisY);
            g.DrawLine(axisPen, yAxisX, graph.Top, yAxisX, graph.Bottom);

            DrawText(g, PlotTitles.XAxisTitle.TextString, PlotTitles.XAxisTitle, graph.Left + graph.Width / 2,
                graph.Bottom + (layout.XAxisValuePad + layout.XAxisValueHeight + layout.XAxisTitlePad) * m, below);

            // The y title reads upwards, centred beside the graph
            GraphicsState state = g.Save();
            g.TranslateTransform((layout.LeftMargin + layout.YAxisTitleWidth / 2) * m, graph.Top + graph.Height / 2);
            g.RotateTransform(-90);
            StringFormat centred = new StringFormat();
            centred.Alignment = StringAlignment.Center;
            centred.LineAlignment = StringAlignment.Center;
            DrawText(g, PlotTitles.YAxisTitle.TextString, PlotTitles.YAxisTitle, 0, 0, centred);
            g.Restore(state);
        }

        /// <summary>
        /// Draws s in the font and colour of style.
        /// </summary>
        private void DrawText(Graphics g, string s, MyText style, float x, float y, StringFormat format)
        {
            g.DrawString(s, style.GetFont(Magnification), new SolidBrush(style.TextColor), x, y, format);
        }

        private float MapX(double x, RectangleF graph)
        {
            return graph.Left + (float)((x - XAxis.Min) / (XAxis.Max - XAxis.Min)) * graph.Width;
        }

        private float MapY(double y, RectangleF graph)
        {
            return graph.Bottom - (float)((y - YAxis.Min) / (YAxis.Max - YAxis.Min)) * graph.Height;
        }

        /// <summary>
        /// Ten symbol Metafiles, one of each MySymbol.DataSymbolTypes in order, SymbolSize times
        /// magnification on a side, outlined in the line colour and filled with the fill colour.
        /// </summary>
        private Metafile[] MakeDataSymbols(Color[] lineColors, Color[] fillColors, int magnification)
        {
            Metafile[] mfs = new Metafile[10];
            float s = new MySymbol().SymbolSize * magnification;
            // The outline stays inside the symbol's box
            float a = magnification, b = s - magnification, c = s / 2;
            for (int kk = 0; kk < 10; kk++)
            {
                PointF[] shape;
                switch ((MySymbol.DataSymbolTypes)kk)
                {
                    case MySymbol.DataSymbolTypes.Square:
                        shape = new PointF[] { new PointF(a, a), new PointF(b, a), new PointF(b, b), new PointF(a, b) };
                        break;
                    case MySymbol.DataSymbolTypes.TriangleTipUp:
                        shape = new PointF[] { new PointF(c, a), new PointF(b, b), new PointF(a, b) };
                        break;
                    case MySymbol.DataSymbolTypes.TriangleTipDown:
                        shape = new PointF[] { new PointF(a, a), new PointF(b, a), new PointF(c, b) };
                        break;
                    case MySymbol.DataSymbolTypes.BowtieUpDown:
                        shape = new PointF[] { new PointF(a, a), new PointF(b, a), new PointF(c, c), new PointF(b, b), new PointF(a, b), new PointF(c, c) };
                        break;
                    case MySymbol.DataSymbolTypes.BowtieLeftRight:
                        shape = new PointF[] { new PointF(a, a), new PointF(c, c), new PointF(b, a), new PointF(b, b), new PointF(c, c), new PointF(a, b) };
                        break;
                    case MySymbol.DataSymbolTypes.Plus:
                    case MySymbol.DataSymbolTypes.Times:
                        shape = null;
                        break;
                    default:
                        // Diamond, and the diamonds with a line across
                        shape = new PointF[] { new PointF(c, a), new PointF(b, c), new PointF(c, b), new PointF(a, c) };
                        break;
                }

                mfs[kk] = NewMetafile(s, s);
                Graphics g = Graphics.FromImage(mfs[kk]);
                Pen pen = new Pen(lineColors[kk], magnification);
                if (shape != null)
                {
                    g.FillPolygon(new SolidBrush(fillColors[kk]), shape);
                    g.DrawPolygon(pen, shape);
                }
                if (kk == (int)MySymbol.DataSymbolTypes.DiamondHorizontalMyLine || kk == (int)MySymbol.DataSymbolTypes.Plus)
                    g.DrawLine(pen, a, c, b, c);
                if (kk == (int)MySymbol.DataSymbolTypes.DiamondVerticalMyLine || kk == (int)MySymbol.DataSymbolTypes.Plus)
                    g.DrawLine(pen, c, a, c, b);
                if (kk == (int)MySymbol.DataSymbolTypes.Times)
                {
                    g.DrawLine(pen, a, a, b, b);
                    g.DrawLine(pen, a, b, b, a);
                }
                g.Dispose();
            }
            return mfs;
        }

        /// <summary>
        /// A Metafile on the form's device context, made the way PlotLayout340x440 makes its
        /// measuring one.
        /// </summary>
        private Metafile NewMetafile(float width, float height)
        {
            Graphics gg = this.CreateGraphics();
            IntPtr ygg = gg.GetHdc();
            Metafile mf = new Metafile(new MemoryStream(), ygg, new RectangleF(0, 0, width, height), MetafileFrameUnit.Pixel);
            gg.ReleaseHdc(ygg);
            gg.Dispose();
            return mf;
        }
    }
}
