/*
 * Lets the user reorder the tabs in a list box filled in the constructor from
 * TabDataClass.Instance.TabList, sorted by TabIndex; Up and Down move the selected entry one
 * place. On OK the tabs are renumbered from 1 in list order, only the numbers that changed are
 * stored through UpdateTabIndex, and IsDirty is set when any changed. Cancel closes with no tab
 * touched, since moving entries changes only the list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelnomex.Data;

namespace Pelnomex.Controls
{
    /// <summary>
    /// Puts the tabs in the order the user chooses. On OK the tabs are numbered 1 to n in that
    /// order and stored, and IsDirty tells that the order changed.
    /// </summary>
    public class TabOrderForm : Form
    {
        private readonly ListBox lstTabs = new ListBox { Name = "lstTabs", Location = new Point(12, 12), Size = new Size(220, 184) };

        public TabOrderForm()
        {
            Text = "Tab Order";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 208);
            Button btnUp = new Button { Name = "btnUp", Text = "Up", Location = new Point(243, 12), Size = new Size(75, 24) };
            Button btnDown = new Button { Name = "btnDown", Text = "Down", Location = new Point(243, 42), Size = new Size(75, 24) };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(243, 142), Size = new Size(75, 24) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(243, 172), Size = new Size(75, 24) };
            btnUp.Click += (sender, e) => Move(-1);
            btnDown.Click += (sender, e) => Move(1);
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lstTabs, btnUp, btnDown, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The list holds the tab objects themselves, which btnOK_Click casts back to TabClass;
            // sorting makes it start in the current order.
            lstTabs.Items.AddRange(TabDataClass.Instance.TabList.OrderBy(tc => tc.TabIndex).Cast<object>().ToArray());
            if (lstTabs.Items.Count > 0)
                lstTabs.SelectedIndex = 0;
        }

        public bool IsDirty { get; private set; }

        private void Move(int step)
        {
            int from = lstTabs.SelectedIndex, to = from + step;
            // With nothing selected (-1), or a move past either end, nothing happens; Up on the
            // first entry gives to = -1.
            if (from < 0 || to < 0 || to >= lstTabs.Items.Count)
                return;
            object tab = lstTabs.Items[from];
            lstTabs.Items.RemoveAt(from);
            lstTabs.Items.Insert(to, tab);
            // Selecting the moved entry again lets repeated clicks keep moving it.
            lstTabs.SelectedIndex = to;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lstTabs.Items.Count; i++)
            {
                TabClass tc = (TabClass)lstTabs.Items[i];
                // Only changed numbers are written: with tabs A, B, C numbered 1, 2, 3 and B moved
                // up, B becomes 1 and A becomes 2, while C keeps 3 and is not stored.
                if (tc.TabIndex != i + 1)
                {
                    IsDirty = true;
                    tc.TabIndex = i + 1;
                    TabDataClass.Instance.UpdateTabIndex(tc.TabId, tc.TabIndex);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
