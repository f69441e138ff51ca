namespace Pelnomex.Controls.FileGroup
{
    partial class FileGroup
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileGroup));
            this.kryptoFileGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.bntSpecRefresh = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.FileNavigator = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.kcmNavigator = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kcmHeadingNavigator = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            this.kcmItemsNavigator = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kcmFirst = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmPrevious = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmNext = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmLast = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmSep1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            this.kcmAddTab = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmDeleteTab = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmRenameTab = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmSep2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            this.kcmStackTabs = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.tsTab = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tsTabAdd = new System.Windows.Forms.ToolStripButton();
            this.tsTabDelete = new System.Windows.Forms.ToolStripButton();
            this.tsTabRename = new System.Windows.Forms.ToolStripButton();
            this.tsTabReorder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsTabFirst = new System.Windows.Forms.ToolStripButton();
            this.tsTabPrevoius = new System.Windows.Forms.ToolStripButton();
            this.tsTabNext = new System.Windows.Forms.ToolStripButton();
            this.tsTabLast = new System.Windows.Forms.ToolStripButton();
            this.kryptoInfoGroup = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kcmFileContextMenu = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kcmFileHeading = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            this.kcmFileItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kcmSendTo = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmSendToItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kcmAddFile = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmDeleteFile = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmRenameFile = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmEmailFile = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuSeparator1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            this.kcmOpenFile = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmReadOnly = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kcmDuplicate = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuSeparator2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            this.kcmCopyPath = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoFileGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoFileGroup.Panel)).BeginInit();
            this.kryptoFileGroup.Panel.SuspendLayout();
            this.kryptoFileGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileNavigator)).BeginInit();
            this.FileNavigator.SuspendLayout();
            this.tsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoInfoGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoInfoGroup.Panel)).BeginInit();
            this.kryptoInfoGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptoFileGroup
            // 
            this.kryptoFileGroup.AllowButtonSpecToolTips = true;
            this.kryptoFileGroup.AutoCollapseArrow = false;
            this.kryptoFileGroup.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.bntSpecRefresh});
            resources.ApplyResources(this.kryptoFileGroup, "kryptoFileGroup");
            this.kryptoFileGroup.HeaderStyleSecondary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptoFileGroup.Name = "kryptoFileGroup";
            // 
            // kryptoFileGroup.Panel
            // 
            this.kryptoFileGroup.Panel.Controls.Add(this.FileNavigator);
            this.kryptoFileGroup.Panel.Controls.Add(this.tsTab);
            this.kryptoFileGroup.StateCommon.HeaderSecondary.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopLeftRight;
            this.kryptoFileGroup.StateCommon.HeaderSecondary.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kryptoFileGroup.ValuesPrimary.Description = resources.GetString("kryptoFileGroup.ValuesPrimary.Description");
            this.kryptoFileGroup.ValuesPrimary.Heading = resources.GetString("kryptoFileGroup.ValuesPrimary.Heading");
            this.kryptoFileGroup.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptoFileGroup.ValuesPrimary.Image")));
            this.kryptoFileGroup.ValuesSecondary.Description = resources.GetString("kryptoFileGroup.ValuesSecondary.Description");
            this.kryptoFileGroup.ValuesSecondary.Heading = resources.GetString("kryptoFileGroup.ValuesSecondary.Heading");
            this.kryptoFileGroup.ValuesSecondary.Image = global::Pelnomex.Controls.Properties.Resources.contract;
            // 
            // bntSpecRefresh
            // 
            resources.ApplyResources(this.bntSpecRefresh, "bntSpecRefresh");
            this.bntSpecRefresh.Image = global::Pelnomex.Controls.Properties.Resources.refresh;
            this.bntSpecRefresh.UniqueName = "4C5EAA8EF88F4D6D4C5EAA8EF88F4D6D";
            this.bntSpecRefresh.Click += new System.EventHandler(this.btnSpecRefresh_Click);
            // 
            // FileNavigator
            // 
            this.FileNavigator.Bar.TabBorderStyle = ComponentFactory.Krypton.Toolkit.TabBorderStyle.SlantEqualFar;
            this.FileNavigator.Button.CloseButton.ExtraText = resources.GetString("FileNavigator.Button.CloseButton.ExtraText");
            this.FileNavigator.Button.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Button.CloseButton.Image")));
            this.FileNavigator.Button.CloseButton.Text = resources.GetString("FileNavigator.Button.CloseButton.Text");
            this.FileNavigator.Button.CloseButton.UniqueName = "86C68776A8474DCE86C68776A8474DCE";
            this.FileNavigator.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
            this.FileNavigator.Button.ContextButton.ExtraText = resources.GetString("FileNavigator.Button.ContextButton.ExtraText");
            this.FileNavigator.Button.ContextButton.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Button.ContextButton.Image")));
            this.FileNavigator.Button.ContextButton.Text = resources.GetString("FileNavigator.Button.ContextButton.Text");
            this.FileNavigator.Button.ContextButton.UniqueName = "C158B61690A946ADC158B61690A946AD";
            this.FileNavigator.Button.NextButton.ExtraText = resources.GetString("FileNavigator.Button.NextButton.ExtraText");
            this.FileNavigator.Button.NextButton.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Button.NextButton.Image")));
            this.FileNavigator.Button.NextButton.Text = resources.GetString("FileNavigator.Button.NextButton.Text");
            this.FileNavigator.Button.NextButton.ToolTipBody = resources.GetString("FileNavigator.Button.NextButton.ToolTipBody");
            this.FileNavigator.Button.NextButton.UniqueName = "71CBF13D9A614B6571CBF13D9A614B65";
            this.FileNavigator.Button.PreviousButton.ExtraText = resources.GetString("FileNavigator.Button.PreviousButton.ExtraText");
            this.FileNavigator.Button.PreviousButton.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Button.PreviousButton.Image")));
            this.FileNavigator.Button.PreviousButton.Text = resources.GetString("FileNavigator.Button.PreviousButton.Text");
            this.FileNavigator.Button.PreviousButton.ToolTipBody = resources.GetString("FileNavigator.Button.PreviousButton.ToolTipBody");
            this.FileNavigator.Button.PreviousButton.UniqueName = "3022DA0C6A624E103022DA0C6A624E10";
            resources.ApplyResources(this.FileNavigator, "FileNavigator");
            this.FileNavigator.Header.HeaderValuesPrimary.Description = resources.GetString("FileNavigator.Header.HeaderValuesPrimary.Description");
            this.FileNavigator.Header.HeaderValuesPrimary.Heading = resources.GetString("FileNavigator.Header.HeaderValuesPrimary.Heading");
            this.FileNavigator.Header.HeaderValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Header.HeaderValuesPrimary.Image")));
            this.FileNavigator.Header.HeaderValuesSecondary.Description = resources.GetString("FileNavigator.Header.HeaderValuesSecondary.Description");
            this.FileNavigator.Header.HeaderValuesSecondary.Heading = resources.GetString("FileNavigator.Header.HeaderValuesSecondary.Heading");
            this.FileNavigator.Header.HeaderValuesSecondary.Image = ((System.Drawing.Image)(resources.GetObject("FileNavigator.Header.HeaderValuesSecondary.Image")));
            this.FileNavigator.KryptonContextMenu = this.kcmNavigator;
            this.FileNavigator.Name = "FileNavigator";
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.OverrideFocus.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StateCommon.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StateDisabled.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StateNormal.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StatePressed.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StateSelected.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.BackColor1 = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.BackColor2 = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.BackColor3 = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.BackColor4 = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.BackColor5 = System.Drawing.Color.Empty;
            this.FileNavigator.StateTracking.RibbonTab.TabDraw.TextColor = System.Drawing.Color.Empty;
            this.FileNavigator.ToolTips.AllowPageToolTips = true;
            this.FileNavigator.SelectedPageChanged += new System.EventHandler(this.FileNavigator_SelectedPageChanged);
            this.FileNavigator.CloseAction += new System.EventHandler<ComponentFactory.Krypton.Navigator.CloseActionEventArgs>(this.FileNavigator_CloseAction);
            this.FileNavigator.ShowContextMenu += new System.EventHandler<ComponentFactory.Krypton.Navigator.ShowContextMenuArgs>(this.FileNavigator_ShowContextMenu);
            // 
            // kcmNavigator
            // 
            this.kcmNavigator.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kcmHeadingNavigator,
            this.kcmItemsNavigator});
            this.kcmNavigator.Tag = null;
            // 
            // kcmHeadingNavigator
            // 
            resources.ApplyResources(this.kcmHeadingNavigator, "kcmHeadingNavigator");
            // 
            // kcmItemsNavigator
            // 
            this.kcmItemsNavigator.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kcmFirst,
            this.kcmPrevious,
            this.kcmNext,
            this.kcmLast,
            this.kcmSep1,
            this.kcmAddTab,
            this.kcmDeleteTab,
            this.kcmRenameTab,
            this.kcmSep2,
            this.kcmStackTabs});
            // 
            // kcmFirst
            // 
            resources.ApplyResources(this.kcmFirst, "kcmFirst");
            this.kcmFirst.Click += new System.EventHandler(this.kcmFirst_Click);
            // 
            // kcmPrevious
            // 
            resources.ApplyResources(this.kcmPrevious, "kcmPrevious");
            this.kcmPrevious.Click += new System.EventHandler(this.kcmPrevious_Click);
            // 
            // kcmNext
            // 
            resources.ApplyResources(this.kcmNext, "kcmNext");
            this.kcmNext.Click += new System.EventHandler(this.kcmNext_Click);
            // 
            // kcmLast
            // 
            resources.ApplyResources(this.kcmLast, "kcmLast");
            this.kcmLast.Click += new System.EventHandler(this.kcmLast_Click);
            // 
            // kcmAddTab
            // 
            this.kcmAddTab.Image = global::Pelnomex.Controls.Properties.Resources.add2;
            resources.ApplyResources(this.kcmAddTab, "kcmAddTab");
            this.kcmAddTab.Click += new System.EventHandler(this.kcmAdd_Click);
            // 
            // kcmDeleteTab
            // 
            this.kcmDeleteTab.Image = global::Pelnomex.Controls.Properties.Resources.delete2;
            resources.ApplyResources(this.kcmDeleteTab, "kcmDeleteTab");
            this.kcmDeleteTab.Click += new System.EventHandler(this.kcmDelete_Click);
            // 
            // kcmRenameTab
            // 
            resources.ApplyResources(this.kcmRenameTab, "kcmRenameTab");
            this.kcmRenameTab.Click += new System.EventHandler(this.kcmRename_Click);
            // 
            // kcmStackTabs
            // 
            resources.ApplyResources(this.kcmStackTabs, "kcmStackTabs");
            this.kcmStackTabs.Visible = false;
            this.kcmStackTabs.Click += new System.EventHandler(this.kcmStackTabs_Click);
            // 
            // tsTab
            // 
            resources.ApplyResources(this.tsTab, "tsTab");
            this.tsTab.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.tsTabAdd,
            this.tsTabDelete,
            this.tsTabRename,
            this.tsTabReorder,
            this.toolStripSeparator1,
            this.tsTabFirst,
            this.tsTabPrevoius,
            this.tsTabNext,
            this.tsTabLast});
            this.tsTab.Name = "tsTab";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // tsTabAdd
            // 
            this.tsTabAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabAdd.Image = global::Pelnomex.Controls.Properties.Resources.add2;
            resources.ApplyResources(this.tsTabAdd, "tsTabAdd");
            this.tsTabAdd.Name = "tsTabAdd";
            this.tsTabAdd.Click += new System.EventHandler(this.kcmAdd_Click);
            // 
            // tsTabDelete
            // 
            this.tsTabDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabDelete.Image = global::Pelnomex.Controls.Properties.Resources.delete2;
            resources.ApplyResources(this.tsTabDelete, "tsTabDelete");
            this.tsTabDelete.Name = "tsTabDelete";
            this.tsTabDelete.Click += new System.EventHandler(this.kcmDelete_Click);
            // 
            // tsTabRename
            // 
            this.tsTabRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabRename.Image = global::Pelnomex.Controls.Properties.Resources.edit;
            resources.ApplyResources(this.tsTabRename, "tsTabRename");
            this.tsTabRename.Name = "tsTabRename";
            this.tsTabRename.Click += new System.EventHandler(this.kcmRename_Click);
            // 
            // tsTabReorder
            // 
            this.tsTabReorder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabReorder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.tsTabReorder.Image = global::Pelnomex.Controls.Properties.Resources.index_replace;
            resources.ApplyResources(this.tsTabReorder, "tsTabReorder");
            this.tsTabReorder.Name = "tsTabReorder";
            this.tsTabReorder.Click += new System.EventHandler(this.tsTabReorder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsTabFirst
            // 
            this.tsTabFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabFirst.Image = global::Pelnomex.Controls.Properties.Resources.navigate_beginning;
            resources.ApplyResources(this.tsTabFirst, "tsTabFirst");
            this.tsTabFirst.Name = "tsTabFirst";
            this.tsTabFirst.Click += new System.EventHandler(this.kcmFirst_Click);
            // 
            // tsTabPrevoius
            // 
            this.tsTabPrevoius.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabPrevoius.Image = global::Pelnomex.Controls.Properties.Resources.navigate_left;
            resources.ApplyResources(this.tsTabPrevoius, "tsTabPrevoius");
            this.tsTabPrevoius.Name = "tsTabPrevoius";
            this.tsTabPrevoius.Click += new System.EventHandler(this.kcmPrevious_Click);
            // 
            // tsTabNext
            // 
            this.tsTabNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabNext.Image = global::Pelnomex.Controls.Properties.Resources.navigate_right;
            resources.ApplyResources(this.tsTabNext, "tsTabNext");
            this.tsTabNext.Name = "tsTabNext";
            this.tsTabNext.Click += new System.EventHandler(this.kcmNext_Click);
            // 
            // tsTabLast
            // 
            this.tsTabLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsTabLast.Image = global::Pelnomex.Controls.Properties.Resources.navigate_end;
            resources.ApplyResources(this.tsTabLast, "tsTabLast");
            this.tsTabLast.Name = "tsTabLast";
            this.tsTabLast.Click += new System.EventHandler(this.kcmLast_Click);
            // 
            // kryptoInfoGroup
            // 
            resources.ApplyResources(this.kryptoInfoGroup, "kryptoInfoGroup");
            this.kryptoInfoGroup.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptoInfoGroup.HeaderVisiblePrimary = false;
            this.kryptoInfoGroup.Name = "kryptoInfoGroup";
            this.kryptoInfoGroup.StateCommon.HeaderPrimary.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopLeftRight;
            this.kryptoInfoGroup.StateCommon.HeaderSecondary.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.BottomLeftRight;
            this.kryptoInfoGroup.ValuesPrimary.Description = resources.GetString("kryptoInfoGroup.ValuesPrimary.Description");
            this.kryptoInfoGroup.ValuesPrimary.Heading = resources.GetString("kryptoInfoGroup.ValuesPrimary.Heading");
            this.kryptoInfoGroup.ValuesPrimary.Image = global::Pelnomex.Controls.Properties.Resources.contract;
            this.kryptoInfoGroup.ValuesSecondary.Description = resources.GetString("kryptoInfoGroup.ValuesSecondary.Description");
            this.kryptoInfoGroup.ValuesSecondary.Heading = resources.GetString("kryptoInfoGroup.ValuesSecondary.Heading");
            this.kryptoInfoGroup.ValuesSecondary.Image = global::Pelnomex.Controls.Properties.Resources.user1_into;
            // 
            // kcmFileContextMenu
            // 
            this.kcmFileContextMenu.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kcmFileHeading,
            this.kcmFileItems});
            this.kcmFileContextMenu.Tag = null;
            this.kcmFileContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.kcmFile_Opening);
            this.kcmFileContextMenu.Closing += new System.ComponentModel.CancelEventHandler(this.kcmFile_Closing);
            this.kcmFileContextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.kcmFile_Closed);
            // 
            // kcmFileHeading
            // 
            resources.ApplyResources(this.kcmFileHeading, "kcmFileHeading");
            // 
            // kcmFileItems
            // 
            this.kcmFileItems.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kcmSendTo,
            this.kcmAddFile,
            this.kcmDeleteFile,
            this.kcmRenameFile,
            this.kcmEmailFile,
            this.kryptonContextMenuSeparator1,
            this.kcmOpenFile,
            this.kcmReadOnly,
            this.kcmDuplicate,
            this.kryptonContextMenuSeparator2,
            this.kcmCopyPath});
            // 
            // kcmSendTo
            // 
            this.kcmSendTo.Image = global::Pelnomex.Controls.Properties.Resources.folder_document;
            resources.ApplyResources(this.kcmSendTo, "kcmSendTo");
            this.kcmSendTo.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kcmSendToItems});
            // 
            // kcmAddFile
            // 
            this.kcmAddFile.Image = global::Pelnomex.Controls.Properties.Resources.folder_add;
            resources.ApplyResources(this.kcmAddFile, "kcmAddFile");
            this.kcmAddFile.Click += new System.EventHandler(this.kcmAddFile_Click);
            // 
            // kcmDeleteFile
            // 
            this.kcmDeleteFile.Image = global::Pelnomex.Controls.Properties.Resources.folder_delete;
            resources.ApplyResources(this.kcmDeleteFile, "kcmDeleteFile");
            this.kcmDeleteFile.Click += new System.EventHandler(this.kcmDeleteFile_Click);
            // 
            // kcmRenameFile
            // 
            this.kcmRenameFile.Image = global::Pelnomex.Controls.Properties.Resources.document_exchange1;
            resources.ApplyResources(this.kcmRenameFile, "kcmRenameFile");
            this.kcmRenameFile.Click += new System.EventHandler(this.kcmRenameFile_Click);
            // 
            // kcmEmailFile
            // 
            this.kcmEmailFile.Image = global::Pelnomex.Controls.Properties.Resources.mail_attachment;
            resources.ApplyResources(this.kcmEmailFile, "kcmEmailFile");
            this.kcmEmailFile.Click += new System.EventHandler(this.kcmEmailFile_Click);
            // 
            // kcmOpenFile
            // 
            this.kcmOpenFile.Image = global::Pelnomex.Controls.Properties.Resources.door2;
            resources.ApplyResources(this.kcmOpenFile, "kcmOpenFile");
            this.kcmOpenFile.Click += new System.EventHandler(this.kcmOpenFile_Click);
            // 
            // kcmReadOnly
            // 
            this.kcmReadOnly.Image = global::Pelnomex.Controls.Properties.Resources.lock1;
            resources.ApplyResources(this.kcmReadOnly, "kcmReadOnly");
            this.kcmReadOnly.Click += new System.EventHandler(this.kcmReadOnly_Click);
            // 
            // kcmDuplicate
            // 
            this.kcmDuplicate.Image = global::Pelnomex.Controls.Properties.Resources.copy;
            resources.ApplyResources(this.kcmDuplicate, "kcmDuplicate");
            this.kcmDuplicate.Click += new System.EventHandler(this.kcmDuplicateFile_Click);
            // 
            // kcmCopyPath
            // 
            this.kcmCopyPath.Image = global::Pelnomex.Controls.Properties.Resources.copy1;
            resources.ApplyResources(this.kcmCopyPath, "kcmCopyPath");
            this.kcmCopyPath.Click += new System.EventHandler(this.kcmCopyPath_Click);
            // 
            // FileGroup
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptoFileGroup);
            this.Controls.Add(this.kryptoInfoGroup);
            this.Name = "FileGroup";
            ((System.ComponentModel.ISupportInitialize)(this.kryptoFileGroup.Panel)).EndInit();
            this.kryptoFileGroup.Panel.ResumeLayout(false);
            this.kryptoFileGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoFileGroup)).EndInit();
            this.kryptoFileGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FileNavigator)).EndInit();
            this.FileNavigator.ResumeLayout(false);
            this.tsTab.ResumeLayout(false);
            this.tsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoInfoGroup.Panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptoInfoGroup)).EndInit();
            this.kryptoInfoGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptoFileGroup;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu kcmNavigator;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kcmHeadingNavigator;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kcmItemsNavigator;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmRenameTab;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmFirst;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmPrevious;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmNext;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmLast;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kcmSep1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmAddTab;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmDeleteTab;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu kcmFileContextMenu;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kcmFileHeading;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kcmFileItems;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmSendTo;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kcmSendToItems;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmAddFile;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmDeleteFile;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmRenameFile;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kcmSep2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmStackTabs;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptoInfoGroup;
        private ComponentFactory.Krypton.Navigator.KryptonNavigator FileNavigator;
        private System.Windows.Forms.ToolStrip tsTab;
        private System.Windows.Forms.ToolStripButton tsTabAdd;
        private System.Windows.Forms.ToolStripButton tsTabDelete;
        private System.Windows.Forms.ToolStripButton tsTabRename;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsTabFirst;
        private System.Windows.Forms.ToolStripButton tsTabPrevoius;
        private System.Windows.Forms.ToolStripButton tsTabNext;
        private System.Windows.Forms.ToolStripButton tsTabLast;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmReadOnly;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kryptonContextMenuSeparator1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmOpenFile;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmDuplicate;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kryptonContextMenuSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmCopyPath;
        private System.Windows.Forms.ToolStripButton tsTabReorder;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup bntSpecRefresh;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kcmEmailFile;
    }
}
