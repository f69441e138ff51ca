/*
 * Shows images as 100x100 icons in a single-selection list view inside a tab page. BeginTabLayOut
 * builds the view, which is backed by an image list made in the constructor, and EndTabLayOut adds
 * it to the page. AddItemEx appends an image whose Tag text becomes the item's name, which
 * FindItem later uses to rename, remove, test and retooltip items. ObjectCount follows adds,
 * removes and clears. Selection changes record SelectedItem, which activation then wraps in a
 * TabEventArgs for ThumbNailItemActivate.
 */
using System;
using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnomex.Controls.TabControl
{
    public class ThumbnailPage : BaseTabPage
    {
        public ExtendedRenderer.KryptonListView listview;
        /// <summary>
        /// Created in the constructor, so it exists before BeginTabLayOut attaches it to the list
        /// view.
        /// </summary>
        private ImageList large_imglist;
        public delegate void ItemActivateHandler(TabEventArgs e);
        public event ItemActivateHandler ThumbNailItemActivate;
        public event EventHandler SelectedIndexChanged;

        public List<object> ThumbList = new List<object>();

        public override TabType TypeOfTab
        {
            get
            {
                return TabType.ThumbnailTabPage;
            }
        }
        public override object TabTag
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the last selected item, since OnSelectedIndexChanged only updates it when
        /// something is selected.
        /// </summary>
        public ListViewItem SelectedItem
        {
            get;
            set;
        }

        public override bool CanRemove
        {
            get
            {
                return true;
            }
        }


        public ThumbnailPage(Size size)
            : base(size)
        {
            large_imglist = new ImageList();
            large_imglist.ImageSize = new Size(100, 100);
            large_imglist.ColorDepth = ColorDepth.Depth32Bit;
        }

        public override void BeginTabLayOut()
        {
            listview = new ExtendedRenderer.KryptonListView();
            listview.Size = ParentSize;
            listview.Dock = DockStyle.Fill;
            listview.Name = "lv";
            listview.View = View.LargeIcon;
            listview.ShowGroups = false;
            listview.LargeImageList = large_imglist;
            // With single selection, SelectedItems[0] is the whole selection.
            listview.MultiSelect = false;
            listview.AllowDrop = true;
            listview.ItemActivate += OnItemActivate;
            listview.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
            listview.ShowItemToolTips = true;
        }

        public override void EndTabLayOut()
        {
            this.AddControl(listview);
        }

        public override void AddItem(object ThumbNail, bool flag)
        {
        }

        /// <summary>
        /// ThumbNail must be an Image with a non-null Tag, and ex gives the tooltip. Each image is
        /// appended, so its index is the old count; the third image added gets ImageIndex 2.
        /// </summary>
        public override void AddItemEx(object ThumbNail, bool flag, object ex)
        {
            Image img = (Image)ThumbNail;
            large_imglist.Images.Add(img);
            ListViewItem lvitem = new ListViewItem();
            lvitem.ImageIndex = large_imglist.Images.Count - 1;
            lvitem.Text = img.Tag.ToString();
            lvitem.ToolTipText = ex.ToString();
            lvitem.Tag = img.Tag;
            listview.Items.Add(lvitem);
            ObjectCount += 1;
        }



        public override void MoveItem(object obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The item whose whole text is the name, case ignored, or null. FindItemWithText alone
        /// matches the first item that begins with it, so "a.tif" would also find "a.tiff".
        /// </summary>
        private ListViewItem FindItem(string name)
        {
            // An empty list returns null without searching.
            return listview.Items.Count == 0 ? null : listview.FindItemWithText(name, false, 0, false);
        }

        public override void RenameItemEx(string oldName, string newName, object ex)
        {
            ListViewItem lvitem = FindItem(oldName);
            if (lvitem != null)
            {
                lvitem.Text = newName;
                lvitem.ToolTipText = ex.ToString();
            }
        }

        public override void RemoveItem(object obj)
        {
            ListViewItem lvitem = FindItem(obj.ToString());
            if (lvitem != null)
            {
                // The item's image stays in large_imglist, so other items keep valid image
                // indexes.
                listview.Items.Remove(lvitem);
                ObjectCount -= 1;
            }
        }

        public override bool ContainsItem(string Name)
        {
            ListViewItem lvitem = FindItem(Name);
            if (lvitem != null)
            {
                return true;
            }
            return false;
        }

        public override void ClearItem()
        {
            // Both lists are cleared together, so image indexes start again from 0.
            large_imglist.Images.Clear();
            listview.Items.Clear();
            ObjectCount = 0;
        }

        public override void SetOption(params object[] args)
        {
            // args[0] is the item name and args[1] the new tooltip. The second argument is read
            // only when an item matches.
            if (args.Length > 0)
            {
                ListViewItem lvitem = FindItem(args[0].ToString());
                if (lvitem != null)
                {
                    lvitem.ToolTipText = args[1].ToString();
                }
            }
        }

        #region Events

        
        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (listview.SelectedItems.Count > 0)
            {
                SelectedItem = listview.SelectedItems[0];
            }
            if (SelectedIndexChanged != null)
            {
                // The list view is passed on as sender.
                SelectedIndexChanged(sender, e);
            }
        }

        public void OnItemActivate(object sender, EventArgs e)
        {
            // No page is set, so the argument's ToString gives the item's text. The item is null
            // if nothing has been selected yet.
            TabEventArgs arg = new TabEventArgs();
            arg.listViewItem = this.SelectedItem;

            if (ThumbNailItemActivate != null)
            {
                ThumbNailItemActivate(arg);
            }
        }

        #endregion

    }
}
