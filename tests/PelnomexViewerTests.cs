/*
 * Hosts each viewer tab page in a real, shown window and checks what it renders or holds. Show
 * lays a page out through BeginTabLayOut, AddItem and EndTabLayOut, docks it in the host and pumps
 * messages. Find walks the control tree by type name or control name, which lets the tests reach
 * child controls the pages do not expose. Drawn reads pixels off the screen, so the host must be
 * visible and uncovered for those asserts to hold.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelnomex.Controls.Imaging;
using Pelnomex.Controls.TabControl;
using Xunit;

/// <summary>
/// The viewer tab pages, laid out and filled as their host does, in a window.
/// </summary>
public class PelnomexViewerTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Shown in the constructor and closed in Dispose; each test adds its pages to this one window.
    /// </summary>
    readonly Form host = new Form { Width = 700, Height = 600 };

    public PelnomexViewerTests()
    {
        Directory.CreateDirectory(dir);
        host.Show();
    }

    public void Dispose()
    {
        host.Close();
        Directory.Delete(dir, true);
    }

    T Show<T>(T page, params object[] items) where T : BaseTabPage
    {
        page.BeginTabLayOut();
        foreach (object item in items)
            page.AddItem(item, true);
        page.EndTabLayOut();
        page.Dock = DockStyle.Fill;
        host.Controls.Add(page);
        // Lets the page handle its layout and paint messages before the test reads from it.
        Application.DoEvents();
        return page;
    }

    static Control Find(Control parent, string typeOrName)
    {
        // Searches depth-first in child order: a child whose type name or Name matches wins over
        // its own descendants, and earlier siblings' subtrees are searched before later siblings;
        // gives null when nothing matches.
        return parent.Controls.Cast<Control>().Select(c => c.GetType().Name == typeOrName || c.Name == typeOrName ? c : Find(c, typeOrName)).FirstOrDefault(c => c != null);
    }

    static Bitmap Filled(int width, int height, Color color)
    {
        Bitmap bitmap = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(color);
        return bitmap;
    }

    /// <summary>
    /// The colour the zoom box's picture box shows on screen at 10, 10.
    /// </summary>
    static int Drawn(ZoomPictureBox box)
    {
        Control picture = Find(box, "PictureBox");
        // Refresh paints synchronously, so the screen shows the current image before the pixel is
        // copied.
        picture.Refresh();
        using (Bitmap drawn = new Bitmap(1, 1))
        {
            using (Graphics g = Graphics.FromImage(drawn))
                g.CopyFromScreen(picture.PointToScreen(new Point(10, 10)), Point.Empty, drawn.Size);
            return drawn.GetPixel(0, 0).ToArgb();
        }
    }

    [Fact]
    public void ATwoPageTiffShowsBothPagesAndTheTrackerFollowsTheZoom()
    {
        // Two pages, 40 x 30, red then blue.
        string tiff = Path.Combine(Programs.Repo, "tests", "data", "two-pages.tif");
        TiffTabPage page = Show(new TiffTabPage(host.ClientSize), tiff);
        ZoomPictureBox box = (ZoomPictureBox)Find(page, "ZoomPictureBox");

        Assert.Equal("Page 1 of 2", Find(page, "lblPage").Text);
        // Page 1 is red and page 2 blue, so after Next the label and the drawn image are both
        // expected to change.
        Assert.Equal(Color.Red.ToArgb(), Drawn(box));
        ((Button)Find(page, "btnNext")).PerformClick();
        Assert.Equal("Page 2 of 2", Find(page, "lblPage").Text);
        Assert.Equal(Color.Blue.ToArgb(), Drawn(box));

        Control tracker = Find(box, "PictureTracker");
        ((Button)Find(tracker, "zoomInButton")).PerformClick();
        Assert.Equal(125, box.ZoomRate);
        Assert.Equal(125, tracker.GetType().GetProperty("ZoomRate").GetValue(tracker, null));
    }

    [Fact]
    public void TextAndRichTextFilesShowTheirTextReadOnly()
    {
        string text = Path.Combine(dir, "notes.txt"), rich = Path.Combine(dir, "letter.rtf"), utf8 = Path.Combine(dir, "visit.txt");
        File.WriteAllText(text, "Plain notes");
        File.WriteAllText(rich, @"{\rtf1\ansi {\b Bold} letter}");
        // The file is written as UTF-8 with a byte-order mark; the accents must survive and the
        // mark must not appear in the text.
        File.WriteAllText(utf8, "Café crème\nligne 2", new System.Text.UTF8Encoding(true));
        var expected = new System.Collections.Generic.Dictionary<string, string> { { text, "Plain notes" }, { rich, "Bold letter" }, { utf8, "Café crème\nligne 2" } };

        foreach (string file in expected.Keys)
        {
            TextTabPage page = Show(new TextTabPage(host.ClientSize), file);
            RichTextBox box = (RichTextBox)Find(page, "kryptonRichTextBox1");
            KeyEventArgs key = new KeyEventArgs(Keys.A);
            // OnKeyDown is protected, so it is called by reflection; the page is expected to set
            // SuppressKeyPress, which keeps typing out of the box.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { key });

            // Trim allows for a trailing line break, and the RTF control words are expected to be
            // gone, leaving only the text.
            Assert.Equal(expected[file], box.Text.Trim());
            Assert.True(key.SuppressKeyPress);
            // Removing the page leaves the host holding one page per file.
            host.Controls.Remove(page);
        }
    }

    [Fact]
    public void ThumbnailsAndTheirFitKeepTheAspectRatio()
    {
        Type util = typeof(ZoomPictureBox).Assembly.GetType("Pelnomex.Controls.Imaging.Util");
        using (Bitmap wide = Filled(400, 100, Color.Green))
        {
            // CreateThumbnail(wide, 50) is expected to give a height of 50 with the width kept in
            // ratio: 400 x 100 scaled by 0.5 gives 200 x 50.
            Image thumbnail = (Image)util.GetMethod("CreateThumbnail").Invoke(null, new object[] { wide, 50 });
            // With true, 400 x 100 shrinks by 0.5 to fit 200 x 200 and is centred vertically: y =
            // 10 + (200 - 50) / 2 = 85.
            Rectangle fit = (Rectangle)util.GetMethod("ScaleToFit").Invoke(null, new object[] { wide, new Rectangle(10, 10, 200, 200), true });
            // With false the size is kept and centred in 800 x 800: x = (800 - 400) / 2 = 200 and
            // y = (800 - 100) / 2 = 350.
            Rectangle kept = (Rectangle)util.GetMethod("ScaleToFit").Invoke(null, new object[] { wide, new Rectangle(0, 0, 800, 800), false });

            Assert.Equal(new Size(200, 50), thumbnail.Size);
            Assert.Equal(new Rectangle(10, 85, 200, 50), fit);
            Assert.Equal(new Rectangle(200, 350, 400, 100), kept);
        }
    }

    [Fact]
    public void AThumbnailIsListedForEachImageAddedAndRemovedAgain()
    {
        ThumbnailPage page = Show(new ThumbnailPage(host.ClientSize));
        // The first name begins with the second, which the page must not take for it.
        foreach (string name in new[] { "a.tiff", "a.tif", "b.jpg" })
        {
            Bitmap thumb = Filled(100, 100, Color.Gray);
            thumb.Tag = name;
            // Each thumbnail carries its file name in Tag, and the list shows that name as the
            // item text.
            page.AddItemEx(thumb, false, "tip " + name);
        }

        Assert.Equal(new[] { "a.tiff", "a.tif", "b.jpg" }, page.listview.Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.True(page.ContainsItem("b.jpg"));
        // Only whole names match, so "a" finds nothing.
        Assert.False(page.ContainsItem("a"));
        // Renaming keeps the item's position, so c.tif takes the second slot.
        page.RenameItemEx("a.tif", "c.tif", "tip c.tif");
        page.RemoveItem("b.jpg");
        Assert.Equal(new[] { "a.tiff", "c.tif" }, page.listview.Items.Cast<ListViewItem>().Select(i => i.Text));
        // Removing c.tif must leave a.tiff in place, even though one name begins with the other.
        page.RemoveItem("c.tif");
        Assert.Equal(new[] { "a.tiff" }, page.listview.Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal(1, page.ObjectCount);
    }

    [Fact]
    public void MediaAndDocumentPagesTakeAnItemClearAndTakeAnother()
    {
        WindowsMediaPage media = Show(new WindowsMediaPage(host.ClientSize), "/data/one.mp3");
        DocumentTabPage document = Show(new DocumentTabPage(host.ClientSize), "/data/one.pdf");
        Control player = Find(media, "axWindowsMediaPlayer1"), browser = Find(document, "AxWebBrowser");
        // Each page is expected to show the current item's path as its inner control's Text;
        // ClearItem empties it.
        Assert.Equal("/data/one.mp3", player.Text);
        Assert.Equal("/data/one.pdf", browser.Text);

        media.ClearItem();
        document.ClearItem();
        Assert.Equal("", player.Text);
        // After ClearItem, a page takes a new item without another layout pass.
        media.AddItem("/data/two.mp3", true);
        document.AddItem("/data/two.html", true);

        Assert.Equal("/data/two.mp3", player.Text);
        Assert.Equal("/data/two.html", browser.Text);
    }
}
