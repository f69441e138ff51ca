using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ShellLib;

namespace Pelnomex.Controls.TabControl
{
    /// <summary>
    /// A tab that lists files, one ListItem per file with its type's icon. The user renames a file
    /// by editing its label; names with characters files cannot hold are refused.
    /// </summary>
    public class ListTabPage : BaseTabPage
    {
        /// <summary>
        /// The icons of every list, one per file extension.
        /// </summary>
        public static SysImageList SysImageListSmall = new SysImageList(SysImageListSize.SmallIcons);

        private ListView listView;

        public event EventHandler ItemActivate;
        public event EventHandler SelectedIndexChanged;
        public event ItemRenameHandler ItemRenamed;
        public event MouseMovedEventHandler MouseMovedEvent;

        public ListTabPage(Size size) : base(size)
        {
        }

        public override TabType TypeOfTab
        {
            get { return TabType.ListTabPage; }
        }

        public override object TabTag { get; set; }

        /// <summary>
        /// A protected tab stays.
        /// </summary>
        public override bool CanRemove
        {
            get { return !IsProtected; }
        }

        /// <summary>
        /// The folder of the files listed.
        /// </summary>
        public string FileRootPath { get; set; }

        public ListItem SelectedItem
        {
            get { return listView.SelectedItems.Count > 0 ? (ListItem)listView.SelectedItems[0] : null; }
        }

        public ListView.SelectedListViewItemCollection SelectedItems
        {
            get { return listView.SelectedItems; }
        }

        public ListView.SelectedIndexCollection SelectedIndices
        {
            get { return listView.SelectedIndices; }
        }

        public override void BeginTabLayOut()
        {
            SuspendLayout();
            listView = new ListView { Dock = DockStyle.Fill, View = View.List, HideSelection = false, ShowItemToolTips = true };
            SysImageListHelper.SetListViewImageList(listView, SysImageListSmall, false);
            listView.ItemActivate += (sender, e) => { if (ItemActivate != null) ItemActivate(this, e); };
            listView.SelectedIndexChanged += (sender, e) => { if (SelectedIndexChanged != null) SelectedIndexChanged(this, e); };
            listView.MouseMove += (sender, e) => { if (MouseMovedEvent != null) MouseMovedEvent(new ListViewEventArgs(listView.GetItemAt(e.X, e.Y), e.Location)); };
            listView.AfterLabelEdit += ListView_AfterLabelEdit;
        }

        public override void EndTabLayOut()
        {
            AddControl(listView);
            ResumeLayout(true);
        }

        private void ListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Rename File turns label editing on for one edit (FileGroup): left on, Mono's ListView
            // would start an edit on a click on the selected item.
            listView.LabelEdit = false;
            string oldName = listView.Items[e.Item].Text;
            if (e.Label == null || e.Label == oldName)
                return;
            if (e.Label.Trim().Length == 0 || e.Label.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0)
            {
                e.CancelEdit = true;
                Rectangle bounds = listView.Items[e.Item].Bounds;
                ToolTipHelper.SetToolTip(listView, listView, bounds.Left - listView.Left, bounds.Bottom - listView.Bottom);
                return;
            }
            if (ItemRenamed != null)
                ItemRenamed(oldName, e.Label);
        }

        /// <summary>
        /// Adds a ListItem, selected when flag is set.
        /// </summary>
        public override void AddItem(object obj, bool flag)
        {
            ListItem item = (ListItem)obj;
            listView.Items.Add(item);
            item.Selected = flag;
            ObjectCount = listView.Items.Count;
        }

        /// <summary>
        /// Takes in a ListItem that another list gave up.
        /// </summary>
        public override void MoveItem(object obj)
        {
            AddItem(obj, false);
        }

        /// <summary>
        /// Removes the item of the file (a FileInfo).
        /// </summary>
        public override void RemoveItem(object obj)
        {
            ListViewItem item = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == ((FileInfo)obj).Name);
            if (item != null)
                listView.Items.Remove(item);
            ObjectCount = listView.Items.Count;
        }

        public override void ClearItem()
        {
            listView.Items.Clear();
            ObjectCount = 0;
        }

        /// <summary>
        /// A list tab has no options.
        /// </summary>
        public override void SetOption(params object[] args)
        {
        }

        /// <summary>
        /// Selects the item of that name and brings it into view.
        /// </summary>
        public void FindItem(string name)
        {
            UNSelectItems();
            ListViewItem item = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == name);
            if (item != null)
            {
                item.Selected = true;
                item.EnsureVisible();
            }
        }

        public void UNSelectItems()
        {
            listView.SelectedItems.Clear();
        }

        public void SetListActivation(ItemActivation activation)
        {
            listView.Activation = activation;
        }
    }
}
