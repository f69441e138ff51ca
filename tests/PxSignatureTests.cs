/*
 * Tests the signature form: strokes drawn with simulated mouse events, a signature loaded as text,
 * and the image exported to and read back from base64. Mouse calls the protected mouse handlers by
 * reflection. Save subscribes to GetSigEvent and then clicks the Save button to capture the
 * arguments it raises. A signature is text with one segment per line, written as x1 y1 x2 y2.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PxSignature;
using Xunit;

public class PxSignatureTests
{
    static void Mouse(Control panel, string method, MouseButtons button, int x, int y)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(panel, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
    }

    static SigInfoEventArgs Save(PxSigFormClass sig)
    {
        SigInfoEventArgs got = null;
        // Subscribed before the click, so got holds the arguments if the event fires during
        // PerformClick and stays null otherwise.
        sig.SigFormDlg.GetSigEvent += (s, e) => got = e;
        ((Button)sig.SigFormDlg.Controls["button_Save"]).PerformClick();
        return got;
    }

    [Fact]
    public void SaveCarriesTheStrokesDrawnAndTheNameTyped()
    {
        PxSigFormClass sig = new PxSigFormClass();
        // The third argument comes back as ID, and the name given here is replaced by the one
        // typed later.
        sig.LoadForm("Old Name", "", "42", "PC", "today", "");
        sig.SetCaption("Sign here");
        sig.SigFormDlg.Show();
        Application.DoEvents();
        Control panel = sig.SigFormDlg.Controls["SignaturePanel"];
        Mouse(panel, "OnMouseDown", MouseButtons.Left, 10, 20);
        Mouse(panel, "OnMouseMove", MouseButtons.Left, 12, 23);
        // A move with no button pressed draws nothing, so the next drawn move joins on from the
        // last drawn point, 12 23, not from 50 50.
        Mouse(panel, "OnMouseMove", MouseButtons.None, 50, 50);
        Mouse(panel, "OnMouseMove", MouseButtons.Left, 30, 40);
        sig.SigFormDlg.Controls["textBox_Name"].Text = "New Name";

        SigInfoEventArgs e = Save(sig);
        sig.SigFormDlg.Close();

        Assert.Equal("Sign here", sig.SigFormDlg.Text);
        Assert.Equal("42", e.ID);
        Assert.Equal("New Name", e.Name);
        // Two segments: from the press at 10 20 to 12 23, then from 12 23 to 30 40.
        Assert.Equal("10 20 12 23\n12 23 30 40\n", e.Signature);
    }

    [Fact]
    public void ALoadedSignatureComesBackUnchangedFromSave()
    {
        string existing = "20 120 60 80\n60 80 100 120\n";
        PxSigFormClass sig = new PxSigFormClass();
        sig.LoadForm("Name", existing, "1", "PC", "today", "");
        sig.SigFormDlg.Show();
        Application.DoEvents();

        // The loaded segments are on screen: read the panel around the first segment's middle.
        Control panel = sig.SigFormDlg.Controls["SignaturePanel"];
        bool drawn = false;
        using (Bitmap shot = new Bitmap(9, 9))
        {
            using (Graphics g = Graphics.FromImage(shot))
                g.CopyFromScreen(panel.PointToScreen(new Point(36, 96)), Point.Empty, shot.Size);
            for (int x = 0; x < 9; x++)
                for (int y = 0; y < 9; y++)
                    drawn |= shot.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        SigInfoEventArgs e = Save(sig);
        sig.SigFormDlg.Close();

        Assert.True(drawn);
        // Saving without new strokes gives back the loaded text exactly.
        Assert.Equal(existing, e.Signature);
    }

    [Fact]
    public void SignatureImageRoundTripsThroughBase64()
    {
        PxSigFormClass sig = new PxSigFormClass();
        sig.SigFormDlg.Show();
        Application.DoEvents();
        Control panel = sig.SigFormDlg.Controls["SignaturePanel"];
        Mouse(panel, "OnMouseDown", MouseButtons.Left, 100, 80);
        Mouse(panel, "OnMouseMove", MouseButtons.Left, 200, 80);
        // The stroke runs along y = 80 from x = 100 to x = 200, so (150, 80) lies on it and (150,
        // 40) does not.
        string b64 = sig.SigFormDlg.SignatureImageToBase64String();
        using (Bitmap image = new Bitmap(new MemoryStream(Convert.FromBase64String(b64))))
        {
            // The image comes back in Bitmap format and at the panel's size.
            Assert.Equal(ImageFormat.Bmp, image.RawFormat);
            Assert.Equal(panel.Size, image.Size);
            // The stroke drawn, in black, and the panel's white around it.
            Assert.Equal(Color.Black.ToArgb(), image.GetPixel(150, 80).ToArgb());
            Assert.Equal(Color.White.ToArgb(), image.GetPixel(150, 40).ToArgb());
        }
        // A string that Base64StringToSignatureImage produced is read back without error, while
        // text that is not base64 throws FormatException.
        sig.SigFormDlg.Base64StringToSignatureImage(b64);
        Assert.Throws<FormatException>(() => sig.SigFormDlg.Base64StringToSignatureImage("not base64!"));
        sig.SigFormDlg.Close();
    }
}
