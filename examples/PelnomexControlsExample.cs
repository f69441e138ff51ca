/*
 * Loads windent.ini into the shared INIInfoClass instance and builds the patient header, file tabs
 * and description in a left panel beside a KryptonNavigator viewer. It then routes their events to
 * each other. Add and delete requests from the tabs go through the patient group, whose file-added
 * and file-removed events update the tabs. Selection, file count and refresh drive the
 * description. Activated files go to Open, which reuses an open page by DocId.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using Pelnomex.Controls.DescriptionGroup;
using Pelnomex.Controls.FileGroup;
using Pelnomex.Controls.PatientGroup;
using Pelnomex.Controls.TabControl;
using Pelnomex.Data;
using Pelnomex.Utils.FileClasses;

namespace Examples
{
    /// <summary>
    /// The host's part for Pelnomex.Controls: one window with the patient header, the file tabs
    /// and the description, wired to each other, and the activated files open in the tab page
    /// their type calls for. Arguments: windent.ini, then the ten arguments
    /// PatientGroupInit reads (the 5th to 10th: patient id, first name, last name, chart no,
    /// sex and age, user).
    /// </summary>
    static class PelnomexControlsExample
    {
        public static int Run(string[] args)
        {
            // The count is eleven: the windent.ini path plus the ten patient arguments.
            if (args.Length != 11)
            {
                Console.Error.WriteLine("usage: Examples.exe pelnomexcontrols windent.ini a0 a1 a2 a3 patientId first last chartNo sexAge user");
                return 2;
            }
            // Dropping the ini path makes patient[9] the last argument, the user.
            string[] patient = args.Skip(1).ToArray();
            INIInfoClass.Instance.LoadINIInfo(args[0]);
            INIInfoClass.Instance.UserLogon = patient[9];

            Form window = new Form { Text = "Documents", ClientSize = new System.Drawing.Size(1000, 700) };
            PatientGroup patientGroup = new PatientGroup { Dock = DockStyle.Top };
            DescriptionGroup descriptionGroup = new DescriptionGroup { Dock = DockStyle.Bottom };
            FileGroup fileGroup = new FileGroup { Dock = DockStyle.Fill, CurrentUser = patient[9] };
            Panel documents = new Panel { Dock = DockStyle.Left, Width = 340 };
            // Docked controls are laid out from the last added to the first. So patientGroup takes
            // the top, descriptionGroup the bottom, and fileGroup fills the rest; the viewer
            // likewise fills beside documents.
            documents.Controls.AddRange(new Control[] { fileGroup, descriptionGroup, patientGroup });
            KryptonNavigator viewer = new KryptonNavigator { Dock = DockStyle.Fill };
            window.Controls.AddRange(new Control[] { viewer, documents });

            // A failed init returns 1 before any handler is attached or the window is shown.
            if (!patientGroup.PatientGroupInit(patient))
                return 1;
            window.Text = patientGroup.SetPatientDisplayInfo(args[0]);

            // A new file goes into the tab that is selected at the time.
            fileGroup.OnAddFileClick += e => patientGroup.AddFile(fileGroup.SelectedPage.TabId);
            patientGroup.OnFileAdded += (file, tabId, description, overwrite) =>
            {
                // With overwrite set, the tabs are left as they are.
                if (!overwrite)
                    fileGroup.AddFileToTab(file, tabId, description);
            };
            fileGroup.OnDeleteFileClick += e =>
            {
                // Nothing happens without an active file. Removal goes through patientGroup, whose
                // OnFileRemoved then takes the file off the tabs.
                if (fileGroup.ActiveFile != null && MessageBox.Show(window, fileGroup.ActiveFile.Name, "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    patientGroup.RemoveFile(fileGroup.ActiveFile);
            };
            patientGroup.OnFileRemoved += dc => fileGroup.RemoveFile(dc);
            fileGroup.OnSelectedIndexChange += dc => descriptionGroup.SetText(dc, true);
            fileGroup.OnFileCountChanged += count => descriptionGroup.Disable = count > 0;
            fileGroup.OnRefreshEvent += () => descriptionGroup.ClearText();
            fileGroup.OnFileActivated += dc => Open(viewer, dc);

            // This is called after every handler is attached, so any events it raises are handled.
            fileGroup.Refresh();
            Application.Run(window);
            return 0;
        }

        /// <summary>
        /// Shows the document in the viewer: a page for its type, or the page already open for it.
        /// </summary>
        static void Open(KryptonNavigator viewer, DocumentClass dc)
        {
            // The match is on the DocId of the DocumentClass kept in each page's Tag, so
            // activating the same document again only selects its page.
            KryptonPage open = viewer.Pages.FirstOrDefault(p => p.Tag is DocumentClass && ((DocumentClass)p.Tag).DocId == dc.DocId);
            if (open == null)
            {
                string path = dc.ItemFileInfo.FullName, extension = dc.ItemFileInfo.Extension.ToLowerInvariant();
                FileType type = FileClass.GetFileType(extension);
                // Extensions are tested before types: .tif and .tiff never reach the Image case,
                // and .txt and .rtf go to a text page unless GetFileType calls them Image. Any
                // other file is opened with xdg-open, and its process is kept in Proc.
                BaseTabPage page = extension == ".tif" || extension == ".tiff" ? new TiffTabPage(viewer.Size)
                    : type == FileType.Image ? new ImageTabPage(viewer.Size)
                    : extension == ".txt" || extension == ".rtf" ? new TextTabPage(viewer.Size)
                    : type == FileType.Audio || type == FileType.Video ? new WindowsMediaPage(viewer.Size)
                    : type == FileType.Document ? new DocumentTabPage(viewer.Size)
                    : (BaseTabPage)new ExternalTabPage(viewer.Size) { Proc = Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false }) };
                page.BeginTabLayOut();
                page.AddItem(path, true);
                page.EndTabLayOut();
                page.Text = dc.Name;
                // The Tag is what the DocId lookup above finds on a later activation.
                page.Tag = dc;
                viewer.Pages.Add(page);
                open = page;
            }
            viewer.SelectedPage = open;
        }
    }
}
