/*
 * Drives TalnoNor's MainForm inside the test process: each test builds the form from command-line
 * style arguments, shows it and pumps the message loop until label1 has text, then finds controls
 * and menu items by name and clicks them. Work started by a click runs on the message loop, so
 * checks that wait on it go through Pump first. Expected texts come from the application's own
 * resources, and each test's temporary folder is deleted in Dispose.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AForge.Controls;
using AForge.Video;
using TalnoNor;
using Xunit;

public class TalnoNorTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "talnonor-" + Guid.NewGuid().ToString("N"));
    static readonly ResourceManager Texts = new ResourceManager("TalnoNor.Properties.Resources", typeof(MainForm).Assembly);

    public void Dispose()
    {
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
    }

    /// <summary>
    /// Runs the message loop's part, Idle included, until the condition holds.
    /// </summary>
    static void Pump(Func<bool> until, int milliseconds = 5000)
    {
        // Polls every 10 ms and gives up silently after the limit, 500 rounds for the default 5000
        // ms, so callers assert the outcome themselves; Idle is raised by hand so its handlers run
        // between polls too.
        for (int waited = 0; !until() && waited < milliseconds; waited += 10)
        {
            Application.DoEvents();
            Application.RaiseIdle(EventArgs.Empty);
            Thread.Sleep(10);
        }
        Application.DoEvents();
    }

    static MainForm Open(params string[] args)
    {
        MainForm form = new MainForm(args);
        form.Show();
        // Text in label1 is taken as the end of the form's start-up.
        Pump(() => Control(form, "label1").Text.Length > 0);
        return form;
    }

    /// <summary>
    /// Searches nested controls too; Single throws when the name is missing or repeated.
    /// </summary>
    static Control Control(Form form, string name) { return form.Controls.Find(name, true).Single(); }

    static ToolStripMenuItem Menu(Form form, string name)
    {
        // A top-level item matches by its own name, otherwise its drop-down is searched
        // recursively; First throws when nothing matches.
        return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Select(i => i.Name == name ? i : i.DropDownItems.Find(name, true).FirstOrDefault() as ToolStripMenuItem).First(i => i != null);
    }

    static Color Mean(Bitmap image)
    {
        int r = 0, g = 0, b = 0, n = 0;
        // Samples every 8th pixel both ways, 40 by 30 = 1200 samples for 320x240; an image with no
        // pixels leaves n at 0.
        for (int x = 0; x < image.Width; x += 8)
            for (int y = 0; y < image.Height; y += 8, n++)
            {
                Color c = image.GetPixel(x, y);
                r += c.R; g += c.G; b += c.B;
            }
        return Color.FromArgb(r / n, g / n, b / n);
    }

    [Fact]
    public void SnapKeepsTheLastFrameAtTheChosenResolutionAndReturnSavesItAsJpeg()
    {
        string photo = Path.Combine(dir, "1001", "photo.jpg");
        MainForm form = Open("Host", "0", "1001", photo);
        Menu(form, "resolutionToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "320x240").PerformClick();
        IVideoSource source = ((VideoSourcePlayer)Control(form, "videoSourcePlayer")).VideoSource;
        int frames = 0;
        Bitmap last = null;
        source.NewFrame += (s, e) => { frames++; last = (Bitmap)e.Frame.Clone(); };
        Pump(() => frames >= 2);

        ((Button)Control(form, "btnStart")).PerformClick();
        int snapped = frames;
        // After 300 ms, frames must still equal the count taken at the click, showing the snap
        // stopped the source.
        Pump(() => false, 300);

        Assert.True(snapped >= 2);
        Assert.Equal(snapped, frames);
        Assert.False(source.IsRunning);
        Assert.Equal(Texts.GetString("Start"), Control(form, "btnStart").Text);
        ((Button)Control(form, "btnReturn")).PerformClick();
        Pump(() => !form.Visible);

        Assert.False(form.Visible);
        using (Bitmap saved = new Bitmap(photo))
        {
            Assert.Equal(new Size(320, 240), saved.Size);
            // Only red and blue are compared, each allowed to differ by up to 6 from the last
            // frame's mean.
            Color want = Mean(last), got = Mean(saved);
            Assert.InRange(got.R - want.R, -6, 6);
            Assert.InRange(got.B - want.B, -6, 6);
        }
    }

    [Fact]
    public void ReturnWithoutTheFourArgumentsReportsTheSaveError()
    {
        MainForm form = Open();
        ((Button)Control(form, "btnStart")).PerformClick();
        string caption = null;
        // The box shown during the return click runs its own modal loop, so this timer still
        // ticks, records the caption and closes the box to let PerformClick return.
        var closer = new System.Windows.Forms.Timer { Interval = 100 };
        closer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box == null) return;
            caption = box.Text;
            box.Close();
        };
        closer.Start();
        ((Button)Control(form, "btnReturn")).PerformClick();
        closer.Stop();

        Assert.Equal(Texts.GetString("ErrorCaption1"), caption);
        Assert.True(form.Visible);
        form.Close();
    }

    [Fact]
    public void WithNoCameraTheFormSaysSoAndDisablesStartAndTheMenus()
    {
        // Cleared in finally so it does not reach later tests in the same process.
        Environment.SetEnvironmentVariable("AFORGE_CAMERAS", "0");
        try
        {
            MainForm form = Open();
            Assert.Equal(Texts.GetString("NoDevice"), Control(form, "label1").Text);
            Assert.False(Control(form, "btnReturn").Enabled);
            Assert.False(Control(form, "btnStart").Enabled);
            Assert.False(Menu(form, "devicesToolStripMenuItem").Enabled);
            Assert.False(Menu(form, "propertiyToolStripMenuItem").Enabled);
            Assert.False(Menu(form, "toolStripDeviceProperties").Enabled);
            form.Close();
        }
        finally
        {
            Environment.SetEnvironmentVariable("AFORGE_CAMERAS", null);
        }
    }

    [Fact]
    public void AChosenFrameRateIsSavedForTheNextStart()
    {
        MainForm form = Open();
        ToolStripMenuItem choice = Menu(form, "framerateToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().First(i => !i.Checked);
        choice.PerformClick();
        form.Close();

        // Passing true lets Activator use the Settings constructor even though it is not public.
        var settings = (SettingsBase)Activator.CreateInstance(typeof(MainForm).Assembly.GetType("TalnoNor.Properties.Settings"), true);
        Assert.Equal(choice.Tag, settings["FrameRate"]);
        MainForm next = Open();
        // Tag is an object, so Equals compares values where == would compare references.
        Assert.True(Menu(next, "framerateToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Checked).Tag.Equals(choice.Tag));
        next.Close();
    }
}
