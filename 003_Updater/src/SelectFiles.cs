/*
 * A dialog that shows every entry of type file from the given modules as a checkable line, and
 * filters each module's UpdatedFilesList when the form closes. LoadFileList must run before the
 * close. It records each entry's module and PathInfo in _entries at the same index as its list
 * item, and KeepChosenFiles uses those indices to map checked items back to entries. Entries of
 * other types are kept whatever the dialog's result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Updater.Properties;

namespace Updater
{
    /// <summary>
    /// Lets the user choose which files of the optional modules to install. On OK each module's
    /// UpdatedFilesList keeps its folders and the files chosen; on Cancel, none of its files.
    /// </summary>
    public class SelectFiles : Form
    {
        private readonly CheckedListBox _fileList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// _entries[i] is the module and file shown as item i of _fileList. Both lists are filled
        /// together and must stay in step.
        /// </summary>
        private readonly List<KeyValuePair<ModuleData, PathInfo>> _entries = new List<KeyValuePair<ModuleData, PathInfo>>();
        private List<ModuleData> _modules = new List<ModuleData>();

        public SelectFiles()
        {
            Text = Resources.app_name;
            Icon = Resources.updateIcon;
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_fileList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // Runs on every close. Any result other than OK drops all file entries.
            FormClosed += (sender, e) => KeepChosenFiles();
        }

        /// <summary>
        /// Lists the file entries of the modules, each after its module's description.
        /// </summary>
        public void LoadFileList(List<ModuleData> modules)
        {
            _modules = modules;
            // French descriptions are used only when the resources' culture is set and its
            // two-letter code equals Resources.fr. A null description falls back to the module
            // name.
            bool french = Resources.Culture != null && Resources.Culture.TwoLetterISOLanguageName == Resources.fr;
            foreach (ModuleData md in modules)
            {
                string module = (french ? md.DescriptionFr : md.DescriptionEn) ?? md.ModuleName;
                foreach (PathInfo file in md.UpdatedFilesList.Where(f => f.Type == Resources.SelectFiles_LoadFileList_file))
                {
                    _entries.Add(new KeyValuePair<ModuleData, PathInfo>(md, file));
                    // For example "Module: Readme", or the file name when the description is null
                    // or empty.
                    _fileList.Items.Add(module + ": " + (string.IsNullOrEmpty(file.Description) ? file.FileName : file.Description));
                }
            }
        }

        private void KeepChosenFiles()
        {
            bool ok = DialogResult == DialogResult.OK;
            foreach (ModuleData md in _modules)
            {
                // Keeps an entry unless it is a file entry whose module and PathInfo are not both
                // matched by reference in a checked item. For example, with items 0 and 2 checked,
                // only those two file entries remain.
                md.UpdatedFilesList = md.UpdatedFilesList.Where(f => f.Type != Resources.SelectFiles_LoadFileList_file
                    || (ok && _fileList.CheckedIndices.Cast<int>().Any(i => _entries[i].Key == md && _entries[i].Value == f))).ToList();
            }
        }
    }
}
