/*
 * Drives the chart form through the INI file it reads at start-up, then inspects the chart it
 * built. Open writes a [PRACCHECK] section beside the executable, shows a new form and pumps
 * messages, and the form is expected to delete that file once it has read it. The tests cover
 * series and colours for a column chart, pie slices, saving to JPEG and the background colour
 * combo.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

public class PracCheckGraphTests
{
    static readonly string IniPath = Path.Combine(Application.StartupPath, "praccheck.ini");

    /// <summary>
    /// Each series has three points with month labels, and there are two named series with one
    /// XSeries line each; the labels mix their comma spacing, which parsing must accept.
    /// </summary>
    const string TwoSeries = "PlotCount=3\nXType=P\nXAxisLabels=\"Jan\", \"Feb\",\"Mar\"\nMainSeries=\"Dr. Roy\",\"Dr. Chen\"\nMaxCount=2\n" +
        "XSeries1=\"12\",\"18\",\"9.5\"\nXSeries2=\"7\",\"11\",\"15\"\n";

    static PracCheckGraph.PracCheckGraph Open(string settings)
    {
        File.WriteAllText(IniPath, "[PRACCHECK]\n" + settings);
        var form = new PracCheckGraph.PracCheckGraph();
        form.Show();
        Application.DoEvents();
        return form;
    }

    static Chart ChartOf(Form form) { return (Chart)form.Controls["PracChart"]; }

    [Fact]
    public void ColumnIniGivesOneSeriesPerDoctorWithTheLabelsAndColoursAskedFor()
    {
        // Code 01 at palette position 11 (Red), code 02 at position 1 (Green).
        string colors = string.Concat(Enumerable.Range(0, 20).Select(i => i == 11 ? "01" : i == 1 ? "02" : "00"));
        // Twenty two-digit slots are joined into SetColors, and every slot except positions 1 and
        // 11 holds 00.
        var form = Open("Title=Patients\nGraphType=C\nSetColors=" + colors + "\n" + TwoSeries);
        Chart chart = ChartOf(form);

        Assert.False(File.Exists(IniPath));
        Assert.Equal(new[] { "Dr. Roy", "Dr. Chen" }, chart.Series.Select(s => s.Name));
        Assert.Equal(new[] { Color.Red, Color.Green }, chart.Series.Select(s => s.Color));
        Assert.All(chart.Series, s => Assert.Equal(SeriesChartType.Column, s.ChartType));
        Assert.Equal(new[] { 12, 18, 9.5 }, chart.Series[0].Points.Select(p => p.YValues[0]));
        // X values are the 1-based point positions; the month names appear instead as custom
        // labels on the X axis.
        Assert.Equal(new[] { 1.0, 2, 3 }, chart.Series[1].Points.Select(p => p.XValue));
        Assert.Equal(new[] { "Jan", "Feb", "Mar" }, chart.ChartAreas[0].AxisX.CustomLabels.Select(l => l.Text));
        Assert.Equal("Patients", chart.Titles[0].Text);
        form.Close();
    }

    [Fact]
    public void PieGivesASlicePerCategoryForOneSeriesAndASumPerSeriesForSeveral()
    {
        // A single series gives one slice per category, labelled with its month.
        var form = Open("GraphType=P\nPlotCount=3\nXType=P\nXAxisLabels=\"Jan\",\"Feb\",\"Mar\"\nMaxCount=1\nXSeries1=\"4\",\"5\",\"2.5\"\n");
        Series one = ChartOf(form).Series.Single();
        form.Close();
        Assert.Equal(SeriesChartType.Pie, one.ChartType);
        Assert.Equal(new[] { "Jan", "Feb", "Mar" }, one.Points.Select(p => p.AxisLabel));
        // The expected values round halves to even: 2.5 gives 2 here and 9.5 gives 10 in the sums
        // below, while the column test keeps 9.5 as it is.
        Assert.Equal(new[] { 4.0, 5, 2 }, one.Points.Select(p => p.YValues[0]));

        form = Open("GraphType=P\n" + TwoSeries);
        // With two series the pie is still a single series, with one slice per named series
        // holding the sum of that series' values.
        Series sums = ChartOf(form).Series.Single();
        form.Close();
        Assert.Equal(new[] { "Dr. Roy", "Dr. Chen" }, sums.Points.Select(p => p.AxisLabel));
        Assert.Equal(new[] { 12 + 18 + 10.0, 7 + 11 + 15 }, sums.Points.Select(p => p.YValues[0]));
    }

    [Fact]
    public void SaveAsWritesAJpegOfTheChart()
    {
        var form = Open("GraphType=L\n" + TwoSeries);
        string jpeg = Path.Combine(Path.GetTempPath(), "chart-" + Guid.NewGuid().ToString("N") + ".jpeg");
        // Fills in the save dialog once it is open, as a user would.
        Timer timer = new Timer { Interval = 200 };
        // The timer ticks on the UI thread while the modal save dialog runs its own message loop,
        // so this handler can fill in the dialog and confirm it.
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form);
            // Ticks before the dialog opens do nothing; the timer stops at the first tick that
            // finds the dialog, so the dialog is filled only once.
            if (dialog == null)
                return;
            timer.Stop();
            // The enabled, visible, editable drop-down combo is taken as the file name box.
            Control name = Descendants(dialog).First(c => c is ComboBox && c.Enabled && c.Visible && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = jpeg;
            // The & mnemonic marker is removed before the button text is compared.
            Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
        };
        timer.Start();
        ((ToolStrip)form.Controls["toolStrip1"]).Items["SaveAs"].PerformClick();
        // The click returns only once the dialog has closed, so the file exists here; the saved
        // image must match the chart's size.
        Size size = ChartOf(form).Size;
        form.Close();

        using (Image image = Image.FromFile(jpeg))
        {
            Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
            Assert.Equal(size, image.Size);
        }
        File.Delete(jpeg);
    }

    [Fact]
    public void BackgroundComboSetsTheChartAndLegendColour()
    {
        var form = Open(TwoSeries);
        ((ToolStripComboBox)((ToolStrip)form.Controls["toolStrip1"]).Items["ColorCombo"]).SelectedItem = "Transparent";
        Chart chart = ChartOf(form);
        form.Close();
        // The chart is read after Close; choosing Transparent is expected to colour both the chart
        // and its legend.
        Assert.Equal(Color.Transparent, chart.BackColor);
        Assert.Equal(Color.Transparent, chart.Legends[0].BackColor);
    }

    static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            // Yields each control before its own descendants, depth-first.
            foreach (Control grandchild in Descendants(child))
                yield return grandchild;
        }
    }
}
