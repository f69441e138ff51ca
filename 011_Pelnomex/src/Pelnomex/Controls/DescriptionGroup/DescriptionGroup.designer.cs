using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;


namespace Pelnomex.Controls.DescriptionGroup
{
    using System;

    partial class DescriptionGroup
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DescriptionGroup));
            this.kryptoDescriptionGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.txtDescription = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoDescriptionGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoDescriptionGroup.Panel)).BeginInit();
            this.kryptoDescriptionGroup.Panel.SuspendLayout();
            this.kryptoDescriptionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptoDescriptionGroup
            // 
            this.kryptoDescriptionGroup.AllowButtonSpecToolTips = true;
            resources.ApplyResources(this.kryptoDescriptionGroup, "kryptoDescriptionGroup");
            this.kryptoDescriptionGroup.HeaderVisibleSecondary = false;
            this.kryptoDescriptionGroup.Name = "kryptoDescriptionGroup";
            // 
            // kryptoDescriptionGroup.Panel
            // 
            this.kryptoDescriptionGroup.Panel.Controls.Add(this.txtDescription);
            this.kryptoDescriptionGroup.StateCommon.HeaderPrimary.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kryptoDescriptionGroup.ValuesPrimary.Description = resources.GetString("kryptoDescriptionGroup.ValuesPrimary.Description");
            this.kryptoDescriptionGroup.ValuesPrimary.Heading = resources.GetString("kryptoDescriptionGroup.ValuesPrimary.Heading");
            this.kryptoDescriptionGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptoDescriptionGroup.ValuesPrimary.Image")));
            this.kryptoDescriptionGroup.ValuesSecondary.Description = resources.GetString("kryptoDescriptionGroup.ValuesSecondary.Description");
            this.kryptoDescriptionGroup.ValuesSecondary.Heading = resources.GetString("kryptoDescriptionGroup.ValuesSecondary.Heading");
            this.kryptoDescriptionGroup.ValuesSecondary.Image = null;
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Enter += new System.EventHandler(this.txtDescription_Enter);
            this.txtDescription.Leave += new System.EventHandler(this.txtDescription_Leave);
            this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
            // 
            // DescriptionGroup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptoDescriptionGroup);
            this.Name = "DescriptionGroup";
            ((System.ComponentModel.ISupportInitialize)(this.kryptoDescriptionGroup.Panel)).EndInit();
            this.kryptoDescriptionGroup.Panel.ResumeLayout(false);
            this.kryptoDescriptionGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoDescriptionGroup)).EndInit();
            this.kryptoDescriptionGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptoDescriptionGroup;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtDescription;
    }
}
