// Stand-in for the chart control of System.Windows.Forms.DataVisualization, whose Mono assembly only
// throws NotImplementedException. Only the members that 004_PracCheckGraph calls. The chart keeps
// the same model (areas, axes, series, points, titles, legends); drawing is handed to ZedGraph:
// columns and stacked columns as bars, lines, spline areas as filled smooth lines, pies as slices,
// pyramids and funnels as centred horizontal bars. 3D and the drawing-style custom properties are
// kept but drawn flat. Printing goes through a PrintDocument.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Keeps the chart model in plain collections and builds a new ZedGraph pane from it on every
    /// paint, saved image or printed page. The seven chart types here are numbered from 0 in this
    /// order, unlike the library's enum, so an integer cast to SeriesChartType names a different
    /// type here.
    /// </summary>
    public enum SeriesChartType { Line, SplineArea, Column, StackedColumn, Pie, Pyramid, Funnel }

    public enum ChartImageFormat { Jpeg }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple,
            Color.Goldenrod, Color.Teal, Color.HotPink, Color.Olive, Color.SlateGray };

        public Chart()
        {
            BackColor = Color.White;
            Printing = new PrintingManager(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<Series> Series { get; } = new Collection<Series>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        public PrintingManager Printing { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = Render(Size))
                bitmap.Save(imageFileName, ImageFormat.Jpeg);
        }

        public void SaveImage(Stream imageStream, ImageFormat format)
        {
            using (Bitmap bitmap = Render(Size))
                bitmap.Save(imageStream, format);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        internal Bitmap Render(Size size)
        {
            Bitmap bitmap = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
            using (Graphics g = Graphics.FromImage(bitmap))
                Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        void Draw(Graphics g, Rectangle bounds)
        {
            // Only the first chart area and the first legend are used, and every series is drawn
            // in that one pane whatever its ChartArea or Legend names; the library lays out each
            // area and legend and places each series by those names.
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            GraphPane pane = new GraphPane(bounds, string.Join("\n", Titles.Select(t => t.Text)), area.AxisX.Title, area.AxisY.Title);
            pane.Title.IsVisible = Titles.Count > 0;
            if (Titles.Count > 0 && Titles[0].Font != null)
                pane.Title.FontSpec.Size = Titles[0].Font.SizeInPoints * 1.5f;
            pane.Fill = new Fill(BackColor);
            pane.Chart.Fill = new Fill(BackColor);
            pane.Legend.IsVisible = Legends.Count > 0;
            if (Legends.Count > 0)
                pane.Legend.Fill = new Fill(Legends[0].BackColor.IsEmpty ? BackColor : Legends[0].BackColor);
            area.AxisX.ApplyTo(pane.XAxis);
            area.AxisY.ApplyTo(pane.YAxis);

            bool barLabels = false;
            foreach (Series series in Series)
            {
                PointPairList points = new PointPairList();
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint p = series.Points[i];
                    // Each point whose X is 0 takes its own position plus one, so the X values 0,
                    // 5, 0 become 1, 5, 3; the library plots by index only when IsXValueIndexed is
                    // set or all X values of the series are 0.
                    points.Add(series.IsXValueIndexed || p.XValue == 0 ? i + 1 : p.XValue, p.YValues[0]);
                }
                CurveItem curve = null;
                switch (series.ChartType)
                {
                    case SeriesChartType.Column:
                    case SeriesChartType.StackedColumn:
                        curve = pane.AddBar(series.Name, points, series.Color);
                        ((BarItem)curve).Bar.Fill = new Fill(series.Color);
                        if (series.ChartType == SeriesChartType.StackedColumn)
                            pane.BarSettings.Type = BarType.Stack;
                        barLabels |= series.Label.Contains("#VALY");
                        break;
                    case SeriesChartType.Line:
                    case SeriesChartType.SplineArea:
                        LineItem line = pane.AddCurve(series.Name, points, series.Color, SymbolType.Circle);
                        line.Line.Width = Math.Max(series.BorderWidth, 1);
                        if (series.ChartType == SeriesChartType.SplineArea)
                        {
                            line.Line.IsSmooth = true;
                            line.Line.Fill = new Fill(series.Color);
                        }
                        curve = line;
                        break;
                    case SeriesChartType.Pie:
                        for (int i = 0; i < series.Points.Count; i++)
                        {
                            PieItem slice = pane.AddPieSlice(series.Points[i].YValues[0], PointColor(series, i), 0, PointLegend(series, i));
                            slice.LabelType = series.Label.Contains("#PERCENT") ? PieLabelType.Percent : PieLabelType.Value;
                            slice.Label.IsVisible = series.IsVisibleInLegend;
                        }
                        break;
                    case SeriesChartType.Pyramid:
                    case SeriesChartType.Funnel:
                        // One centred bar per point, the widest at the bottom of a pyramid and at
                        // the top of a funnel.
                        pane.BarSettings.Base = BarBase.Y;
                        int n = series.Points.Count;
                        var order = Enumerable.Range(0, n).OrderBy(i => series.Points[i].YValues[0]).ToList();
                        if (series.ChartType == SeriesChartType.Funnel)
                            order.Reverse();
                        for (int k = 0; k < n; k++)
                        {
                            int i = order[k];
                            double half = series.Points[i].YValues[0] / 2;
                            PointPairList bar = new PointPairList();
                            bar.Add(half, n - k, -half);
                            pane.AddHiLowBar(PointLegend(series, i), bar, PointColor(series, i)).Bar.Fill = new Fill(PointColor(series, i));
                        }
                        pane.XAxis.IsVisible = pane.YAxis.IsVisible = false;
                        break;
                }
                if (curve != null)
                    curve.Label.IsVisible = series.IsVisibleInLegend;
            }

            pane.AxisChange(g);
            if (barLabels)
                BarItem.CreateBarLabels(pane, false, "0.##");
            pane.Draw(g);
        }

        static Color PointColor(Series series, int index)
        {
            return index == 0 && !series.Color.IsEmpty ? series.Color : Palette[index % Palette.Length];
        }

        static string PointLegend(Series series, int index)
        {
            DataPoint p = series.Points[index];
            return series.LegendText == "#VALX" && p.AxisLabel != null ? p.AxisLabel : series.Name;
        }
    }

    public class PrintingManager
    {
        readonly PrintDocument document = new PrintDocument();

        internal PrintingManager(Chart chart)
        {
            // Drawn as a bitmap of the page's printable size, so that text measures as on screen.
            document.PrintPage += (sender, e) =>
            {
                using (Bitmap page = chart.Render(e.MarginBounds.Size))
                    e.Graphics.DrawImage(page, e.MarginBounds);
            };
        }

        public void PrintPreview()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
                dialog.ShowDialog();
        }

        public void Print(bool showPrintDialog)
        {
            if (showPrintDialog)
            {
                using (PrintDialog dialog = new PrintDialog { Document = document })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                }
            }
            document.Print();
        }

        public void PageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog { Document = document })
                dialog.ShowDialog();
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int WallWidth { get; set; }
    }

    public class Axis
    {
        public string Title { get; set; } = "";
        public double Interval { get; set; }
        public double Maximum { get; set; } = double.NaN;
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();

        /// <summary>
        /// Custom labels make a text axis, one label per unit, ordered by their centres.
        /// </summary>
        internal void ApplyTo(ZedGraph.Axis axis)
        {
            if (CustomLabels.Count > 0)
            {
                axis.Type = AxisType.Text;
                axis.Scale.TextLabels = CustomLabels.OrderBy(l => l.FromPosition + l.ToPosition).Select(l => l.Text).ToArray();
            }
            if (!double.IsNaN(Maximum))
                axis.Scale.Max = Maximum;
            if (Interval > 0)
                axis.Scale.MajorStep = Interval;
        }
    }

    public class CustomLabel
    {
        public string Text { get; set; }
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
    }

    public class Title
    {
        public Font Font { get; set; }
        public bool IsDockedInsideChartArea { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class Series
    {
        readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public bool IsXValueIndexed { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public int BorderWidth { get; set; } = 1;
        public int ShadowOffset { get; set; }
        public string CustomProperties { get; set; } = "";
        public string Label { get; set; } = "";
        public Color LabelForeColor { get; set; }
        public string LegendText { get; set; } = "";
        public DataPointCollection Points { get; } = new DataPointCollection();

        /// <summary>
        /// Values set here are kept apart from CustomProperties, which is neither parsed nor
        /// updated; in the library the indexer and the CustomProperties string read and write the
        /// same custom properties.
        /// </summary>
        public string this[string name]
        {
            get { return properties.TryGetValue(name, out string value) ? value : null; }
            set { properties[name] = value; }
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string AxisLabel { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(NewPoint(xValue, yValue));
            return Count - 1;
        }

        public int AddY(params object[] yValue)
        {
            Add(NewPoint(0.0, yValue));
            return Count - 1;
        }

        /// <summary>
        /// One point per x value; every y list must hold as many values as there are x values.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            List<object> xs = xValue.Cast<object>().ToList();
            List<List<object>> ys = yValues.Select(y => y.Cast<object>().ToList()).ToList();
            if (ys.Any(y => y.Count != xs.Count))
                throw new ArgumentException("Every Y value list must have as many values as the X value list.", "yValues");
            Clear();
            for (int i = 0; i < xs.Count; i++)
                Add(NewPoint(xs[i], ys.Select(y => y[i]).ToArray()));
        }

        static DataPoint NewPoint(object xValue, object[] yValue)
        {
            DataPoint point = new DataPoint { YValues = yValue.Select(y => Convert.ToDouble(y)).ToArray() };
            if (xValue is string)
                point.AxisLabel = (string)xValue;
            else
                point.XValue = Convert.ToDouble(xValue);
            return point;
        }
    }
}
