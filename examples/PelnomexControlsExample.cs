using System;
using System.Linq;
using System.Windows.Forms;
using Pelnomex.Controls.DescriptionGroup;
using Pelnomex.Controls.FileGroup;
using Pelnomex.Controls.PatientGroup;
using Pelnomex.Data;

namespace Examples
{
    /// <summary>
    /// The host's part for Pelnomex.Controls: one window with the patient header, the file tabs
    /// and the description, wired to each other. Arguments: windent.ini, then the ten arguments
    /// PatientGroupInit reads (the 5th to 10th: patient id, first name, last name, chart no,
    /// sex and age, user).
    /// </summary>
    static class PelnomexControlsExample
    {
        public static int Run(string[] args)
        {
            if (args.Length != 11)
            {
                Console.Error.WriteLine("usage: Examples.exe pelnomexcontrols windent.ini a0 a1 a2 a3 patientId first last chartNo sexAge user");
                return 2;
            }
            string[] patient = args.Skip(1).ToArray();
            INIInfoClass.Instance.LoadINIInfo(args[0]);
            INIInfoClass.Instance.UserLogon = patient[9];

            Form window = new Form { Text = "Documents", ClientSize = new System.Drawing.Size(340, 700) };
            PatientGroup patientGroup = new PatientGroup { Dock = DockStyle.Top };
            DescriptionGroup descriptionGroup = new DescriptionGroup { Dock = DockStyle.Bottom };
            FileGroup fileGroup = new FileGroup { Dock = DockStyle.Fill, CurrentUser = patient[9] };
            window.Controls.AddRange(new Control[] { fileGroup, descriptionGroup, patientGroup });

            if (!patientGroup.PatientGroupInit(patient))
                return 1;
            window.Text = patientGroup.SetPatientDisplayInfo(args[0]);

            fileGroup.OnAddFileClick += e => patientGroup.AddFile(fileGroup.SelectedPage.TabId);
            patientGroup.OnFileAdded += (file, tabId, description, overwrite) =>
            {
                if (!overwrite)
                    fileGroup.AddFileToTab(file, tabId, description);
            };
            fileGroup.OnDeleteFileClick += e =>
            {
                if (fileGroup.ActiveFile != null && MessageBox.Show(window, fileGroup.ActiveFile.Name, "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    patientGroup.RemoveFile(fileGroup.ActiveFile);
            };
            patientGroup.OnFileRemoved += dc => fileGroup.RemoveFile(dc);
            fileGroup.OnSelectedIndexChange += dc => descriptionGroup.SetText(dc, true);
            fileGroup.OnFileCountChanged += count => descriptionGroup.Disable = count > 0;
            fileGroup.OnRefreshEvent += () => descriptionGroup.ClearText();

            fileGroup.Refresh();
            Application.Run(window);
            return 0;
        }
    }
}
