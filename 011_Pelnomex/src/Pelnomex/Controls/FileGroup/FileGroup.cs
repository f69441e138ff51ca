/*
 * Shows a patient's documents as tabs. Tabs come from TabDataClass and each becomes a ListTabPage,
 * added to both FileNavigator and TabPageManager and given a matching item in the send-to submenu.
 * Documents from DocumentDataClass are listed on the page whose TabId matches theirs. Refresh
 * rebuilds the tabs, reloads document rows for PatientInfoClass.PatientID, fills the pages, then
 * registers any unlisted files in the patient folder into the default tab. File and tab actions
 * update both the pages and the data singletons, then raise a public event for the host, while
 * UpdateInfo and MenuLogic refresh headers, tooltips and delete-tab enablement from SelectedPage.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using PSTaskDialog;

using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

using Pelnomex.Controls.TabControl;

using Pelnomex.Data;

using Pelnomex.Utils.FileClasses;
using Pelnomex.Utils.LogClasses;
using Pelnomex.Utils.NetClasses.Email;

namespace Pelnomex.Controls.FileGroup
{
    public partial class FileGroup : UserControl
    {
        #region Public Properties

        /// <summary>
        /// take the numberof top level files as only if they are not in the process
        /// for deleteion
        /// </summary>
        public int FileCount
        {
            // Recomputed on every read by filtering the shared document list on IsDeleted. For
            // example, 5 documents of which 2 are marked deleted give 3.
            get
            {
                return DocumentDataClass.Instance.DocumentList.FindAll(c => !c.IsDeleted).Count;
            }
        }

        public bool ShowSummaryTips
        {
            get;
            set;
        }

        public ItemActivation ListActivationType
        {
            get;
            set;
        }
        
        /// <summary>
        /// Assigned from the navigator's current page in SelectedIndexChanged and
        /// FileNavigator_SelectedPageChanged. SelectedItem, SelectedItems, SelectedIndices,
        /// UpdateInfo and the file menu handlers all read through it, so it has to be set before
        /// they run.
        /// </summary>
        public ListTabPage SelectedPage
        {
            get;
            set;
        }

        public DocumentClass ActiveFile
        {
            get;
            set;
        }

        /// <summary>
        /// Holds every page built by CreateAddTab. The FindTab lookups search this list rather than
        /// FileNavigator.Pages, so a page taken out of the navigator must also be taken out of
        /// here. AddTabPages replaces it with a new list on each init.
        /// </summary>
        public List<BaseTabPage> TabPageManager
        {
            get;
            set;
        }

        public string CurrentUser
        {
            get;
            set;
        }

        public string[] DisplayColumns
        {
            get;
            set;
        }

        public ListItem SelectedItem
        {
            get { return SelectedPage.SelectedItem; }
        }

        public string RootFilePath
        {
            get;
            set;
        }

        public ListView.SelectedListViewItemCollection SelectedItems
        {
            get { return SelectedPage.SelectedItems; }
        }

        public ListView.SelectedIndexCollection SelectedIndices
        {
            get { return SelectedPage.SelectedIndices; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from ItemActivate with the record GetFileGroup finds for the selected item, and
        /// only when the file exists on disk.
        /// </summary>
        public event Controls.FileGroup.FileActivatedEventHandler OnFileActivated;
        public event Controls.FileGroup.FileSelectedEventHandler OnSelectedIndexChange;
        /// <summary>
        /// The add, delete, lock and open events only relay menu clicks with empty EventArgs. The
        /// host carries out the action.
        /// </summary>
        public event Controls.FileGroup.AddFileClickEventHandler OnAddFileClick;
        public event Controls.FileGroup.DeleteFileClickHandler OnDeleteFileClick;
        public event Controls.FileGroup.FileLockClickHandler OnFileLockClick;
        public event Controls.FileGroup.FileOpenClickHandler OnFileOpenClick;
        public event Controls.FileGroup.FileDuplicatedEventHandler OnFileDuplicated;
        /// <summary>
        /// Receives the selected page's display name and item count. UpdateInfo swallows any
        /// exception thrown here.
        /// </summary>
        public event Controls.FileGroup.InfoEventHandler OnInfoChange;
        public event Controls.FileGroup.FileCountEventHandler OnFileCountChanged;

        public event Controls.FileGroup.RefreshEventHandler OnRefreshEvent;
        public event Controls.FileGroup.FileRenamedHandler OnFileRenamed;
        public event Controls.FileGroup.TabRenamedHandler OnTabRenamed;
        public event Controls.FileGroup.TabAddedHandler OnTabAdded;
        public event Controls.FileGroup.TabRemovedHandler OnTabRemoved;
        /// <summary>
        /// A send-to move raises OnFileMovedStarted once, OnFileMoved once for each document placed
        /// on a target tab, and OnFileMovedComplete once at the end.
        /// </summary>
        public event Controls.FileGroup.FileMovedHandler OnFileMoved;
        public event Controls.FileGroup.FileMovedStartedhandler OnFileMovedStarted;
        public event Controls.FileGroup.FileMovedCompletehandler OnFileMovedComplete;
        public event Controls.FileGroup.FileAddedEventHandler OnFileAdded;

        #endregion

        #region Privte

        private static int cnt = 0;

        private System.Windows.Forms.ToolTip ListToolTip = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.ListViewItem tmplvi = new System.Windows.Forms.ListViewItem();
        /// <summary>
        /// Starts true and is cleared at the end of LoadDocumentData. While it is true,
        /// SelectedIndexChanged returns early, so selection changes made while the pages are filled
        /// raise no OnSelectedIndexChange.
        /// </summary>
        private bool _isLoading = true;

        #endregion

        #region Constructor

        public FileGroup()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Functions
        
        /// <summary>
        /// Load the original tabs and start the list view
        /// </summary>
        public void FileGroupInit()
        {
            // The tab source is re-initialised and its rows reloaded before anything reads
            // TabList.
            TabDataClass.Instance.InitSqlClass();
            TabDataClass.Instance.LoadTabs();

            // A load error only shows a warning. Execution continues with whatever TabList holds,
            // so the default-tab check and page building still run.
            if (TabDataClass.Instance.Error)
            {
                TaskDialog.MessageBox(
                        Pelnomex.Controls.Properties.Resources.TablistError,
                        Pelnomex.Controls.Properties.Resources.TablistErrorMsg,
                        Pelnomex.Controls.Properties.Resources.TablistErrorMsg2,
                        "",
                        Pelnomex.Controls.Properties.Resources.TablistErrorMsg3,
                        "",
                        ETaskDialogButton.OK,
                        ESysIcon.Warning,
                        ESysIcon.Information);
            }

            // Looks for a tab row whose TabPelnomex value is "1". If there is none, a protected
            // default tab at index 0 is stored and the tab list is reloaded, so the new row
            // appears in TabList before the pages are built.
            if (TabDataClass.Instance.TabExists("DMTAB", "DTAB_PELNOMEX", "1") == false)
            {
                TabClass tab = new TabClass();
                tab.Name = "DefaultTab";
                tab.IsProtected = true;
                tab.Description = Pelnomex.Controls.Properties.Resources.AttachmentsTooltip;
                tab.TabIndex = 0;
                tab.TabPelnomex = "1";
                
                TabDataClass.Instance.AddTabEntry(ref tab);
                TabDataClass.Instance.InitSqlClass();
                TabDataClass.Instance.LoadTabs();
            }
            
            AddTabPages();
        }

        /// <summary>
        /// add the tabs for the files
        /// </summary>
        private void AddTabPages()
        {
            // A fresh manager list, plus clearing the send-to submenu and the navigator, keeps all
            // three collections in step when init runs again from Refresh.
            TabPageManager = new List<BaseTabPage>();
            
            kcmSendToItems.Items.Clear();
            FileNavigator.Pages.Clear();

            // Pages are created in the order TabClass's own sort gives.
            TabDataClass.Instance.TabList.Sort();
            TabDataClass.Instance.TabList.ForEach(tc =>
            {
                CreateAddTab(tc);
                // Lets pending UI messages be processed between pages while many tabs are built.
                Application.DoEvents(); 
            });
        }

        private void CreateAddTab(TabClass tc)
        {
            // The page starts at the navigator's size. BeginTabLayOut and EndTabLayOut bracket
            // every property change below.
            ListTabPage page = new ListTabPage(FileNavigator.Size);
            page.FileRootPath = PatientInfoClass.PatientPath;
            page.BeginTabLayOut();

            // Each page's list events come back to this control's handlers. Those handlers read
            // SelectedPage, not the sender.
            page.ItemActivate += new EventHandler(ItemActivate);
            page.SelectedIndexChanged += new EventHandler(SelectedIndexChanged);
            page.MouseMovedEvent += MouseMovedEvent;
            page.ItemRenamed += new ItemRenameHandler(LstpItemRenamed);

            page.TabName = tc.Name;

            // This branch runs only when the stored name is "DefaultTab" and the Attachments
            // resource holds that same text. Otherwise the stored name and description are shown
            // as they are.
            if (tc.Name.Equals("DefaultTab") && tc.Name == Pelnomex.Controls.Properties.Resources.Attachments)
            {
                page.DisplayName = Pelnomex.Controls.Properties.Resources.Attachments;
                page.ToolTipTitle = Pelnomex.Controls.Properties.Resources.Attachments;
                page.Text = Pelnomex.Controls.Properties.Resources.Attachments;
                page.TextTitle = Pelnomex.Controls.Properties.Resources.Attachments;
                page.TextDescription = Pelnomex.Controls.Properties.Resources.Attachments;
            }
            else
            {
                page.DisplayName = tc.Name;
                page.ToolTipBody = tc.Description;
                page.ToolTipTitle = tc.Name;
                page.Text = tc.Name;
                page.TextTitle = tc.Name;
                page.TextDescription = tc.Name;
                page.TabDescription = tc.Description;
            }

            // A default tab whose stored description still equals the attachments tooltip resource
            // shows that resource as its tooltip body and description.
            if (tc.Name.Equals("DefaultTab") && tc.Description == Pelnomex.Controls.Properties.Resources.AttachmentsTooltip)
            {
                page.ToolTipBody = Pelnomex.Controls.Properties.Resources.AttachmentsTooltip;
                page.TabDescription = Pelnomex.Controls.Properties.Resources.AttachmentsTooltip;
            }
            
            // TabTag and Tag both hold the TabClass. UpdateTabIndex reads Tag, while the rename,
            // delete and reorder code reads TabTag.
            page.TabId = tc.TabId;
            page.IsProtected = tc.IsProtected;
            page.Name = tc.Name;
            page.TabTag = tc;
            page.Tag = tc;
            // Gives the page its own send-to item and attaches the shared file context menu.
            AddToContextMenuToBaseTab(page, tc.Name, tc.TabId);
            
            page.EndTabLayOut();

            // The page is added to the manager list and the navigator together, so lookups and
            // display stay in step.
            TabPageManager.Add(page);
            FileNavigator.Pages.Add(page);
        }

        /// <summary>
        /// Handles a finished label edit on the selected item. The file is found through the item's
        /// DocumentClass, renamed on disk, and then the document record is renamed. A DocumentClass
        /// built from the old name is passed as OldDocClass in the event args.
        /// </summary>
        private void LstpItemRenamed(string origName, string newName)
        {
            FileInfo FileInfo = ((DocumentClass)SelectedPage.SelectedItem.Tag).ItemFileInfo;
            DocumentClass dc = DocumentDataClass.Instance.GetFileGroup(FileInfo);
            DocumentClass pdc = new DocumentClass(origName);

            DocumentEventArgs de = new DocumentEventArgs();
            de.DocClass = dc;
            de.OldDocClass = pdc;
            de.DocumentAction = DocumentEventArgs.Action.rename;
            
            // Nothing happens when no record is found or the file is gone. dc.Name is assigned
            // before the move, so it already holds newName if the catch below runs.
            if (dc != null && FileInfo.Exists)
            {
                dc.Name = newName;
                try
                {
                    dc.OriginalName = origName;
                    // Moving within the same directory renames the file, so C:\p\a.pdf with
                    // newName b.pdf becomes C:\p\b.pdf. The database rename and OnFileRenamed
                    // follow only if the move succeeds.
                    FileInfo.MoveTo(Path.Combine(FileInfo.Directory.FullName, newName));
                    DocumentDataClass.Instance.RenameDocument(dc);

                    if (OnFileRenamed != null)
                    {
                        OnFileRenamed(de);
                    }
                }
                catch (System.IO.IOException ee)
                {
                    ErrorLog.WriteDebugLog("File is in use and cannot be renamed");
                    ErrorLog.WriteErrorLog(ee, "10006");
                    MessageBox.Show("File is in use and cannot be renamed. Please close the page and try again", "File in use", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnSpecRefresh_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Refresh display
        /// </summary>
        public void Refresh()
        {
            // The selected tab position is saved because FileGroupInit clears and rebuilds every
            // page.
            int i = FileNavigator.SelectedIndex;

            FileGroupInit();

            // Document rows for the current patient are reloaded before LoadDocumentData reads
            // them.
            DocumentDataClass.Instance.InitSqlClass();
            DocumentDataClass.Instance.LoadData(PatientInfoClass.PatientID);

            LoadDocumentData();
            // Runs after the load, so the database check recognises files that are already
            // registered and only new ones go to the default tab.
            FileCheck(PatientInfoClass.PatientID, PatientInfoClass.PatientPath);

            // Restores the tab by position only when that position still exists. For example, a
            // saved index of 3 with only 3 pages left keeps whatever selection the rebuild
            // produced.
            if(i > -1 && i < FileNavigator.Pages.Count)
            {
                FileNavigator.SelectedIndex = i;
            }

            if (OnRefreshEvent != null)
            {
                OnRefreshEvent();
            }
        }

        private void MouseMovedEvent(ListViewEventArgs e)
        {
        }

        /// <summary>
        /// For each non-deleted document, every page is scanned and a list item is added to the
        /// page with the same TabId. A document whose TabId matches no page is not shown.
        /// </summary>
        public void LoadDocumentData()
        {
            DocumentDataClass.Instance.DocumentList.FindAll(doc => !doc.IsDeleted).ForEach(fc =>
            {
                foreach(ListTabPage lb in FileNavigator.Pages)
                {
                    if (lb.TabId == fc.TabId)
                    {
                        ListItem lvi = new ListItem(fc.Name);
                        lvi.Tag = fc;

                        // Missing files stay listed in red, with a warning placed before the
                        // summary tooltip. Their icon is looked up with the second argument set to
                        // false.
                        if (fc.ItemFileInfo.Exists == false)
                        {
                            lvi.ToolTipText = "FILE CANNOT BE FOUND!!!\r\n" + fc.Summary;
                            int IconIndexNoEx = ListTabPage.SysImageListSmall.IconIndex(fc.ItemFileInfo.FullName, false);
                            lvi.ImageIndex = IconIndexNoEx;
                            lvi.ForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            lvi.ToolTipText = fc.Summary;
                            // Read-only files are shown in bold, the same marking AddFileToTab and
                            // kcmReadOnly use.
                            if (fc.ItemFileInfo.IsReadOnly)
                            {
                                lvi.Font = new Font(lb.Font, FontStyle.Bold);
                            }

                            int IconIndexEx = ListTabPage.SysImageListSmall.IconIndex(fc.ItemFileInfo.FullName, true);
                            lvi.ImageIndex = IconIndexEx;
                        }
                        
                        // Selection is cleared after each add, so the load leaves no item
                        // selected.
                        lb.AddItem(lvi, false);
                        lb.UNSelectItems();
                    }

                    // Rebuilt for every page on each document pass, so each page ends up with its
                    // final count. For example, a page named Scans holding 2 items reads "Scans (2
                    // " followed by the plural label. With no documents at all, this line never
                    // runs.
                    lb.ToolTipTitle = string.Format("{0} ({1} {2})", lb.DisplayName, lb.ObjectCount, (lb.ObjectCount == 1) ? Pelnomex.Controls.Properties.Resources.DocumentLabel : Pelnomex.Controls.Properties.Resources.DocumentLabelPlural);
                }
            });

            if (OnFileCountChanged != null)
            {
                OnFileCountChanged(DocumentDataClass.Instance.DocumentCount);
            }

            UpdateInfo();
            MenuLogic();

            // From here on, selection changes raise OnSelectedIndexChange.
            _isLoading = false;
        }

        public void CheckAllFiles()
        {
            
        }

        /// <summary>
        /// Creates the patient folder if needed, then scans its top-level files. A file is
        /// registered when it has no non-deleted row with the same name for this patient and is
        /// neither hidden nor a system file. Such files go to the default tab with an empty
        /// description.
        /// </summary>
        public void FileCheck(string patid, string filepath)
        {
            if (Directory.Exists(filepath) == false)
            {
                Directory.CreateDirectory(filepath);
            }

            string[] strFileList = Directory.GetFiles(filepath);
            
            foreach (string s in strFileList)
            {
                FileInfo fileInfo = new FileInfo(s);

                // Single quotes in the file name are doubled to fit the SQL string literal, so
                // O'Neil.pdf is written as 'O''Neil.pdf'. patid is inserted without quotes.
                if (DocumentDataClass.Instance.HasEntry(string.Format("select 1 from DMDOC WHERE DDOC_PATID = {0} AND DDOC_NAME = '{1}' AND DDOC_ISDELETED = 0", patid, fileInfo.Name.Replace("'", "''"))) == false
                    && FileClass.IsHidden(s) == false && FileClass.IsSystem(s) == false)
                {
                    string extension = System.IO.Path.GetExtension(s);
                    // The extension match is case-sensitive, so ".XML" is not skipped by this
                    // switch.
                    switch (extension)
                    {
                        case ".xml":
                        case ".db":
                            break;

                        default:
                            AddFileToTab(fileInfo, TabDataClass.Instance.GetDefaultTabId(), string.Empty);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// add a file to a tab and register it as a document
        /// </summary>
        /// <param name="fi">file to add</param>
        /// <param name="tabid">id of the tab to add the file to</param>
        /// <param name="description">description of the document</param>
        /// <returns>the document that was added</returns>
        public DocumentClass AddFileToTab(FileInfo fi, int tabid, string description)
        {
            // tabid must match a page in TabPageManager, because the page found here is used
            // directly.
            BaseTabPage btp = FindTabByID(tabid); 
            // A tab that receives a file becomes protected both in memory and in storage.
            // CloseAction and kcmDelete_Click then refuse to remove it.
            btp.IsProtected = true;

            TabDataClass.Instance.ProtectTab(tabid);
            DocumentClass fc = new DocumentClass();

            fc.Name = fi.Name;
            fc.TabId = tabid;
            // LastModified is taken from the file's last access time, as a string in the current
            // culture.
            fc.LastModified = fi.LastAccessTime.ToString();
            fc.PatId = PatientInfoClass.PatientID;
            fc.ItemFileInfo = fi;
            fc.DateAdded = DateTime.Now.ToString();
            fc.Description = description;
            fc.User = CurrentUser;
            
            // The item shows the time added as a subitem. Handlers read the DocumentClass back
            // from Tag.
            ListItem lvi = new ListItem(fi.Name);
            lvi.SubItems.Add(DateTime.Now.ToString());
            lvi.Tag = fc;

            if (fi.IsReadOnly != false)
            {
                lvi.Font = new Font(lvi.Font, FontStyle.Bold);
            }
            
            lvi.ImageIndex = ListTabPage.SysImageListSmall.IconIndex(fc.ItemFileInfo.FullName, true);
            
            btp.AddItem(lvi, true);

            DocumentDataClass.Instance.AddDocument(ref fc);

            MenuLogic();
            // Clears selection on every page, so the new item is not left selected.
            UNSelectAllItems();

            if (OnFileCountChanged != null)
            {
                OnFileCountChanged(DocumentDataClass.Instance.DocumentCount);
            }
            
            if (OnFileAdded != null)
            {
                OnFileAdded(fc);
            }

            UpdateInfo();
            return fc;
        }

        /// <summary>
        /// Removes the item from its page first and then the record from the store. If no page has
        /// the document's TabId, the method returns without touching the store.
        /// </summary>
        public void RemoveFile(DocumentClass dc)
        {
            BaseTabPage lb = FindTabByID(dc.TabId);
            
            if(lb == null) return;
            
            lb.RemoveItem(dc.ItemFileInfo);
            DocumentDataClass.Instance.RemoveDocument(dc);
            
            if (OnFileCountChanged != null)
            {
                OnFileCountChanged(DocumentDataClass.Instance.DocumentCount);
            }

            UpdateInfo();
        }

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedPage is taken from the navigator rather than from the sender.
            SelectedPage = (ListTabPage)FileNavigator.SelectedPage;
            
            if(SelectedPage == null) return;

            if (_isLoading) return;
            
            // The info lines and UpdateInfo run only when a handler is subscribed and an item is
            // selected. The lines come from the item's own Tag, while ActiveFile and the event use
            // the record that GetFileGroup returns, and the event is skipped when that record is
            // null.
            if (OnSelectedIndexChange != null && SelectedPage.SelectedItem != null)
            {
                DocumentClass dc = DocumentDataClass.Instance.GetFileGroup((DocumentClass)SelectedPage.SelectedItem.Tag);
                ActiveFile = dc;
                
                // LastModified and AddedBy are format resources. AddedBy takes the user as {0} and
                // the date added as {1}.
                string line1 = string.Format(Pelnomex.Controls.Properties.Resources.LastModified, ((DocumentClass)SelectedPage.SelectedItem.Tag).LastModified);
                kryptoInfoGroup.ValuesPrimary.Heading = line1;

                string line2 = string.Format(Pelnomex.Controls.Properties.Resources.AddedBy, ((DocumentClass)SelectedPage.SelectedItem.Tag).User, ((DocumentClass)SelectedPage.SelectedItem.Tag).DateAdded);
                kryptoInfoGroup.ValuesSecondary.Heading = line2;

                if(dc != null)
                {
                    OnSelectedIndexChange(dc);
                }

                UpdateInfo();
            }
        }

        private void ItemActivate(object sender, EventArgs e)
        {
                // The record is resolved from the file info. Activation is raised only if a record
                // exists and the file is on disk, so items shown in red as missing are not
                // activated this way.
                if (OnFileActivated != null && SelectedPage.SelectedItem != null)
                {
                    FileInfo FileInfo = ((DocumentClass)SelectedPage.SelectedItem.Tag).ItemFileInfo;
                    DocumentClass dc = DocumentDataClass.Instance.GetFileGroup(FileInfo);
                    
                    if (dc != null && FileInfo.Exists)
                    {
                        FindTabByID(dc.TabId);
                        OnFileActivated(dc);
                    }
                }
        }

        /// <summary>
        /// Raises OnFileActivated straight from the given item's Tag, without the record lookup and
        /// existence check that ItemActivate makes.
        /// </summary>
        public void ActivateItem(TabEventArgs te)
        {
            DocumentClass dc = (DocumentClass)te.listViewItem.Tag;
            OnFileActivated(dc);
        }

        private void FileNavigator_SelectedPageChanged(object sender, EventArgs e)
        {
            // SelectedPage keeps its previous value when the navigator reports no page.
            if (FileNavigator.SelectedPage != null)
            {
                SelectedPage = (ListTabPage)FileNavigator.SelectedPage;
            }
            
            UpdateInfo();
            MenuLogic();
        }

        private void FileNavigator_CloseAction(object sender, ComponentFactory.Krypton.Navigator.CloseActionEventArgs e)
        {
            ListTabPage lvp = (ListTabPage)FileNavigator.SelectedPage;
            // The default tab and any tab that has received files are protected. Setting the
            // action to None stops them from closing.
            if (lvp.IsProtected == true)
            {
                e.Action = CloseButtonAction.None;
            }
        }

        private void UpdateInfo()
        {
            // Exceptions from OnInfoChange handlers, or from reading a null SelectedPage, are
            // swallowed here. The two lines after the try read SelectedPage outside it.
            if (OnInfoChange != null)
            {
                try
                {
                    OnInfoChange(SelectedPage.DisplayName, SelectedPage.ObjectCount);
                }
                catch
                {
                }
            }
            
            SelectedPage.ToolTipTitle = string.Format("{0} ({1} {2})", SelectedPage.DisplayName, SelectedPage.ObjectCount, (SelectedPage.ObjectCount == 1) ? Pelnomex.Controls.Properties.Resources.DocumentLabel : Pelnomex.Controls.Properties.Resources.DocumentLabelPlural);
            // The header shows the total document count. The singular label is used only for
            // exactly 1, so 0 and 2 both take the plural.
            kryptoFileGroup.ValuesSecondary.Heading = string.Format("{0} {1} ", DocumentDataClass.Instance.DocumentCount, (DocumentDataClass.Instance.DocumentCount == 1) ? Pelnomex.Controls.Properties.Resources.DocumentLabel : Pelnomex.Controls.Properties.Resources.DocumentLabelPlural);
        }

        public void UNSelectAllItems()
        {
            foreach (ListTabPage lvp in FileNavigator.Pages)
            {
                lvp.UNSelectItems();
            }
        }

        public void ClearPages()
        {
            // Clears the tab list, the manager list and the navigator. The send-to submenu keeps
            // its items until AddTabPages clears them.
            TabDataClass.Instance.ClearTabList();
            TabPageManager.Clear();
            FileNavigator.Pages.Clear();
        }
        
        public void FocusTab(int tabID)
        {
            BaseTabPage btp = FindTabByID(tabID);
            
            // Selects the page only when the one found by id is among the navigator's pages.
            if(FileNavigator.Pages.Contains(btp) == true)
            {
                FileNavigator.SelectedPage = btp;
            }
        }

        public void FindAndSelectItem(DocumentClass dc)
        {
            // If no page has the document's TabId, the FindItem call fails and the exception is
            // swallowed, so the call leaves the selection as it was.
            try
            {
                BaseTabPage btp = FindTabByID(dc.TabId);
                if (btp != null)
                {
                    FileNavigator.SelectedPage = btp;
                }
                
                ((ListTabPage)btp).FindItem(dc.Name);
            }
            catch
            {
            }
        }

        public BaseTabPage FindTabByID(int tabId)
        {
            return TabPageManager.Find(ip => ip.TabId == tabId);
        }

        public BaseTabPage FindTabByName(string name)
        {
            return TabPageManager.Find(ip => ip.Name == name);
        }

        public BaseTabPage FindTabByDocId(string DocId, BaseTabPage iPage)
        {
            // Matches a page of the same TypeOfTab as iPage whose Tag is a DocumentClass with the
            // given DocId. Pages built by CreateAddTab hold a TabClass in Tag.
            return TabPageManager.Find(c => c.TypeOfTab == iPage.TypeOfTab && c.Tag is DocumentClass && ((DocumentClass)c.Tag).DocId == DocId);
        }

        public bool IsFileSelected()
        {
            // Reads SelectedPage, so a page must have been selected before this is called.
            if (SelectedPage.SelectedItem != null)
            {
                return true;
            }

            return false;
        }

        private void MenuLogic()
        {
            // With no page selected, both delete controls stay as they were.
            if (SelectedPage == null)
            {
                return;
            }
            
            // The delete-tab controls in the tab menu and on the toolbar are enabled together.
            // That happens only when the page reports CanRemove and is not named DefaultTab.
            if (SelectedPage.CanRemove && SelectedPage.Name != "DefaultTab")
            {
                kcmDeleteTab.Enabled = true;
                tsTabDelete.Enabled = true;
            }
            else
            {
                kcmDeleteTab.Enabled = false;
                tsTabDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The stored type is pushed to the pages present at the time of the call. CreateAddTab
        /// does not apply it to pages built later.
        /// </summary>
        public void SetListActivation(ItemActivation activation)
        {
            ListActivationType = activation;
            foreach (ListTabPage lvp in FileNavigator.Pages)
            {
                lvp.SetListActivation(activation);
            }
        }

        private void FileNavigator_ShowContextMenu(object sender, ComponentFactory.Krypton.Navigator.ShowContextMenuArgs e)
        {
            // The tab menu is always shown, and delete enablement is updated before it displays.
            e.Cancel = false;
            e.KryptonContextMenu = kcmNavigator;
            MenuLogic();
        }

        #endregion

        #region Context Menu
        
        /// <summary>
        /// Writes 1-based positions, so the first page gets TabIndex 1 and the fifth gets 5. Both
        /// the store and the in-memory TabClass are updated, which lets REOrderPages place each
        /// page at TabIndex - 1.
        /// </summary>
        private void UpdateTabIndex()
        {
            for (int i = 0; i < FileNavigator.Pages.Count; i++)
            {
                TabClass tc = (TabClass)FileNavigator.Pages[i].Tag;
                TabDataClass.Instance.UpdateTabIndex(tc.TabId, i + 1);

                if (tc != null)
                {
                    tc.TabIndex = i + 1;
                }
            }
        }

        /// <summary>
        /// The selected page is removed and reinserted at 0, then reselected so it stays current.
        /// All stored indexes are then renumbered from the new order.
        /// </summary>
        private void kcmFirst_Click(object sender, EventArgs e)
        {
            KryptonPage pg = FileNavigator.SelectedPage;

            FileNavigator.Pages.Remove(pg);
            FileNavigator.Pages.Insert(0, pg);
            FileNavigator.SelectedPage = pg;

            UpdateTabIndex();
        }

        private void kcmPrevious_Click(object sender, EventArgs e)
        {
            KryptonPage pg = FileNavigator.SelectedPage;
            int idx = FileNavigator.SelectedIndex;
            // A page that is already first does not move. For example, the page at index 2 is
            // reinserted at 1 and swaps with its left neighbour.
            if (idx == 0) return;

            FileNavigator.Pages.Remove(pg);
            FileNavigator.Pages.Insert(idx - 1, pg);
            FileNavigator.SelectedPage = pg;
            
            UpdateTabIndex();
        }

        private void kcmNext_Click(object sender, EventArgs e)
        {
            KryptonPage pg = FileNavigator.SelectedPage;
            int idx = FileNavigator.SelectedIndex;

            // A page that is already last does not move. Otherwise it is reinserted one place
            // right, so index 1 of 4 moves to 2.
            if (idx == FileNavigator.Pages.Count - 1) return;

            FileNavigator.Pages.Remove(pg);
            FileNavigator.Pages.Insert(idx + 1, pg);
            FileNavigator.SelectedPage = pg;
            
            UpdateTabIndex();
        }

        private void kcmLast_Click(object sender, EventArgs e)
        {
            KryptonPage pg = FileNavigator.SelectedPage;

            // Add appends to the end, moving the selected page to the last position before
            // renumbering.
            FileNavigator.Pages.Remove(pg);
            FileNavigator.Pages.Add(pg);
            FileNavigator.SelectedPage = pg;

            UpdateTabIndex();
        }

        private void kcmRename_Click(object sender, EventArgs e)
        {
            TabClass tc = (TabClass)((ListTabPage)FileNavigator.SelectedPage).TabTag;
            // The current name is recorded as OriginalName before the dialog opens. On OK, the
            // TabClass, the page text and tooltips, and the send-to item are updated before the
            // stored row is renamed.
            tc.OriginalName = tc.Name;

            InPutForm fm = new InPutForm();
            if(fm.ShowEdit(InPutForm.FormMode.Edit, Pelnomex.Controls.Properties.Resources.EditTab, tc.Name, tc.Description) == DialogResult.OK)
            {
                tc.Name = fm.TabName;
                tc.Description = fm.Description;

                SelectedPage.DisplayName = fm.TabName;
                FileNavigator.SelectedPage.Text = tc.Name;
                FileNavigator.SelectedPage.ToolTipTitle = tc.Name;
                FileNavigator.SelectedPage.ToolTipBody = tc.Description;
                // The item is removed and re-added, so a renamed tab moves to the end of the
                // send-to submenu.
                RenameContextMenuItem((ListTabPage)FileNavigator.SelectedPage, tc.Name);
                TabDataClass.Instance.RenameTabEntry(ref tc);

                UpdateInfo();

                if (OnTabRenamed != null)
                {
                    OnTabRenamed();
                }
            }
        }

        private void kcmAdd_Click(object sender, EventArgs e)
        {
            InPutForm fm = new InPutForm();
            if (fm.ShowNew(Pelnomex.Controls.Properties.Resources.NewTab) == DialogResult.OK)
            {
                TabClass tc = new TabClass();
                // User-created tabs start unprotected with TabPelnomex "0", unlike the default
                // tab's "1". They are placed after the existing tabs.
                tc.IsProtected = false;
                tc.Name = fm.TabName;
                tc.Description = fm.Description;
                tc.TabPelnomex = "0";
                tc.TabIndex = TabDataClass.Instance.GetNextIndex();
                
                // The tab is stored before its page is built, and FocusTab then selects the new
                // page by tc.TabId.
                TabDataClass.Instance.AddTabEntry(ref tc);
                CreateAddTab(tc);
                UpdateInfo();

                this.FocusTab(tc.TabId);

                if (OnTabAdded != null)
                {
                    OnTabAdded();
                }
            }
        }

        private void kcmDelete_Click(object sender, EventArgs e)
        {
            // Protected tabs are left as they are, but UpdateInfo, MenuLogic and OnTabRemoved run
            // in either case.
            if (((ListTabPage)FileNavigator.SelectedPage).IsProtected == false)
            {
                // The TabClass leaves TabList, its send-to item leaves the submenu and its row is
                // removed. Each step reads FileNavigator.SelectedPage, so the page itself is
                // removed from the navigator last.
                TabDataClass.Instance.TabList.Remove((TabClass)((ListTabPage)FileNavigator.SelectedPage).TabTag);

                RemoveContextMenuItem((ListTabPage)FileNavigator.SelectedPage);
                TabClass tc = (TabClass)((ListTabPage)FileNavigator.SelectedPage).TabTag;
                TabDataClass.Instance.RemoveTabEntry(ref tc);
                // Lookups by id or name must no longer find the deleted tab.
                TabPageManager.Remove((BaseTabPage)FileNavigator.SelectedPage);
                FileNavigator.Pages.Remove(FileNavigator.SelectedPage);
            }

            UpdateInfo();
            MenuLogic();

            if (OnTabRemoved != null)
            {
                OnTabRemoved();
            }
        }

        /// <summary>
        /// Moves every selected item on the current page to the tab that the clicked send-to item
        /// names. The navigator is disabled while this runs.
        /// </summary>
        private void sendToTabItem_Click(object sender, EventArgs e)
        {
            if (OnFileMovedStarted != null)
            {
                OnFileMovedStarted();
            }
            FileNavigator.Enabled = false;
            // The selection is copied first, because removing items from the page would change the
            // live SelectedItems collection during the loop.
            ArrayList lvic = new ArrayList(SelectedPage.SelectedItems);
            DocumentEventArgs de = new DocumentEventArgs();

            foreach (ListItem lvi in lvic)
            {
                DocumentClass dc = (DocumentClass)(lvi.Tag);
                // The shallow copy is taken before TabId changes, so OnFileMoved receives the
                // document as it was before the move.
                DocumentClass copy_dc = dc.ShallowCopy();

                ListTabPage lt = (ListTabPage)FindTabByID(dc.TabId);
                if (lt != null)
                {
                    // The item leaves its source page before the target is looked up.
                    lt.RemoveItem(dc.ItemFileInfo);
                    de.DocList.Add(dc);
                
                    // The target is found by the item's text, which is the tab name, and then by
                    // the tab id. AddToContextMenuToBaseTab stores that id as an int in Tag, so
                    // parsing its string form gives it back.
                    string stringToSearch = ((KryptonContextMenuItem)sender).Text;
                    int tabID = int.Parse(((KryptonContextMenuItem)sender).Tag.ToString(), System.Globalization.CultureInfo.CurrentCulture);

                    ListTabPage dlt = (ListTabPage)FindTabByName(stringToSearch);
                    if (dlt == null)
                    {
                        dlt = (ListTabPage)FindTabByID(tabID);
                    }

                    if (dlt == null)
                    {
                        // The document goes back to its own tab.
                        lt.MoveItem(lvi);
                        Console.WriteLine("Tab To move Document to was not found!");
                        continue;
                    }
                    else
                    {
                        dlt.MoveItem(lvi);
                        dlt.UNSelectItems();
                    }
                    
                    // The receiving tab becomes protected in memory and in storage. The document's
                    // new TabId is then saved.
                    dlt.IsProtected = true;
                    TabDataClass.Instance.ProtectTab(dlt.TabId);

                    dc.TabId = dlt.TabId;
                    DocumentDataClass.Instance.UpdateDocumentTabId(dc);
                    
                    // Only the target page's tooltip title is rebuilt here. UpdateInfo below
                    // refreshes the selected page and the total header.
                    dlt.ToolTipTitle = string.Format("{0} ({1} {2})", dlt.DisplayName, dlt.ObjectCount, (dlt.ObjectCount == 1) ? Pelnomex.Controls.Properties.Resources.DocumentLabel : Pelnomex.Controls.Properties.Resources.DocumentLabelPlural);
                    UpdateInfo();
                    MenuLogic();

                    if (OnFileMoved != null)
                    {
                        OnFileMoved(copy_dc, dc);
                    }
                }
            }

            FileNavigator.Enabled = true;
            if (OnFileMovedComplete != null)
            {
                OnFileMovedComplete();
            }
        }

        /// <summary>
        /// Each page owns one send-to item, with the tab name as Text and the tab id as Tag. The
        /// page keeps it in ContextItem so rename, delete and the file menu can find it, and every
        /// page shares kcmFileContextMenu.
        /// </summary>
        private void AddToContextMenuToBaseTab(BaseTabPage page, string text, int tabid)
        {
            KryptonContextMenuItem sendToItem = new KryptonContextMenuItem();
            sendToItem.ImageTransparentColor = System.Drawing.Color.Empty;
            sendToItem.Text = text;
            sendToItem.Tag = tabid;
            sendToItem.Click += new System.EventHandler(sendToTabItem_Click);

            kcmSendToItems.Items.AddRange(new KryptonContextMenuItemBase[] { sendToItem });
            page.ContextItem = sendToItem;
            page.KryptonContextMenu = kcmFileContextMenu;
        }

        private void RemoveContextMenuItem(BaseTabPage page)
        {
            kcmSendToItems.Items.Remove(page.ContextItem);
        }

        private void RenameContextMenuItem(BaseTabPage page, string text)
        {
            kcmSendToItems.Items.Remove(page.ContextItem);
            page.ContextItem.Text = text;
            kcmSendToItems.Items.Add(page.ContextItem);
        }

        private void kcmStackTabs_Click(object sender, EventArgs e)
        {
            // Shows the tab bar on multiple rows and hides the navigator buttons. The designer
            // starts this menu item hidden.
            FileNavigator.Bar.BarMultiline = BarMultiline.Multiline;
            FileNavigator.Button.ButtonDisplayLogic = ButtonDisplayLogic.None;
        }
        #endregion

        #region File Context Menu

        private void kcmRenameFile_Click(object sender, EventArgs e)
        {
            // Label editing is turned on and started for the selected item. LstpItemRenamed
            // handles the page's ItemRenamed event.
            if (SelectedPage.SelectedItem != null)
            {
                SelectedPage.SelectedItem.ListView.LabelEdit = true;
                SelectedPage.SelectedItem.BeginEdit();
            }
        }

        private void kcmDeleteFile_Click(object sender, EventArgs e)
        {
            // Delete, add and open only relay the click to the host through their events.
            if (OnDeleteFileClick != null)
            {
                OnDeleteFileClick(new EventArgs());
            }
        }

        private void kcmAddFile_Click(object sender, EventArgs e)
        {
            if (OnAddFileClick != null)
            {
                OnAddFileClick(new EventArgs());
            }
        }

        private void kcmOpenFile_Click(object sender, EventArgs e)
        {
            if (OnFileOpenClick != null)
            {
                OnFileOpenClick(new EventArgs());
            }
        }

        private void kcmReadOnly_Click(object sender, EventArgs e)
        {
            // The selected item turns bold only when a handler is subscribed, the same marking
            // used for read-only files.
            if (OnFileLockClick != null)
            {
                OnFileLockClick(new EventArgs());
                SelectedItem.Font = new Font(SelectedPage.Font, FontStyle.Bold);
            }
        }
        
        /// <summary>
        /// Describes a copy of the selected document and passes the source and copy to
        /// OnFileDuplicated. No file is copied here.
        /// </summary>
        private void kcmDuplicateFile_Click(object sender, EventArgs e)
        {
            DocumentClass dc = DocumentDataClass.Instance.GetFileGroup((DocumentClass)SelectedPage.SelectedItem.Tag);
            InPutForm fm = new InPutForm();
            if(fm.ShowEdit(InPutForm.FormMode.Duplicate, Pelnomex.Controls.Properties.Resources.DuplicateFile, dc.Name, dc.Description) == DialogResult.OK)
            {
                // A new name equal to the current one, ignoring case, does nothing.
                if(dc.Name.ToLower() == fm.TabName.ToLower())
                {
                    return;
                }

                // The original extension always replaces the typed one. For example, report.pdf
                // with "copy" or "copy.txt" entered becomes copy.pdf in the same folder.
                string duplicatePath = Path.Combine(dc.ItemFileInfo.DirectoryName, Path.ChangeExtension(fm.TabName, dc.ItemFileInfo.Extension));
                
                DocumentClass copy_dc = new DocumentClass();
                copy_dc.ItemFileInfo = new FileInfo(duplicatePath);
                copy_dc.PatId = dc.PatId;
                copy_dc.User = dc.User;
                copy_dc.TabId = dc.TabId;
                copy_dc.Name = Path.ChangeExtension(fm.TabName, dc.ItemFileInfo.Extension);
                copy_dc.LastModified = DateTime.Now.ToString();
                copy_dc.DateAdded = DateTime.Now.ToString();
                // Occurrences of the original name in the entered description are replaced by the
                // new name.
                copy_dc.Description = fm.Description.Replace(dc.Name, copy_dc.Name);

                if (OnFileDuplicated != null)
                {
                    OnFileDuplicated(dc, copy_dc);
                }
            }
        }

        private void kcmCopyPath_Click(object sender, EventArgs e)
        {
            try
            {
                DocumentClass dc = DocumentDataClass.Instance.GetFileGroup((DocumentClass)SelectedPage.SelectedItem.Tag);

                Clipboard.Clear();
                // The full path goes on the clipboard as text, and passing true keeps it there
                // after the application exits. Any failure, such as nothing being selected, is
                // ignored.
                Clipboard.SetDataObject(dc.ItemFileInfo.FullName, true);
            }
            catch
            {
            }
        }

        private void kcmFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With nothing selected, every file action except Add is disabled.
            if (SelectedPage.SelectedItem == null)
            {
                kcmSendTo.Enabled = false;
                kcmDeleteFile.Enabled = false;
                kcmRenameFile.Enabled = false;
                kcmDuplicate.Enabled = false;
                kcmOpenFile.Enabled = false;
                kcmReadOnly.Enabled = false;
                kcmEmailFile.Enabled = false;
                kcmCopyPath.Enabled = false;
            }
            else
            {
                // The current page's own send-to item is disabled, so files can't be sent to the
                // tab they are already on. Closing and Closed turn it back on.
                SelectedPage.ContextItem.Enabled = false;
                kcmSendTo.Enabled = true;
                kcmDeleteFile.Enabled = true;
                kcmAddFile.Enabled = true;
                kcmRenameFile.Enabled = true;
                kcmDuplicate.Enabled = true;
                kcmOpenFile.Enabled = true;
                kcmReadOnly.Enabled = true;
                kcmEmailFile.Enabled = true;
                kcmCopyPath.Enabled = true;

                DocumentClass dc = DocumentDataClass.Instance.GetFileGroup((DocumentClass)SelectedPage.SelectedItem.Tag);
                if (dc != null)
                {
                    string ext = dc.ItemFileInfo.Extension.ToLower();
                    FileType ft = FileClass.GetFileType(ext);
                }
            }
        }

        private void kcmFile_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs on close as well as in Closing. It re-enables the page's send-to item along
            // with send-to, delete and rename.
            SelectedPage.ContextItem.Enabled = true;
            kcmSendTo.Enabled = true;
            kcmDeleteFile.Enabled = true;
            kcmRenameFile.Enabled = true;
        }

        private void kcmFile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Re-enables the page's send-to item and the send-to, delete and rename entries that
            // Opening may have turned off.
            SelectedPage.ContextItem.Enabled = true;
            kcmSendTo.Enabled = true;
            kcmDeleteFile.Enabled = true;
            kcmRenameFile.Enabled = true;
        }
        #endregion

        #region Re-Order Tabs

        private void tsTabReorder_Click(object sender, EventArgs e)
        {
            TabOrderForm tof = new TabOrderForm();
            tof.ShowDialog();
            
            // The pages are rebuilt only when the order form reports a change.
            if(tof.IsDirty)
            {
                REOrderPages();
            }
        }

        /// <summary>
        /// Places each page at slot TabIndex - 1, using the 1-based indexes in the TabClass
        /// objects. For example, indexes 2, 1, 3 put the second page first. An index outside
        /// 1..Count throws, and the exception is swallowed after the navigator has already been
        /// cleared.
        /// </summary>
        public void REOrderPages()
        {
            ListTabPage[] pages = new ListTabPage[FileNavigator.Pages.Count];
            ListTabPage[] sortedPages = new ListTabPage[FileNavigator.Pages.Count];

            try
            {
                FileNavigator.Pages.CopyTo(pages, 0);
                FileNavigator.Pages.Clear();
                
                foreach (ListTabPage ltp in pages)
                {
                    TabClass tc = (TabClass)ltp.TabTag;
                    sortedPages[tc.TabIndex - 1] = ltp;
                }

                FileNavigator.Pages.AddRange(sortedPages);
            }
            catch
            {
            }
        }
        #endregion

        private void kcmEmailFile_Click(object sender, EventArgs e)
        {
            EmailDocument();
        }

        public void EmailDocument()
        {
            try
            {
                // All selected items go into one email. The subject joins their names after
                // "Emailing: ", so a.pdf and b.doc give "Emailing: a.pdf, b.doc". The HTML body
                // lists one name per line between the header and footer, and the full paths go as
                // attachments.
                string[] FileNames = new string[SelectedItems.Count];
                int i = 0;
                string subject = "Emailing: ";

                string body = Pelnomex.Controls.Properties.Resources.EmailHeader + "<br>";

                foreach (ListViewItem lvi in SelectedItems)
                {
                    subject += ((DocumentClass)lvi.Tag).ItemFileInfo.Name;
                    // i counts the items already handled, so the comma is left off after the last
                    // name.
                    if (i < SelectedItems.Count - 1)
                    {
                        subject += ", ";
                    }
                    
                    body += ((DocumentClass)lvi.Tag).ItemFileInfo.Name + "<br>";
                    FileNames[i++] = ((DocumentClass)lvi.Tag).ItemFileInfo.FullName;
                }

                body += "<br><br>";
                body += Pelnomex.Controls.Properties.Resources.EmailFooter;

                EmailClass.SendMail(subject, body, FileNames);
            }
            catch (Exception ex)
            {
                TaskDialog.MessageBox(
                    Pelnomex.Controls.Properties.Resources.EmailError,
                    Pelnomex.Controls.Properties.Resources.EmailErrorMsg,
                    "Error Message:\r\n" + ex.Message + "\r\n\r\n" + string.Format(Pelnomex.Controls.Properties.Resources.ContactSupport,"10020", Environment.NewLine),
                    ETaskDialogButton.OK,
                    ESysIcon.Error);

                ErrorLog.WriteErrorLog(ex, "10020");
            }
        }
    }
}
