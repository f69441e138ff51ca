/*
 * Shows the current patient's name and chart number in a header, and copies chosen files into that
 * patient's attachment folder. PatientGroupInit stores the patient's details in the static
 * PatientInfoClass, creates the folders and loads document data. Adding files relies on the
 * PatientPath set there, so it must run first. AddFile(int) queues a thread-pool worker that
 * filters each file, copies it, asks the user on the UI thread when the name is taken, and raises
 * OnFileAdded on the UI thread. RemoveFile deletes a document's file and raises OnFileRemoved.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Pelnomex.Data;
using Pelnomex.Utils.FileClasses;
using Pelnomex.Utils.LogClasses;
using PSTaskDialog;

namespace Pelnomex.Controls.PatientGroup
{
    public partial class PatientGroup : UserControl
    {
        /// <summary>
        /// Every raise site checks for a null subscriber first. OnFileAdded passes the file, tab
        /// id, description and an overwrite flag, and always reaches handlers on the UI thread
        /// through AddFileEvent.
        /// </summary>
        public event FileAddedEventHandler OnFileAdded = null;
        public event FileRemovededEventHandler OnFileRemoved = null;
        public event OnFileAddedCompleteHandler OnFileAddComplete = null;
        public override string ToString()
        {
            // The chart label is empty after PatientGroupInit until SetPatientDisplayInfo fills
            // it.
            return (string.Format("{0} - {1}", this.lblPatientName.Text, this.lblPatientChartNo.Text));
        }

        public PatientGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the static PatientInfoClass values, so call it after PatientGroupInit. It returns
        /// a short name without sex and age, and also writes a longer form with sex and age into
        /// the name label.
        /// </summary>
        public string SetPatientDisplayInfo(string userinipath)
        {
            string nameOptions = INIFunctions.ReadIniEntry(userinipath, "USERINFO", "NameDispOptions");
            this.lblPatientChartNo.Text = String.Format("{0}: {1}", Properties.Resources.ChartNo, PatientInfoClass.ChartNo);

            string displayName = "";

            // Options "3", "4" and "6" need non-empty names, because Substring(0, 1) throws
            // ArgumentOutOfRangeException on an empty string.
            switch (nameOptions)
            {
                case ("1"):
                    // Example: first "Ab", last "Cd", SexAge "F 40" returns "Ab Cd" and sets the
                    // label to "Ab Cd, F 40".
                    displayName = string.Format("{0} {1}", PatientInfoClass.PatFirstName, PatientInfoClass.PatLastName);
                        lblPatientName.Text = PatientInfoClass.PatFirstName + " " + PatientInfoClass.PatLastName + ", " + PatientInfoClass.SexAge;
                    break;
                case ("2"):
                    displayName = string.Format("{0}, {1}", PatientInfoClass.PatLastName, PatientInfoClass.PatFirstName);
                    lblPatientName.Text = PatientInfoClass.PatLastName + ", " + PatientInfoClass.PatFirstName + ", " + PatientInfoClass.SexAge;
                    break;
                case ("3"):
                    // Same example: returns "Ab C" and sets the label to "Ab C. F 40".
                    displayName = string.Format("{0} {1}", PatientInfoClass.PatFirstName, PatientInfoClass.PatLastName.Substring(0, 1));
                    lblPatientName.Text = string.Format("{0} {1}. {2}", PatientInfoClass.PatFirstName, PatientInfoClass.PatLastName.Substring(0, 1), PatientInfoClass.SexAge);
                    break;
                case ("4"):
                    displayName = string.Format("{0} {1}", PatientInfoClass.PatLastName, PatientInfoClass.PatFirstName.Substring(0, 1));
                    lblPatientName.Text = string.Format("{0} {1}. {2}", PatientInfoClass.PatLastName, PatientInfoClass.PatFirstName.Substring(0, 1), PatientInfoClass.SexAge);
                    break;
                case ("5"):
                    // Only the chart number identifies the patient here, and the name label is
                    // blanked.
                    displayName = string.Format("{0}", PatientInfoClass.ChartNo);
                    lblPatientName.Text = "";
                    break;
                case ("6"):
                    displayName = string.Format("{0}. {1}.", PatientInfoClass.PatFirstName.Substring(0,1), PatientInfoClass.PatLastName.Substring(0,1));
                    // There is no space after ".,", so the example gives "A. C.,F 40".
                    lblPatientName.Text = PatientInfoClass.PatFirstName.Substring(0, 1) + ". " + PatientInfoClass.PatLastName.Substring(0, 1) + ".," + PatientInfoClass.SexAge;
                break;
                default:
                    // Any option text other than "1" to "6" lands here, and only this case adds
                    // the chart number to the returned name.
                    displayName = string.Format("{0} {1} - {2}", PatientInfoClass.PatFirstName, PatientInfoClass.PatLastName, PatientInfoClass.ChartNo);
                    lblPatientName.Text = PatientInfoClass.PatFirstName + " " + PatientInfoClass.PatLastName + ", " + PatientInfoClass.SexAge;
                    break;
            }
            return displayName;
        }

        public bool PatientGroupInit(string[] args)
        {
            // Only indexes 4 to 9 are read, so args needs at least ten elements or an
            // IndexOutOfRangeException is thrown.
            PatientInfoClass.PatientID = args[4];
            PatientInfoClass.PatFirstName = args[5];
            PatientInfoClass.PatLastName = args[6];
            PatientInfoClass.ChartNo = args[7];
            PatientInfoClass.SexAge = args[8] ;
            PatientInfoClass.User = args[9];
            // This relative value is replaced by a full path inside SetPatPaths.
            PatientInfoClass.CustomFormPath = @"Custom Forms";

            this.lblPatientChartNo.Text = "";

            // If the folders cannot be set up, no data is loaded and the caller gets false.
            if (!SetPatPaths())
                return false;

            DocumentDataClass.Instance.InitSqlClass();
            DocumentDataClass.Instance.LoadData(PatientInfoClass.PatientID);
            return true;
        }

        private bool SetPatPaths()
        {
            try
            {
                // Example: AttachmentPath "D:\Att" and PatientID "123" give "D:\Att\123".
                PatientInfoClass.PatientPath = Path.Combine(INIInfoClass.Instance.AttachmentPath, PatientInfoClass.PatientID);
                PatientInfoClass.CustomFormPath = Path.Combine(INIInfoClass.Instance.AttachmentPath, "Custom Forms");

                // The root folder is checked first, then the shared custom-forms folder, then the
                // patient's own folder.
                if (!Directory.Exists(INIInfoClass.Instance.AttachmentPath))
                    Directory.CreateDirectory(INIInfoClass.Instance.AttachmentPath);
                if (!Directory.Exists(PatientInfoClass.CustomFormPath))
                    Directory.CreateDirectory(PatientInfoClass.CustomFormPath);
                if (!Directory.Exists(PatientInfoClass.PatientPath))
                    Directory.CreateDirectory(PatientInfoClass.PatientPath); //create new patient folder

                return true;
            }
            catch (Exception ed)
            {
                // Any exception while building or creating a path ends here. The user sees error
                // code 10005, the same code goes to the error log, and false is returned.
                TaskDialog.MessageBox(Properties.Resources.Error, Properties.Resources.PatientPathError,
                   string.Format(Properties.Resources.ContactSupport, 10005),
                   ETaskDialogButton.Close, ESysIcon.Error);
                ErrorLog.WriteErrorLog(ed, "10005");
                return false;
            }
        }  

        /// <summary>
        /// This is a case-insensitive block list: ".DLL" becomes ".dll" and returns false. Any
        /// other extension returns true, including the empty one for a file with no extension.
        /// </summary>
        internal bool CheckExtension(string ext)
        {
            switch (ext.ToLower())
            {
                case (".dll"):
                case (".bat"):
                case (".bin"):
                case (".myd"):
                case (".frm"):
                case (".myi"):
                case (".ocx"):
                case (".db"):
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Performs all necessary work to add a file. Called from within Imports tab.
        /// </summary>
        /// <param name="tabid">This is the tab # that the current active tab is.</param>
        public void AddFile(int tabid)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            // Copying happens on a thread-pool thread, so this method returns while files are
            // still being added.
            if (DialogResult.OK == dialog.ShowDialog())
            {
                TaskInfo ti = new TaskInfo(dialog.FileNames, tabid);
                System.Threading.ThreadPool.QueueUserWorkItem(this.AddFileHelperThread, ti);   
            }
        }

        /// <summary>
        /// Carries the chosen paths and the tab id to the worker through QueueUserWorkItem's state
        /// object.
        /// </summary>
        public class TaskInfo
        {
            public string[] FileNames;
            public int TabId;
            public int Value;
            public TaskInfo(string[] filenames, int tabid)
            {
                FileNames = filenames;
                TabId = tabid;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Dialogs and OnFileAdded are marshalled to the UI thread
        /// further down, but OnFileAddComplete is raised here on the worker thread once every
        /// chosen file has been handled. A file that cannot be copied is reported and skipped.
        /// </summary>
        public void AddFileHelperThread(Object stateInfo)
        {
            TaskInfo ti = (TaskInfo)stateInfo;

            foreach(string filename in ti.FileNames)
            {
                FileInfo fi = new FileInfo(filename);
                
                // The try sits inside the loop, so one failed file does not stop the rest.
                try
                {
                    // Files with a blocked extension are skipped without any message.
                    if (CheckExtension(fi.Extension))
                        AddFile(fi, ti.TabId);
                }
                catch (Exception e)
                {
                    ShowAddFileError(e);
                }
            }

            // Raised after the loop even if no file was added.
            if (OnFileAddComplete != null)
                OnFileAddComplete();
        }

        /// <summary>
        /// Adds a file to the patient group folder.
        /// </summary>
        /// <param name="fi">The FileInfo that points to the file.</param>
        /// <param name="tabId">The id of the tab that is being used.</param>
        public void AddFile(FileInfo fi, int tabId)
        {
            FileInfo newFi;
            // When the name is free, the file is copied under its own name. Resetting the
            // attributes to Normal clears flags such as read-only that File.Copy keeps from the
            // source.
            if (!File.Exists(Path.Combine(PatientInfoClass.PatientPath, fi.Name)))
            {
                File.Copy(fi.FullName, Path.Combine(PatientInfoClass.PatientPath, fi.Name));
                File.SetAttributes(Path.Combine(PatientInfoClass.PatientPath, fi.Name), FileAttributes.Normal);
                if (OnFileAdded != null)
                {
                    // The FileInfo for the new copy is built only when someone is listening.
                    newFi = new FileInfo(Path.Combine(PatientInfoClass.PatientPath, fi.Name));
                    AddFileEvent(newFi, tabId, string.Format(Properties.Resources.DescriptionText, fi.Name), false);
                }
            }
            else
            {
                FileInfo newfile;
                // The value stays -1 unless the dialog sets it. Choice 0 means rename, 1 means
                // overwrite, and any other value adds nothing.
                int selection = -1;
                Action askOverwrite = () =>
                {
                    selection = TaskDialog.ShowRadioBox(Properties.Resources.FileExists, Properties.Resources.FileExistsMsg3,
                        Properties.Resources.FileExistsOptionMsg, "", Properties.Resources.CancelFileAdd, "", Properties.Resources.FileAddCancel2, ESysIcon.Warning, ESysIcon.Application);
                };
                // Invoke is synchronous, so selection is final when it returns and the worker
                // waits for the user.
                this.Invoke(askOverwrite);
                if (selection == 0) //Copy and Rename
                {
                    // The whole rename path, including File.Copy, runs on the UI thread. An
                    // exception thrown there is rethrown by Invoke on the worker and caught by
                    // AddFileHelperThread.
                    Action copyRenamed = () =>
                    {
                        using (InPutForm form = new InPutForm())
                        {
                            form.StartPosition = FormStartPosition.CenterScreen;
                            // Copying only happens if the form returns OK. Without the overwrite
                            // flag, File.Copy throws if NewFileName already exists in the folder.
                            if (DialogResult.OK == form.ShowCopy(this, fi, PatientInfoClass.PatientPath))
                            {
                                File.Copy(fi.FullName, Path.Combine(PatientInfoClass.PatientPath, form.NewFileName));
                                
                                if (OnFileAdded != null)
                                {
                                    // This assignment replaces the captured fi. Because the path
                                    // runs on the UI thread, AddFileEvent calls the handler
                                    // directly here.
                                    fi = new FileInfo(Path.Combine(PatientInfoClass.PatientPath, form.NewFileName));
                                    AddFileEvent(fi, tabId, string.Format(Properties.Resources.DescriptionText, form.NewFileName), false);
                                }
                            }
                        }
                    };
                    this.Invoke(copyRenamed);
                }
                else if (selection == 1) //Copy and Overwrite
                {
                    try
                    {
                        // Passing true lets File.Copy replace the existing patient file.
                        File.Copy(fi.FullName, Path.Combine(PatientInfoClass.PatientPath, fi.Name), true);
                    }
                    catch (Exception e)
                    {
                        // The patient's file was not replaced, so no file-added event is raised.
                        ShowAddFileError(e);
                        return;
                    }
                    newfile = new FileInfo(Path.Combine(PatientInfoClass.PatientPath, fi.Name));

                    if (OnFileAdded != null)
                        AddFileEvent(newfile, tabId, string.Format(Properties.Resources.DescriptionText, fi.Name), true);
                }

            }
        }
        /// <summary>
        /// Copies a file to another destination and prefom the necessary oeprations.
        /// </summary>
        public void CopyFile(DocumentClass source,DocumentClass destination, int tabId)
        {
            // File.Copy throws if the destination exists, and that exception goes to the caller
            // with no event raised. The event uses the destination document's own description.
            File.Copy(source.ItemFileInfo.FullName, destination.ItemFileInfo.FullName);
            if (OnFileAdded != null)
                AddFileEvent(destination.ItemFileInfo, tabId, destination.Description, false);
        }

        /// <summary>
        /// Removes a file from the fie system.
        /// </summary>
        /// <param name="dc">The Document (file) to be deleted.</param>
        public void RemoveFile(DocumentClass dc)
        {
            try
            {
                // A file that is already missing is treated as removed.
                if (File.Exists(dc.ItemFileInfo.FullName))
                    File.Delete(dc.ItemFileInfo.FullName);
            }
            catch (Exception e)
            {
                // The exception text also goes to the console.
                Console.WriteLine(e.ToString());
                // The file is still there, so its entry stays.
                TaskDialog.MessageBox(Properties.Resources.FileDeleteErr, e.Message, "", ETaskDialogButton.Close, ESysIcon.Error);
                return;
            }
            // Raised whether or not the file existed.
            if (OnFileRemoved != null)
                OnFileRemoved(dc);
        }

        /// <summary>
        /// Tells the user, on the UI thread, why a chosen file was not added.
        /// </summary>
        private void ShowAddFileError(Exception e)
        {
            Action show = () => TaskDialog.MessageBox(Properties.Resources.Error, e.Message, "", ETaskDialogButton.Close, ESysIcon.Error);
            // Invoke blocks the worker until the dialog closes, so errors are shown one at a time
            // and in file order.
            this.Invoke(show);
        }

        /// <summary>
        /// Performs updates to be performed after the delegate is done.
        /// </summary>
        private void AddFileEvent(FileInfo file, int tabId, string description, bool overwrite)
        {
            // On a worker thread the call is re-sent to the UI thread through a SendEvent
            // delegate. On the UI thread the handler is called directly, so callers must check
            // OnFileAdded for null first.
            if (InvokeRequired)
            {
                SendEvent ad = AddFileEvent;
                this.Invoke(ad, new object[] { file, tabId, description, overwrite });
            } 
            else
                OnFileAdded(file ,tabId, description, overwrite);
        }
    }

}
