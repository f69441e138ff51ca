using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelnomex.Controls.Properties;
using Pelnomex.Data;

namespace Pelnomex.Controls
{
    /// <summary>
    /// Asks for a name and a description: of a new tab, of a tab being edited, of a file being
    /// duplicated, or the new name of a file copied into a folder where its name is taken. OK is
    /// refused while the name is empty, holds a character files cannot hold, or is taken.
    /// </summary>
    public class InPutForm : Form
    {
        public enum FormMode
        {
            New,
            Edit,
            Duplicate,
            Copy
        }

        private const string IllegalCharacters = "\\/:*?\"<>|";
        private readonly Label lblName = new Label { Location = new Point(12, 15), Size = new Size(100, 20) };
        private readonly TextBox txtName = new TextBox { Name = "txtName", Location = new Point(118, 12), Size = new Size(280, 20) };
        private readonly Label lblDescription = new Label { Text = "Description", Location = new Point(12, 41), Size = new Size(100, 20) };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Location = new Point(118, 38), Size = new Size(280, 60), Multiline = true };
        private readonly Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(242, 108), Size = new Size(75, 24) };
        private FormMode mode;
        private string originalName = "";
        private string destFolder = "";

        public InPutForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(410, 144);
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(323, 108), Size = new Size(75, 24) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lblName, txtName, lblDescription, txtDescription, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The name entered: of the tab, or of the file for a duplicate.
        /// </summary>
        public string TabName
        {
            get { return txtName.Text.Trim(); }
        }

        public string Description
        {
            get { return txtDescription.Text.Trim(); }
        }

        /// <summary>
        /// The new file name entered by ShowCopy.
        /// </summary>
        public string NewFileName
        {
            get { return txtName.Text.Trim(); }
        }

        public DialogResult ShowNew(string title)
        {
            return ShowEdit(FormMode.New, title, "", "");
        }

        public DialogResult ShowEdit(FormMode formMode, string title, string name, string description)
        {
            mode = formMode;
            originalName = name;
            Text = title;
            lblName.Text = formMode == FormMode.Duplicate ? Resources.FileLabel : Resources.TabLabelText;
            txtName.Text = name;
            txtDescription.Text = description;
            return ShowDialog();
        }

        /// <summary>
        /// Asks a new name for the file, which destFolder already holds under its own name.
        /// </summary>
        public DialogResult ShowCopy(IWin32Window owner, FileInfo fi, string destFolder)
        {
            mode = FormMode.Copy;
            originalName = fi.Name;
            this.destFolder = destFolder;
            Text = Resources.FileRename;
            lblName.Text = Resources.FileLabel;
            txtName.Text = fi.Name;
            lblDescription.Visible = false;
            txtDescription.Visible = false;
            return ShowDialog(owner);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = null;
            string name = txtName.Text.Trim();
            if (name.Length == 0)
                error = mode == FormMode.New || mode == FormMode.Edit ? Resources.PleaseChooseNewTabName : Resources.FileNameMsg1;
            else if ((mode == FormMode.Duplicate || mode == FormMode.Copy) && name.IndexOfAny(IllegalCharacters.ToCharArray()) >= 0)
            {
                ToolTipHelper.SetToolTip(this, txtName, 0, 0);
                return;
            }
            else if ((mode == FormMode.New || mode == FormMode.Edit) && !name.Equals(originalName, StringComparison.OrdinalIgnoreCase)
                && TabDataClass.Instance.TabList != null && TabDataClass.Instance.TabList.Any(tc => name.Equals(tc.Name, StringComparison.OrdinalIgnoreCase)))
                error = Resources.TabWithThisNameExists;
            else if (mode == FormMode.Copy && File.Exists(Path.Combine(destFolder, name)))
                error = string.Format(Resources.FileExistsErr, name, destFolder);

            if (error != null)
            {
                MessageBox.Show(this, error, Resources.Invalid, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
