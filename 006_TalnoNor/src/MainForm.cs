/*
 * Hosts a webcam preview window that another program starts with four arguments; the user freezes
 * a frame, it is written as a JPEG to the given path, and the calling window is notified. After
 * the form loads, an idle callback fills the resolution, frame-rate and device menus and opens the
 * first capture device through CreateWebCam, which starts the live preview. Each frame from the
 * device replaces CachedImage, and SavePicture writes whichever frame was cached last. The mode
 * field drives btnStart_Click: in Start the next click begins the preview, and in Snap it freezes
 * it. Changing device, resolution or frame rate stops the current device, sets mode to Start and
 * builds a new one.
 */
using AForge.Video.DirectShow;
using Pelnomex.Utils;
using Pelnomex.Utils.win32API;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TalnoNor.Properties;
using System.IO;
using ComponentFactory.Krypton.Toolkit;
using System.Threading;

namespace TalnoNor
{
    public partial class MainForm : KryptonForm
    {
        //
        // eszköz
        //
        private CaptureDeviceClass webcam;
        //
        // kamerák
        //
        private FilterInfo VideoSource;
        //
        // képtároló
        //
        private Image CachedImage = new Bitmap(640, 480);
        //
        // kezelő mód
        //
        private Mode mode = Mode.Start;
        /// <summary>
        /// This is the same object as Properties.Settings.Default; the frame-rate handler saves
        /// through it, and CreateWebCam reads the saved value back through
        /// Properties.Settings.Default.
        /// </summary>
        private Properties.Settings settings = Properties.Settings.Default;

        /// <summary>
        /// Arguments are read only when exactly four are given: class name, frontend window handle,
        /// patient id and output file path. Any other count leaves all four properties at their
        /// defaults, so FrontendHwnd is 0 and FullFileName is null.
        /// </summary>
        public MainForm(string[] args)
        {
            InitializeComponent();
            KryptonManager kDockingManager = new KryptonManager();
            kDockingManager.GlobalPaletteMode = PaletteModeManager.ProfessionalSystem;
            // Stops WinForms from throwing when a control is set from a thread other than the one
            // that created it; WebcamFrameRecieved writes label1.Text from the device's frame
            // event.
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {
                if (args.Length > 0)
                {
                    if (args.Length == 4)
                    {
                        ClassName = args[0].Trim();
                        // A non-numeric handle throws here and the empty catch swallows it. For
                        // example, args {"A", "x1", "7", "img.jpg"} leave ClassName as "A",
                        // FrontendHwnd at 0, and PatientId and FullFileName null.
                        FrontendHwnd = int.Parse(args[1]);
                        PatientId = args[2];
                        FullFileName = args[3].Trim();
                    }
                }
            }
            catch 
            { 
                //
                // a feltételből adódó hibákat kiszűrjük...
                //
            }
        }

        /// <summary>
        /// Works like the other constructor, but takes the palette mode from the KryptonManager
        /// passed in instead of using ProfessionalSystem.
        /// </summary>
        public MainForm(ref KryptonManager kman, string[] args)
        {
            InitializeComponent();
            KryptonManager kDockingManager = new KryptonManager();
            kDockingManager.GlobalPaletteMode = kman.GlobalPaletteMode;
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {
                if (args.Length > 0)
                {
                    if (args.Length == 4)
                    {
                        ClassName = args[0].Trim();
                        FrontendHwnd = int.Parse(args[1]);
                        PatientId = args[2];
                        FullFileName = args[3].Trim();
                    }
                }
            }
            catch
            {
                //
                // a feltételből adódó hibákat kiszűrjük...
                //
            }
        }

        #region VIRTUAL_FUNTIONS

        protected override void OnLoad(EventArgs e)
        {
            // The window position and frame rate come from saved settings. Framerate is read only
            // here and decides which frame-rate menu item starts checked.
            Location = Properties.Settings.Default.FormPos;
            Framerate = Properties.Settings.Default.FrameRate;
            base.OnLoad(e);
            // Device setup is put off until the message loop first goes idle, after the load has
            // finished.
            Application.Idle += OnLoaded;
        }

        #endregion

        #region EVENT_FUNCTION

        private void OnLoaded(object sender, EventArgs args)
        {
            // Idle fires again and again, so the handler unsubscribes first and the setup below
            // runs only once.
            Application.Idle -= OnLoaded;
            //
            // visszajelzés elindultunk, aktív formként mutatkozunk
            //
            Win32Api.SendMessage(FrontendHwnd, 4663, 0, (int)this.Handle);
            GetResolutions();
            GetFrameRates();
            //
            // webkamerák keresése...
            //
            GetCaptureDevices();
        }

