/*
 * Builds a chart window from an INI file in the executable's folder. The constructor reads titles,
 * axis captions, point count, color order, category labels, chart type, 3D flag and style from the
 * PRACCHECK section and applies them to the first chart area. On Load the form clears the
 * designer's series and takes one of two paths: a single-series pie/pyramid/funnel path or a
 * multi-series column-style path. Both paths read quoted, comma-separated lists split with the
 * same regex, and the INI file is deleted afterwards. The loaders depend on fields set in
 * InitializeChart (PlotCount, strXType, strStyle, mycolorSet, ColorCount, MyChartType), so
 * InitializeChart must run before Load.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Reflection;
using Org.Mentalis.Files;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.IO;

namespace PracCheckGraph
{
    public partial class PracCheckGraph : Form
    {
        const string PRACHECK_INI = "praccheck.ini";
        const string PRACHECK_SEC = "PRACCHECK";
        const string PRACHECK_TITLE_ENTRY = "Title";
        const string PRACHECK_SHOWDATES_ENTRY = "ShowDates";
        const string PRACHECK_MAINDATA_ENTRY = "MainData";
        const string PRACHECK_XAXISLEGEND_ENTRY = "XAxisLegend";
        const string PRACHECK_YAXISLEGEND_ENTRY = "YAxisLegend";
        const string PRACHECK_GRAPTYPE_ENTRY = "GraphType";
        const string PRACHECK_3D_ENTRY = "3D";
        const string PRACHECK_STYLE_ENTRY = "Style";
        const string PRACHECK_XTYPE_ENTRY = "XType";
        const string PRACHECK_YTYPE_ENTRY = "YType";
        const string PRACHECK_XAXIS_LABELS = "XAxisLabels";
        const string PRACHECK_YAXIS_LABELS = "YAxisLabels";
        const string PRACHECK_MAINSERIES_ENTRY = "MainSeries";
        const string PRACHECK_XAXIS_ENTRY = "XSeries";
        const string PRACHECK_YAXIS_ENTRY = "YSeries";
        const string PRACHECK_MAXCOUNT = "MaxCount";
        const string PRACHECK_PLOTCOUNT = "PlotCount";
        const string PRACHECK_SETCOLORS = "SetColors";

        /// <summary>
        /// Matches a closing quote, optional spaces, a comma, optional spaces and an opening quote,
        /// so a list read as "Jan", "Feb","Mar" splits into three pieces; the leading quote of the
        /// first piece and the trailing quote of the last stay in the text as read.
        /// </summary>
        const string pattern = "\"\\s*,\\s*\"";

        /// <summary>
        /// Sets both the length of mycolorSet and the number of two-digit entries parsed from
        /// SetColors; colorSet has exactly this many entries.
        /// </summary>
        const int MAX_COLORS = 20;
        IniReader PracCheckIni;
        string strPracCheckIni;
        string strXType;        // X axis type
        string strYType;        // Y axis type
        string strStyle;        // Drawing style variant
        /// <summary>
        /// Number of points read from every series list, the number of custom axis labels, and the
        /// axis maximum minus one.
        /// </summary>
        int PlotCount;
        /// <summary>
        /// Counts the filled slots of mycolorSet; LoadColumnTypeGraph uses it as the modulus that
        /// cycles series colors.
        /// </summary>
        int ColorCount;
        SeriesChartType MyChartType = SeriesChartType.Column;
        /// <summary>
        /// Base palette; a color's position here is what the SetColors entries refer to.
        /// </summary>
        Color[] colorSet = { Color.Blue, Color.Green, Color.SandyBrown, Color.Gray, Color.Plum, 
            Color.Brown, Color.Olive, Color.BlueViolet, Color.LightCyan, Color.Salmon, Color.DarkTurquoise, 
            Color.Red, Color.Purple, Color.Gold, Color.Aquamarine, Color.Teal, Color.Moccasin, Color.Purple, 
            Color.OrangeRed, Color.Sienna};

        /// <summary>
        /// Palette actually used by the series, filled by InitializeChart either in SetColors order
        /// or as a copy of colorSet.
        /// </summary>
        Color[] mycolorSet = new Color[MAX_COLORS];

        public PracCheckGraph()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it fills ColorCombo and changes PracChart,
            // both of which are created there.
            InitializeChart();
        }

        private void InitializeChart()
        {
            // Iterate through all known colors

            Type colorType = typeof(System.Drawing.Color);
            // The public static properties declared on Color are its named colors, so every item
            // added to the combo is a name that Color.FromName can turn back into a color.
            PropertyInfo[] propInfoList = colorType.GetProperties(BindingFlags.Static | 
                BindingFlags.DeclaredOnly | BindingFlags.Public);
            foreach (PropertyInfo c in propInfoList)
            {
                ColorCombo.Items.Add(c.Name);
            }

            // The same path is deleted at the end of the Load handler, after both loaders have
            // finished reading from it.
            strPracCheckIni = Application.StartupPath + "\\" + PRACHECK_INI;
            PracCheckIni = new IniReader(strPracCheckIni);
            PracCheckIni.Section = PRACHECK_SEC;
            string value = PracCheckIni.ReadString(PRACHECK_TITLE_ENTRY);

            //  Set charting area
            PracChart.Dock = DockStyle.Fill;

            // Put title on graph if there is one
            if (value.Length > 0)
            {
                // A title is added only when the Title entry is non-empty; it is docked inside the
                // chart area rather than above it.
                Title titleMain = new Title();
                titleMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F,
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
                titleMain.IsDockedInsideChartArea = true;
                titleMain.Name = "MainTitle";
                titleMain.Text = value;
                PracChart.Titles.Add(titleMain);
            }

            // Put dates on graph if specified
            value = PracCheckIni.ReadString(PRACHECK_SHOWDATES_ENTRY);
            if (value.Length > 0)
            {
                // The ShowDates text is shown verbatim as a second title under the main one.
                Title titleDates = new Title();
                titleDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F,
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
                titleDates.IsDockedInsideChartArea = true;
                titleDates.Name = "DatesTitle";
                titleDates.Text = value;
                PracChart.Titles.Add(titleDates);
            }
  
            // Get Chart area and put title info in it
 
            ChartArea ca = PracChart.ChartAreas[0];
            // Axis captions are set only when present, so the axes keep whatever caption they
            // already had.
            value = PracCheckIni.ReadString(PRACHECK_XAXISLEGEND_ENTRY);
            if (value.Length > 0)
            {
                ca.AxisX.Title = value;
            }
            value = PracCheckIni.ReadString(PRACHECK_YAXISLEGEND_ENTRY);
            if (value.Length > 0)
            {
                ca.AxisY.Title = value;
            }

            strXType = PracCheckIni.ReadString(PRACHECK_XTYPE_ENTRY);
            strYType = PracCheckIni.ReadString(PRACHECK_YTYPE_ENTRY);
            // PlotCount must be read here because both loaders read exactly this many values from
            // each series list.
            PlotCount = PracCheckIni.ReadInteger(PRACHECK_PLOTCOUNT);

            // Get color set if there is one.

            string color = PracCheckIni.ReadString(PRACHECK_SETCOLORS);
            // SetColors must hold at least 40 digits, read as 20 two-digit numbers; a shorter
            // string makes Substring throw, and non-digits make Int16.Parse throw.
            if (color.Length > 0)
            {
                int[] colIndex = new int[MAX_COLORS];
                for (int c = 0; c < MAX_COLORS ; c++)
                {
                   colIndex[c] = Int16.Parse(color.Substring(c * 2, 2));
                }
                for (int c = 0; c < MAX_COLORS ; c++)
                {
                    for (int w = 0; w < MAX_COLORS ; w++)
                    {
                        // colIndex[w] names the 1-based slot that base color w goes into. For
                        // example, if the string starts 0201, Green goes into slot 0 and Blue into
                        // slot 1. A 00 entry places nothing, and a slot no entry claims stays
                        // empty and is not counted.
                        if (((c + 1) == colIndex[w]) && (colIndex[w] > 0))
                        {
                             mycolorSet[c] = colorSet[w];
                            ColorCount += 1;
                            break;
                        }
                    }
                }
            }

            // Falls back to the base palette in its own order when there is no SetColors entry or
            // none of its numbers matched a slot, which leaves ColorCount at 20.
            if ((color.Length == 0) || (ColorCount == 0))
            {
                for (int c = 0; c < MAX_COLORS ; c++)
                {
                    mycolorSet[c] = colorSet[c];
                    ColorCount += 1;
                }
            }

            // Put optional data categories on charting area if there are any

            if (PlotCount > 0)
            {
                // An XType of "P" puts the categories on the X axis, and any other value puts them
                // on Y. A step of 1 with a maximum of PlotCount+1 leaves room for points at
                // positions 1 to PlotCount.
                if (strXType == "P")
                {
                    ca.AxisX.Interval = 1F;
                    ca.AxisX.Maximum = (PlotCount + 1);
                    value = PracCheckIni.ReadString(PRACHECK_XAXIS_LABELS);
                }
                else
                {
                    ca.AxisY.Interval = 1F;
                    ca.AxisY.Maximum = (PlotCount + 1);
                    value = PracCheckIni.ReadString(PRACHECK_YAXIS_LABELS);
                }
                // A labels string needs at least two characters before it is split; a missing
                // label list leaves the axis with its default numbering.
                if (value.Length > 1)
                {
                    string[] labels;
                    labels = Regex.Split(value, pattern);
                    // The split list must have at least PlotCount entries, or indexing labels[c]
                    // throws.
                    for (int c = 0; c < PlotCount ; c++)
                    {
                        CustomLabel label = new CustomLabel();
                        if (labels[c] != null)
                        {
                            label.Text = labels[c];
                        }
                        // Each label spans c+0.5 to c+1.5, so it is centered on point position
                        // c+1. For example, c = 0 covers 0.5 to 1.5 around the first point.
                        label.ToPosition = c + 0.5;
                        label.FromPosition = c + 1.5;
                        if (strXType == "P")
                        {
                            ca.AxisX.CustomLabels.Add(label);
                        }
                        else
                        {
                            ca.AxisY.CustomLabels.Add(label);
                        }
                    }
                }
            }


            // Accept only PracCheck Graph types
            value = PracCheckIni.ReadString(PRACHECK_GRAPTYPE_ENTRY);
            // An empty or unrecognized GraphType leaves the chart as plain columns.
            MyChartType = SeriesChartType.Column;
            if (value == "L")
            {
                MyChartType = SeriesChartType.Line;
            }
            else if (value == "A")
            {
                MyChartType = SeriesChartType.SplineArea;
            }
            else if (value == "S")
            {
                MyChartType = SeriesChartType.StackedColumn;
            }
            else if (value == "P")
            {
                MyChartType = SeriesChartType.Pie;
            }
            else if (value == "R")
            {
                MyChartType = SeriesChartType.Pyramid;
            }
            else if (value == "F")
            {
                MyChartType = SeriesChartType.Funnel;
            }

            // Handle 3D options
            value = PracCheckIni.ReadString(PRACHECK_3D_ENTRY);
            // 3D is turned on only for an exact "Y", and wall width is set to zero.
            if (value == "Y")
            {
                ca.Area3DStyle.Enable3D = true;
                ca.Area3DStyle.WallWidth = 0;
            }

            // The style code is interpreted later and differently for each chart type, in the
            // loader that matches it.
            strStyle = PracCheckIni.ReadString(PRACHECK_STYLE_ENTRY);
        }

        //------------------------------------------------------------------------

        private void PracCheckGraph_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // Removes the designer's Series1, so only the series built here are drawn and the pie
            // series ends up at index 0.
            PracChart.Series.Clear();

            // Check PracCheck Graph type

            if (MyChartType == SeriesChartType.Pie ||
                MyChartType == SeriesChartType.Pyramid ||
                MyChartType == SeriesChartType.Funnel)
            {
                // Pie, pyramid and funnel charts take a single series, so they use the loader that
                // folds the data into one.
                LoadPieTypeGraph();
            }
            else
            {
                LoadColumnTypeGraph(); 
           }

            Cursor = Cursors.Default;

            PracChart.Invalidate();
            
            // Must stay after both loaders, because they still read entries through PracCheckIni.
            File.Delete(strPracCheckIni);
        }

        //----------------------------------------------------------------------

        private void LoadPieTypeGraph()
        {
            // Builds one series in one of two modes. When MaxCount is 1, each point is a category:
            // its names come from the axis label list and its values from series 1. Otherwise each
            // point is a whole series: its name comes from MainSeries and its value is the sum of
            // that series' PlotCount values.
            int iPlotCount = 0;
            int iCounter = 0;

            // Write each X-value with Y-value into the Series object.
            string strSeries = PracCheckIni.ReadString(PRACHECK_MAINSERIES_ENTRY);
            int iMaxCount = PracCheckIni.ReadInteger(PRACHECK_MAXCOUNT);
            if (iMaxCount == 1)
            {
                if (strXType == "P")
                {
                    strSeries = PracCheckIni.ReadString(PRACHECK_XAXIS_LABELS);
                }
                else
                {
                    strSeries = PracCheckIni.ReadString(PRACHECK_YAXIS_LABELS);
                }
            }

            // iPlotCount is the number of slices: PlotCount categories in the single-series mode,
            // or MaxCount series otherwise.
            iPlotCount = iMaxCount;
            if (iMaxCount == 1)
            {
                iPlotCount = PlotCount;
            }

            string[] xValues = Regex.Split(strSeries, pattern);
            int[] yValues = new int[iPlotCount];


            if (iMaxCount == 1)
            {
                string seriesEntry;
                if (strXType == "P")
                {
                    // Appending the int 1 to the string gives the entry name XSeries1 or YSeries1.
                    seriesEntry = PRACHECK_XAXIS_ENTRY + 1;
                }
                else
                {
                    seriesEntry = PRACHECK_YAXIS_ENTRY + 1;
                }
                strSeries = PracCheckIni.ReadString(seriesEntry);
                string[] yData = Regex.Split(strSeries, pattern);

                for (iCounter = 0; iCounter < iPlotCount; iCounter++)
                {
                    if (yData[iCounter] != null)
                    {
                        double dValue = 0.0;
                        if (Double.TryParse(yData[iCounter], out dValue))
                        {
                            // Convert.ToInt32 on a double rounds to the nearest integer and sends
                            // halves to the even neighbor, so 2.5 becomes 2 and 3.5 becomes 4.
                            yValues[iCounter] += Convert.ToInt32(dValue);
                        }
                        else
                        {
                            // Text that Double.TryParse rejects generally fails here too, throwing
                            // a FormatException.
                            yValues[iCounter] += Convert.ToInt32(yData[iCounter]);
                        }
                    }
                }
            }
            else
            {
                // Each slice totals one series, and the entry numbers start at 1. For example,
                // values 3 and 4.6 in a series add up to 3 + 5 = 8.
                for (int iMaxCounter = 0; iMaxCounter < iPlotCount; iMaxCounter++)
                {
                    yValues[iMaxCounter] = 0;
                    string seriesEntry;
                    if (strXType == "P")
                    {
                        seriesEntry = PRACHECK_XAXIS_ENTRY + (iMaxCounter + 1).ToString();
                    }
                    else
                    {
                        seriesEntry = PRACHECK_YAXIS_ENTRY + (iMaxCounter + 1).ToString();
                    }
                    strSeries = PracCheckIni.ReadString(seriesEntry);
                    string[] yData = Regex.Split(strSeries, pattern);

                    // The inner loop runs to PlotCount, not iPlotCount, so every series list needs
                    // at least PlotCount values or indexing yData throws.
                    for (iCounter = 0; iCounter < PlotCount; iCounter++)
                    {
                        if (yData[iCounter] != null)
                        {
                            double dValue = 0.0;
                            if (Double.TryParse(yData[iCounter], out dValue))
                            {
                                yValues[iMaxCounter] += Convert.ToInt32(dValue);
                            }
                            else
                            {
                                yValues[iMaxCounter] += Convert.ToInt32(yData[iCounter]);
                            }
                        }
                    }
                }
            }


            // The series takes its name from the first slice name and a single base color from the
            // palette's first slot; index-based X values keep the slices in list order.
            Series mainSeries = new Series
            {
                Name = xValues[0],
                Color = mycolorSet[0],
                IsVisibleInLegend = true,
                IsXValueIndexed = true,
                ChartType = MyChartType,
                BorderWidth = 2,
                ShadowOffset = 2,
            };

            // Style codes "2" and "3" pick a drawing variant for each of these chart types; any
            // other code keeps the default look.
            if (MyChartType == SeriesChartType.Pie)
            {
                if (strStyle == "2")
                {
                    mainSeries.CustomProperties = "PieDrawingStyle=SoftEdge";
                }
                else if (strStyle == "3")
                {
                    mainSeries.CustomProperties = "PieDrawingStyle=Concave";
                }
            }
            else if (MyChartType == SeriesChartType.Pyramid)
            {
                if (strStyle == "2")
                {
                    // These pyramid base shapes are 3D drawing styles, so 3D is turned on here
                    // even when the 3D entry was not "Y".
                    ChartArea ca = PracChart.ChartAreas[0];
                    ca.Area3DStyle.Enable3D = true;
                    ca.Area3DStyle.WallWidth = 0;

                   mainSeries.CustomProperties = "Pyramid3DDrawingStyle=SquareBase";
                }
                else if (strStyle == "3")
                {
                    ChartArea ca = PracChart.ChartAreas[0];
                    ca.Area3DStyle.Enable3D = true;
                    ca.Area3DStyle.WallWidth = 0;

                    mainSeries.CustomProperties = "Pyramid3DDrawingStyle=CircularBase";
                }
            }
            else if (MyChartType == SeriesChartType.Funnel)
            {
                if (strStyle == "2")
                {
                    mainSeries.CustomProperties = "FunnelStyle=YIsHeight";
                }
                else if (strStyle == "3")
                {
                    mainSeries.CustomProperties = "FunnelStyle=YIsWidth";
                }
            }

            // Each slice is labeled with its share of the total, and the legend lists the X
            // values, which are the slice names.
            mainSeries.Label = "#PERCENT(#VALY)";


            mainSeries["LabelStyle"] = "Bottom";
            mainSeries.LabelForeColor = Color.White;
            mainSeries.LegendText = "#VALX";

            PracChart.Series.Add(mainSeries);
            // Binds slice names to values by position, so xValues[i] is labeled with yValues[i].
            PracChart.Series[0].Points.DataBindXY(xValues, new[] { yValues });
        }

        //----------------------------------------------------------------------
  
        private void LoadColumnTypeGraph()
        {
            // Adds one series per MaxCount. Each series is named from the MainSeries list, reads
            // its values from XSeries{n} or YSeries{n}, and gets a palette color chosen by
            // cycling.
            int iMaxCounter = 0;
            int iCounter = 0;

            // Write each X-value with Y-value into the Series object.
            string strSeries = PracCheckIni.ReadString(PRACHECK_MAINSERIES_ENTRY);
            int iMaxCount = PracCheckIni.ReadInteger(PRACHECK_MAXCOUNT);
            // MainSeries must hold at least MaxCount names, because xValues is indexed by the
            // series number.
            string[] xValues = Regex.Split(strSeries, pattern);

            // Keeps the modulus used for the series color nonzero.
            if (ColorCount == 0)
            {
                ColorCount = 1;
            }

            for (iMaxCounter = 0; iMaxCounter < iMaxCount; iMaxCounter++)
            {

                Series series = new Series
                {
                    Name = xValues[iMaxCounter],
                    Color = mycolorSet[iMaxCounter % ColorCount],
                    IsVisibleInLegend = true,
                    IsXValueIndexed = strXType == "P",
                    ChartType = MyChartType,
                    BorderWidth = 2,
                    ShadowOffset = 2
                };

                // Style codes 2 to 5 choose a column drawing style, and any other code keeps the
                // flat default.
                if (strStyle == "2")
                {
                    series.CustomProperties = "DrawingStyle=Cylinder";
                }
                else if (strStyle == "3")
                {
                    series.CustomProperties = "DrawingStyle=Emboss";
                }
                else if (strStyle == "4")
                {
                    series.CustomProperties = "DrawingStyle=LightToDark";
                }
                else if (strStyle == "5")
                {
                    series.CustomProperties = "DrawingStyle=Wedge";
                }

                string seriesEntry;
                if (strXType == "P")
                {
                    seriesEntry = PRACHECK_XAXIS_ENTRY + (iMaxCounter + 1).ToString();
                }
                else
                {
                    seriesEntry = PRACHECK_YAXIS_ENTRY + (iMaxCounter + 1).ToString();
                }

                strSeries = PracCheckIni.ReadString(seriesEntry);
                string[] yData = Regex.Split(strSeries, pattern);
                // Value labels are added only when there are at most 20 series, so charts with
                // more series are drawn without them.
                if (iMaxCount <= MAX_COLORS)
                {
                    series.Label = "#VALY";
                    series.LabelForeColor = Color.White;
                    series["LabelStyle"] = "Bottom";
                }
                for (iCounter = 0; iCounter < PlotCount; iCounter++)
                {
                    if (yData[iCounter] != null)
                    {
                        double dValue = 0.0;
                        int yValue = 0;
                        if (Double.TryParse(yData[iCounter], out dValue))
                        {
                            // With X-axis categories, points go at x = 1 to PlotCount, which lines
                            // up with the custom labels centered at c+1. Otherwise AddY lets the
                            // chart number the points itself.
                            if (strXType == "P")
                            {
                                series.Points.AddXY(iCounter + 1, dValue);
                            }
                            else
                            {
                                series.Points.AddY(dValue);
                            }
                        }
                        else
                        {
                            yValue = Convert.ToInt32(yData[iCounter]);
                            if (strXType == "P")
                            {
                                series.Points.AddXY(iCounter + 1, yValue);
                            }
                            else
                            {
                                series.Points.AddY(yValue);
                            }
                        }
                    }
                }
                // The series is added to the chart only after all its points are in place.
                PracChart.Series.Add(series);

            }
        }
        //----------------------------------------------------------------------

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            PracChart.Printing.PrintPreview();
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            // Passing true shows the printer dialog before printing.
            PracChart.Printing.Print(true);
        }

        private void PrinterSetup_Click(object sender, EventArgs e)
        {
            PracChart.Printing.PageSetup();
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "jpeg";
            sfd.Filter = "JPEG Image (.jpeg) | *.jpeg";
            sfd.RestoreDirectory = true;
            sfd.ShowDialog();
            String fileName = sfd.FileName;
            // CheckPathExists is a dialog option and not a test result. The empty-name check is
            // what skips saving when the dialog is cancelled, since a new dialog starts with no
            // file name.
            if (sfd.CheckPathExists)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    PracChart.SaveImage(fileName, ChartImageFormat.Jpeg);
                }
            }
        }

        private void ColorCombo_SelChanged(object sender, EventArgs e)
        {
            // The selected item is one of the color names listed in InitializeChart, so FromName
            // returns the matching named color.
            string color = ColorCombo.SelectedItem.ToString();
            // Try to change both chart background and legend BG
                PracChart.BackColor = Color.FromName(color);
            if (PracChart.Legends[0] != null)
            {
                PracChart.Legends[0].BackColor = Color.FromName(color);
            }
        }

        private void Chart1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void Clipboard_Click(object sender, EventArgs e)
        {
            // The chart is rendered as a BMP into memory and wrapped in a Bitmap for the
            // clipboard. The stream is left open, which a Bitmap created from a stream needs for
            // as long as it is used.
            MemoryStream ms = new MemoryStream();
            PracChart.SaveImage(ms, ImageFormat.Bmp);
            Bitmap bitmap = new Bitmap(ms);
            Clipboard.SetDataObject(bitmap);
        }
    }
}
