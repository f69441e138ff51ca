namespace TalnoNor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReturn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnStart = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.label2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.BorderPanel = new System.Windows.Forms.Panel();
            this.videoSourcePlayer = new AForge.Controls.VideoSourcePlayer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeviceProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.framerateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutPhotoCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.panel1.SuspendLayout();
            this.BorderPanel.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnReturn);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.BorderPanel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnReturn
            // 
            resources.ApplyResources(this.btnReturn, "btnReturn");
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Values.ExtraText = resources.GetString("btnReturn.Values.ExtraText");
            this.btnReturn.Values.Image = global::TalnoNor.Properties.Resources.arrow_left_green;
            this.btnReturn.Values.ImageStates.ImageCheckedNormal = null;
            this.btnReturn.Values.ImageStates.ImageCheckedPressed = null;
            this.btnReturn.Values.ImageStates.ImageCheckedTracking = null;
            this.btnReturn.Values.Text = resources.GetString("btnReturn.Values.Text");
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.Values.ExtraText = resources.GetString("btnStart.Values.ExtraText");
            this.btnStart.Values.Image = global::TalnoNor.Properties.Resources.camera2;
            this.btnStart.Values.ImageStates.ImageCheckedNormal = null;
            this.btnStart.Values.ImageStates.ImageCheckedPressed = null;
            this.btnStart.Values.ImageStates.ImageCheckedTracking = null;
            this.btnStart.Values.Text = resources.GetString("btnStart.Values.Text");
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.label2.Values.ExtraText = resources.GetString("label2.Values.ExtraText");
            this.label2.Values.Image = null;
            this.label2.Values.Text = resources.GetString("label2.Values.Text");
            // 
            // BorderPanel
            // 
            this.BorderPanel.BackColor = System.Drawing.Color.Transparent;
            this.BorderPanel.Controls.Add(this.videoSourcePlayer);
            resources.ApplyResources(this.BorderPanel, "BorderPanel");
            this.BorderPanel.Name = "BorderPanel";
            // 
            // videoSourcePlayer
            // 
            this.videoSourcePlayer.BackColor = System.Drawing.SystemColors.ControlLight;
            this.videoSourcePlayer.BackgroundImage = global::TalnoNor.Properties.Resources.CameraBack;
            resources.ApplyResources(this.videoSourcePlayer, "videoSourcePlayer");
            this.videoSourcePlayer.Name = "videoSourcePlayer";
            this.videoSourcePlayer.VideoSource = null;
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.devicesToolStripMenuItem,
            this.propertiyToolStripMenuItem,
            this.hToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDeviceProperties,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // toolStripDeviceProperties
            // 
            this.toolStripDeviceProperties.Image = global::TalnoNor.Properties.Resources.preferences;
            this.toolStripDeviceProperties.Name = "toolStripDeviceProperties";
            resources.ApplyResources(this.toolStripDeviceProperties, "toolStripDeviceProperties");
            this.toolStripDeviceProperties.Tag = "PROPERTIES";
            this.toolStripDeviceProperties.Click += new System.EventHandler(this.toolStripDeviceProperties_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::TalnoNor.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Tag = "EXIT";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // devicesToolStripMenuItem
            // 
            this.devicesToolStripMenuItem.Name = "devicesToolStripMenuItem";
            resources.ApplyResources(this.devicesToolStripMenuItem, "devicesToolStripMenuItem");
            // 
            // propertiyToolStripMenuItem
            // 
            this.propertiyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resolutionToolStripMenuItem,
            this.framerateToolStripMenuItem});
            this.propertiyToolStripMenuItem.Name = "propertiyToolStripMenuItem";
            resources.ApplyResources(this.propertiyToolStripMenuItem, "propertiyToolStripMenuItem");
            // 
            // resolutionToolStripMenuItem
            // 
            this.resolutionToolStripMenuItem.Image = global::TalnoNor.Properties.Resources.fit_to_size;
            this.resolutionToolStripMenuItem.Name = "resolutionToolStripMenuItem";
            resources.ApplyResources(this.resolutionToolStripMenuItem, "resolutionToolStripMenuItem");
            // 
            // framerateToolStripMenuItem
            // 
            this.framerateToolStripMenuItem.Image = global::TalnoNor.Properties.Resources.recycle;
            this.framerateToolStripMenuItem.Name = "framerateToolStripMenuItem";
            resources.ApplyResources(this.framerateToolStripMenuItem, "framerateToolStripMenuItem");
            // 
            // hToolStripMenuItem
            // 
            this.hToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.aboutPhotoCaptureToolStripMenuItem});
            this.hToolStripMenuItem.Name = "hToolStripMenuItem";
            resources.ApplyResources(this.hToolStripMenuItem, "hToolStripMenuItem");
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Image = global::TalnoNor.Properties.Resources.help2;
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            // 
            // aboutPhotoCaptureToolStripMenuItem
            // 
            this.aboutPhotoCaptureToolStripMenuItem.Image = global::TalnoNor.Properties.Resources.information;
            this.aboutPhotoCaptureToolStripMenuItem.Name = "aboutPhotoCaptureToolStripMenuItem";
            resources.ApplyResources(this.aboutPhotoCaptureToolStripMenuItem, "aboutPhotoCaptureToolStripMenuItem");
            this.aboutPhotoCaptureToolStripMenuItem.Click += new System.EventHandler(this.aboutPhotoCaptureToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.label1.Values.ExtraText = resources.GetString("label1.Values.ExtraText");
            this.label1.Values.Image = null;
            this.label1.Values.Text = resources.GetString("label1.Values.Text");
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.panel1.ResumeLayout(false);
            this.BorderPanel.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AForge.Controls.VideoSourcePlayer videoSourcePlayer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Panel BorderPanel;
        private System.Windows.Forms.ToolStripMenuItem propertiyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripDeviceProperties;
        private System.Windows.Forms.ToolStripMenuItem devicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem framerateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutPhotoCaptureToolStripMenuItem;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel label2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel label1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnStart;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnReturn;
    }
}