        #endregion

        #region FUNCTION

        /// <summary>
        /// felbontások feltöltése
        /// </summary>
        private void GetResolutions()
        {
            // An instance is created and dropped before the static ResolutionList is read.
            new ResolutionClass();
            ResolutionClass.ResolutionList.ForEach(r => 
                {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = r.ToString();
                // The click handler reads the ResolutionClass back from Tag and makes it the
                // default.
                item.Tag = r;
                item.CheckOnClick = true;
                item.Click += ResolutionToolStripMenuItem_Click;
                //
                // alapból van választva?
                //
                if (r.IsDefaultResolution())
                {
                    item.Checked = true;
                }
                    resolutionToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { item });
                });
        }

        /// <summary>
        /// képkockák feltöltése
        /// </summary>
        private void GetFrameRates()
        {
            // Offers 20 rates: 5, 10, and so on up to 100. A saved rate that is not a multiple of
            // 5, such as 12, leaves no item checked.
            for (int i = 5; i < 101; i += 5)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = i.ToString();
                item.Tag = i;
                item.CheckOnClick = true;
                item.Click += FrameRateToolStripMenuItem_Click;
                //
                // alapból van választva?
                //
                if (i == Framerate)
                {
                    item.Checked = true;
                }
                framerateToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { item });
            }
        }

        /// <summary>
        /// betöltött eszközök átmásolása...
        /// </summary>
        private void GetCaptureDevices()
        {
            CaptureDeviceList cdl = new CaptureDeviceList();
            //
            // nincs csatlakoztatva eszköz...
            //
            if (cdl.Camlist.Count == 0)
            {
                // With no device, the device-dependent menus and the return button are disabled
                // and webcam stays null, which is why the closing handlers check it before
                // stopping.
                label1.Text = Resources.NoDevice;
                videoSourcePlayer.BackgroundImage = Resources.noCamera;
                btnReturn.Enabled = false;
                propertiyToolStripMenuItem.Enabled = false;
                toolStripDeviceProperties.Enabled = false;
                devicesToolStripMenuItem.Enabled = false;
                return;
            }
            else
            {
                videoSourcePlayer.BackgroundImage = Resources.CameraBack;
            }
            //
            // menüelemek
            //
            cdl.Camlist.ForEach(fi => 
                { 
                    ToolStripMenuItem tsmi = new ToolStripMenuItem();
                    tsmi.Text = fi.Name;
                    // Tag holds the FilterInfo that WebCamToolStripMenuItem_Click later passes to
                    // CreateWebCam.
                    tsmi.Tag = fi;
                    tsmi.CheckOnClick = true;
                    tsmi.Click += WebCamToolStripMenuItem_Click;
                    devicesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { tsmi });
                });
            //
            // szöveges hivatkozás is a legelső elem neve alapján...
            //
            foreach (ToolStripMenuItem tsmi in devicesToolStripMenuItem.DropDownItems)
            {
                // The break limits this to the first menu item, which matches the device opened
                // below.
                tsmi.Checked = true;
                break;
            }
            //
            // első elem mint elsődleges eszköz...
            //
            VideoSource = cdl.Camlist[0];
            CreateWebCam(VideoSource);

            propertiyToolStripMenuItem.Enabled = true;
            toolStripDeviceProperties.Enabled = true;
            devicesToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// webkamera eseménykezelő...
        /// </summary>
        /// <param name="sender"></param>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (webcam != null)
            {
                // Stops capture before the form goes away; FormClosed stops it again after saving
                // the position.
                webcam.StopDevice();
            }
        }

        /// <summary>
        /// bezárásnál beállítjuk még az ablakpozíciót...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stores the position so OnLoad can restore it on the next run.
            Properties.Settings.Default.FormPos = Location;
            Properties.Settings.Default.Save();
            //
            // a webkamerát teljesen probléma nélkül zárja be... frissítenünk kell a beolvasott frame-et....
            //
            if (webcam != null)
            {
                webcam.StopDevice();
            }
        }

        /// <summary>
        /// webkamera létrehozása
        /// </summary>
        /// <param name="videoDevice"></param>
        private void CreateWebCam(FilterInfo videoDevice)
        {
            // The capture size is the resolution chosen in the menu (640x480 until one is chosen).
            Size frameSize = ResolutionClass.GetDefaultResolution().ResolutionSize;
            // The previous webcam object is replaced, not stopped, here; the device, resolution
            // and frame-rate handlers stop it before they call this method.
            webcam = new CaptureDeviceClass(videoDevice, frameSize, Framerate);
            // This property is set from the saved setting, which FrameRateToolStripMenuItem_Click
            // updates, while the Framerate passed to the constructor keeps the value read in
            // OnLoad.
            webcam.FrameRate = Properties.Settings.Default.FrameRate;
            webcam.FrameRecieved += new FrameRecievedEventHandler(WebcamFrameRecieved);
            if (webcam.DeviceExist)
            {
                btnStart.Enabled = true;
                // Starts the preview through the start branch of btnStart_Click, which runs only
                // while mode is Start. The field begins as Start, and the handlers set it to Start
                // before calling.
                btnStart_Click(new object(), new EventArgs());
            }
            else
            {
                label2.Text = Resources.NoWebCamera;
                btnStart.Enabled = false;
            }
        }

        private void WebcamFrameRecieved(Bitmap framebmp)
        {
            // Runs for every frame, so label1 shows the current device name once frames arrive.
            label1.Text = string.Format("{0}", VideoSource.Name);
            // The frame is cloned because the caller keeps the bitmap it passes in. The previous
            // cached clone is released once replaced.
            Image previous = CachedImage;
            CachedImage = (Image)framebmp.Clone();
            previous.Dispose();
        }

        /// <summary>
        /// foto készítés, visszaállítás
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // When mode is Waiting, set by the menu handlers, neither branch runs and the click
            // does nothing.
            if (mode == Mode.Start)
            {
                // Lets pending UI messages be handled before the device is started.
                Application.DoEvents();
                BorderPanel.BackColor = Color.Transparent;
                label2.Text = Resources.ClickSnap;
                btnStart.Text = Resources.Snap;
                // The player is detached before the device starts and then reattached to the
                // webcam's video source.
                videoSourcePlayer.VideoSource = null;
                bool started = webcam.StartDevice();
                videoSourcePlayer.VideoSource = webcam.VideoSource;
                btnReturn.Enabled = false;
                // The start result is only written to the console; the form switches to Snap
                // either way.
                Console.WriteLine(started);
                mode = Mode.Snap;
                MenuLogic(true);
            }
            else if (mode == Mode.Snap)
            {
                // Stopping the device leaves CachedImage holding the last frame received, and that
                // frame is what SavePicture writes.
                if (webcam.IsRunning)
                {
                    webcam.StopDevice();
                    label2.Text = Resources.ClickStart;
                    btnStart.Text = Resources.Start;
                    btnReturn.Enabled = true;
                    mode = Mode.Start;
                    // A blue border marks a frozen picture; the start branch sets it back to
                    // transparent.
                    BorderPanel.BackColor = Color.DodgerBlue;
                    // The device menu and the resolution/frame-rate menu are enabled only while
                    // the preview is live.
                    MenuLogic(false);
                }
            }
        }

        /// <summary>
        /// menükezelés, gombkezelés...
        /// </summary>
        /// <param name="enabled"></param>
        private void MenuLogic(bool enabled)
        {
            devicesToolStripMenuItem.Enabled = enabled;
            propertiyToolStripMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// kép mentése a háttérbe
        /// </summary>
        /// <returns></returns>
        private bool SavePicture()
        {
            // A null FullFileName, as when the program gets no arguments, gives a null directory
            // name and makes CreateDirectory throw, so the catch shows the error box and returns
            // false.
            try
            {
                //
                // létre kell hozni az útvonalat
                //
                if (!Directory.Exists(Path.GetDirectoryName(FullFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(FullFileName));
                //
                // a clone azért kell mert lockolva van valahogy...
                //
                Bitmap newImage = (Bitmap)CachedImage.Clone();
                // The file is always written as JPEG, whatever extension FullFileName has.
                newImage.Save(FullFileName, ImageFormat.Jpeg);
                return true;
            }
            catch
            {
                MessageBox.Show(Resources.ImageSaveError, Resources.ErrorCaption1, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// visszaküldjük nyilvánvalóan a képet és a kezelést...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {

            // With a device, the form closes and notifies the caller only after a successful save;
            // a failed save keeps it open. Without a device it closes without sending the message.
            if (webcam.DeviceExist)
            {
                if (SavePicture())
                {
                    //
                    // visszaküldjük kilépünk
                    //
                    Win32Api.SendMessage(FrontendHwnd, 4663, 1, 0);
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// tulajdonságok betöltése
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripDeviceProperties_Click(object sender, EventArgs e)
        {
            if (webcam.DeviceExist)
            {
                // The form handle is given as the owner of the device's property dialog.
                webcam.DisplayPropertyPage(base.Handle);
            }
            else
            {
                MessageBox.Show(Resources.ErrorMsg1, Resources.Properties, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// With only one device this returns at once. Otherwise it stops the current capture, waits
        /// for the video source to end, checks only the clicked item and builds a new webcam for
        /// the FilterInfo in its Tag.
        /// </summary>
        private void WebCamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // egyetlen van a nem kellene elkészítést megcsinálni
            //
            if (devicesToolStripMenuItem.DropDownItems.Count < 2)
                return;
            mode = Mode.Waiting;
            label2.Text = Resources.ChangeDevice;
            // Refresh repaints the label now, because the stop and wait below block the UI thread.
            label2.Refresh();
            //
            // Ha van várólista...
            //
            webcam.VideoSource.SignalToStop();
            webcam.VideoSource.WaitForStop();
            webcam.StopDevice();
            //
            // jelenlegit elkészítjük
            //
            foreach (ToolStripMenuItem tsmi in devicesToolStripMenuItem.DropDownItems)
            {
                tsmi.Checked = false;
            }
            ToolStripMenuItem ci = (ToolStripMenuItem)sender;
            ci.Checked = true;
            VideoSource = (FilterInfo)ci.Tag;
            label1.Text = VideoSource.Name;
            label1.Refresh();
            webcam.StopDevice();
            // Short pause before the new device is opened.
            Thread.Sleep(50);
            CreateWebCam(VideoSource);
            // CreateWebCam has already run btnStart_Click and set mode to Snap, so resetting it to
            // Start makes this call run the start branch again.
            mode = Mode.Start;
            btnStart_Click(sender, e);

        }

        /// <summary>
        /// új felbontás beállítása
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mode = Mode.Waiting;
            label2.Text = Resources.ChangeResolution;
            label2.Refresh();
            ToolStripMenuItem ci = (ToolStripMenuItem)sender;
            // This becomes the size that CreateWebCam reads through GetDefaultResolution below.
            ResolutionClass.SetDefaultResolution((ResolutionClass)ci.Tag);
            //
            // menüelem mindbe visszarakjuk
            //
            foreach (ToolStripMenuItem tsmi in resolutionToolStripMenuItem.DropDownItems)
            {
                tsmi.Checked = false;
            }
            ci.Checked = true;
            //
            // megállítjuk a készüléket
            //
            webcam.VideoSource.SignalToStop();
            webcam.VideoSource.WaitForStop();
            webcam.StopDevice();
            // Start lets the click inside CreateWebCam restart the preview at the new size.
            mode = Mode.Start;
            CreateWebCam(VideoSource);
        }

        /// <summary>
        /// framerate állítás...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameRateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mode = Mode.Waiting;
            label2.Text = Resources.ChangeFrameRate;
            label2.Refresh();
            ToolStripMenuItem ci = (ToolStripMenuItem)sender;
            // Saved so that CreateWebCam sets the new rate on the rebuilt device and the choice
            // lasts across runs.
            settings.FrameRate = (int)ci.Tag;
            settings.Save();
            //
            // menüelem mindbe visszarakjuk
            //
            foreach (ToolStripMenuItem tsmi in framerateToolStripMenuItem.DropDownItems)
            {
                tsmi.Checked = false;
            }
            ci.Checked = true;
            //
            // megállítjuk a készüléket
            //
            webcam.VideoSource.SignalToStop();
            webcam.VideoSource.WaitForStop();
            webcam.StopDevice();
            mode = Mode.Start;
            CreateWebCam(VideoSource);
        }

        #endregion

        #region PROPERTIES

        public string ClassName
        {
            get;
            set;
        }

        /// <summary>
        /// Output path for SavePicture; null when four arguments were not given or when the handle
        /// argument failed to parse.
        /// </summary>
        public string FullFileName
        {
            get;
            set;
        }

        /// <summary>
        /// páciens id
        /// </summary>
        public string PatientId
        {
            get;
            set;
        }

        /// <summary>
        /// legfelső ablak handle-ja azaz ha itt zárjuk be akkor zárjuk be... összeköttetésben ami ő a legelső ablak-ban van létrehozva!
        /// </summary>
        public int FrontendHwnd
        {
            get;
            set;
        }

        /// <summary>
        /// Set only in OnLoad; the frame-rate menu changes the saved setting, not this value.
        /// </summary>
        private int Framerate
        {
            get;
            set;
        }
        #endregion

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing runs Form1_FormClosing and Form1_FormClosed, which stop the device and save
            // the window position.
            Close();
        }

        private void aboutPhotoCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutBox = new AboutBox1();
            // TopMost keeps the box from being hidden behind this form, which is TopMost too.
            aboutBox.TopMost = true;
            aboutBox.Show();
        }


    }
}
