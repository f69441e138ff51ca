using System.Windows.Forms;
namespace Pelnomex.Controls.PatientGroup
{
    partial class PatientGroup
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
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientGroup));
            this.kryptoPatientGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.lblPatientName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblPatientChartNo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoPatientGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoPatientGroup.Panel)).BeginInit();
            this.kryptoPatientGroup.Panel.SuspendLayout();
            this.kryptoPatientGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptoPatientGroup
            // 
            resources.ApplyResources(this.kryptoPatientGroup, "kryptoPatientGroup");
            this.kryptoPatientGroup.AllowButtonSpecToolTips = true;
            this.kryptoPatientGroup.HeaderVisibleSecondary = false;
            this.kryptoPatientGroup.Name = "kryptoPatientGroup";
            // 
            // kryptoPatientGroup.Panel
            // 
            resources.ApplyResources(this.kryptoPatientGroup.Panel, "kryptoPatientGroup.Panel");
            this.kryptoPatientGroup.Panel.Controls.Add(this.lblPatientName);
            this.kryptoPatientGroup.Panel.Controls.Add(this.lblPatientChartNo);
            this.kryptoPatientGroup.ValuesPrimary.Description = resources.GetString("kryptoPatientGroup.ValuesPrimary.Description");
            this.kryptoPatientGroup.ValuesPrimary.Heading = resources.GetString("kryptoPatientGroup.ValuesPrimary.Heading");
            this.kryptoPatientGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptoPatientGroup.ValuesPrimary.Image")));
            this.kryptoPatientGroup.ValuesPrimary.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("kryptoPatientGroup.ValuesPrimary.ImageTransparentColor")));
            this.kryptoPatientGroup.ValuesSecondary.Description = resources.GetString("kryptoPatientGroup.ValuesSecondary.Description");
            this.kryptoPatientGroup.ValuesSecondary.Heading = resources.GetString("kryptoPatientGroup.ValuesSecondary.Heading");
            this.kryptoPatientGroup.ValuesSecondary.Image = ((System.Drawing.Image)(resources.GetObject("kryptoPatientGroup.ValuesSecondary.Image")));
            this.kryptoPatientGroup.ValuesSecondary.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("kryptoPatientGroup.ValuesSecondary.ImageTransparentColor")));
            // 
            // lblPatientName
            // 
            resources.ApplyResources(this.lblPatientName, "lblPatientName");
            this.lblPatientName.Name = "lblPatientName";
            this.lblPatientName.Values.ExtraText = resources.GetString("lblPatientName.Values.ExtraText");
            this.lblPatientName.Values.Image = ((System.Drawing.Image)(resources.GetObject("lblPatientName.Values.Image")));
            this.lblPatientName.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("lblPatientName.Values.ImageTransparentColor")));
            this.lblPatientName.Values.Text = resources.GetString("lblPatientName.Values.Text");
            // 
            // lblPatientChartNo
            // 
            resources.ApplyResources(this.lblPatientChartNo, "lblPatientChartNo");
            this.lblPatientChartNo.Name = "lblPatientChartNo";
            this.lblPatientChartNo.Values.ExtraText = resources.GetString("lblPatientChartNo.Values.ExtraText");
            this.lblPatientChartNo.Values.Image = ((System.Drawing.Image)(resources.GetObject("lblPatientChartNo.Values.Image")));
            this.lblPatientChartNo.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("lblPatientChartNo.Values.ImageTransparentColor")));
            this.lblPatientChartNo.Values.Text = resources.GetString("lblPatientChartNo.Values.Text");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptoPatientGroup);
            this.Name = "PatientGroup";
            ((System.ComponentModel.ISupportInitialize)(this.kryptoPatientGroup.Panel)).EndInit();
            this.kryptoPatientGroup.Panel.ResumeLayout(false);
            this.kryptoPatientGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoPatientGroup)).EndInit();
            this.kryptoPatientGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblPatientChartNo;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblPatientName;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptoPatientGroup;
    }
}
