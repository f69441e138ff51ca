/*
 * Replaces the files of an installed program folder with those of a new folder while the programs
 * running from it are stopped, backing up each overwritten file first. InstallNewVersion drives
 * the flow. StopApplication finds matching processes through GetProcesses and asks the user to
 * close them. CopyFolder walks the source tree and hands each file to CopyFile. RestoreFromBackup
 * copies the backup tree back when the copy fails, and StartApplication restarts what the first
 * scan found. CopyProgress reports each file and each cleanup step, and ExceptionFiles and
 * ExceptionDirectories must be set before any copy because the skip checks read them without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PxUtils;
using Updater.Properties;

namespace Updater
{
    class Installer
    {
        #region fields

        #region events

        /// <summary>
        /// Backing store for CopyProgress; the accessors below change it only through
        /// compare-and-swap.
        /// </summary>
        private UpdateProgressEventHandler _onCopyProgress;

        #endregion

        #region others

        /// <summary>
        /// Result of the latest process scan; StopApplication replaces it on each retry.
        /// </summary>
        private List<ProcInfo> _runningPptXprocs;
        /// <summary>
        /// Result of the first scan; StartApplication restarts from this list, so it reflects the
        /// programs running before the user closed any of them.
        /// </summary>
        private List<ProcInfo> _initialRunningPptxProcs;


        /// <summary>
        /// Case-insensitive substrings; a file whose name contains any of them is neither copied
        /// nor counted in filesCopied.
        /// </summary>
        private string[] _exceptionFiles;
        /// <summary>
        /// Same rule for folder names; a skipped folder's whole subtree is left untouched.
        /// </summary>
        private string[] _exceptionDirectories;

        /// <summary>
        /// Root under which the backup tree is built, in a subfolder named after the destination
        /// folder; starts as the system temp path.
        /// </summary>
        private string _backupDest;

        #endregion
        #endregion

        #region events

        public event UpdateProgressEventHandler CopyProgress
        {
            // Lock-free add: build the new delegate from the value last seen and swap it in only
            // if no other thread changed the field meanwhile; otherwise retry with the newer
            // value.
            add
            {
                UpdateProgressEventHandler oldEventHandler;
                UpdateProgressEventHandler currentEventHandler = _onCopyProgress;

                do
                {
                    oldEventHandler = currentEventHandler;
                    UpdateProgressEventHandler newEventHandler = oldEventHandler + value;
                    currentEventHandler = System.Threading.Interlocked.CompareExchange(ref _onCopyProgress, newEventHandler, oldEventHandler);
                }
                while (currentEventHandler != oldEventHandler);
            }
            // Removal uses the same compare-and-swap retry as add.
            remove
            {
                UpdateProgressEventHandler oldEventHandler;
                UpdateProgressEventHandler currentEventHandler = _onCopyProgress;

                do
                {
                    oldEventHandler = currentEventHandler;
                    UpdateProgressEventHandler newEventHandler = oldEventHandler - value;
                    currentEventHandler = System.Threading.Interlocked.CompareExchange(ref _onCopyProgress, newEventHandler, oldEventHandler);
                }
                while (currentEventHandler != oldEventHandler);
            }
        }
        #endregion

        #region properties

        public string[] ExceptionFiles
        {
            get { return _exceptionFiles; }
            set { _exceptionFiles = value; }
        }

        public string[] ExceptionDirectories
        {
            get { return _exceptionDirectories; }
            set { _exceptionDirectories = value; }
        }

        /// <summary>
        /// Only an assignment made while the field is still null takes effect, so the first scan's
        /// list is kept for the life of this Installer.
        /// </summary>
        private List<ProcInfo> InitialRunningPPTXProcs
        {
            get { return _initialRunningPptxProcs; }
            set
            {
                if (_initialRunningPptxProcs == null)
                {
                    _initialRunningPptxProcs = value;
                }
            }
        }

        /// <summary>
        /// Changing this after a copy makes RestoreFromBackup and CleanUp look in the new place,
        /// not where the backups were written.
        /// </summary>
        public string BackupDest
        {
            get { return _backupDest; }
            set { _backupDest = value; }
        }

        #endregion

        /// <summary>
        /// Used by GetUniversalName to turn a mapped-drive path into its UNC form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        static extern int WNetGetUniversalName(string lpLocalPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int dwInfoLevel,
System.IntPtr lpBuffer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] ref int lpBufferSize);

        private const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;
        private const int REMOTE_NAME_INFO_LEVEL = 0x00000002;
        private const int ERROR_MORE_DATA = 234;
        private const int NOERROR = 0;

        #region constructor
        public Installer()
        {
            Init();
        }
        #endregion

        #region methods

        private void Init()
        {
            _runningPptXprocs = new List<ProcInfo>();

            // Path.GetTempPath returns a path ending in a directory separator.
            _backupDest = Path.GetTempPath();
        }

        /// <summary>
        /// Copies every file, with no creation-date check.
        /// </summary>
        public bool InstallNewVersion(string source, string dest)
        {
            return this.InstallNewVersion(source, dest, false);
        }

        /// <summary>
        /// Nothing is copied unless StopApplication agrees. A failed copy, one that throws
        /// included, is rolled back from backup, and StartApplication runs on every path,
        /// including a cancelled update; an exception still reaches the caller.
        /// </summary>
        public bool InstallNewVersion(string source, string dest, bool checkFilesDate)
        {
            bool result = false;
            try
            {
                if (this.StopApplication(dest))
                {
                    try
                    {
                        result = this.CopyFolder(source, dest, true, checkFilesDate);
                    }
                    finally
                    {
                        if (result == false)
                        {
                            this.RestoreFromBackup(dest);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Resources.CancelledUpdate);
                }
            }
            finally
            {
                this.StartApplication();
            }
            return result;
        }

        /// <summary>
        /// Raises CopyProgress with this Installer as sender; does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnCopyProgress(object sender, UpdateProgressEventArgs args)
        {
            if (_onCopyProgress != null)
            {
                _onCopyProgress(sender, args);
            }
        }

        /// <summary>
        /// Returns true when copying may go ahead. If the scan returns null, the user is asked to
        /// stop the programs by hand, and OK is taken as done. Otherwise the running programs are
        /// listed, and after OK each is checked again. If any is still alive, the method calls
        /// itself, rescanning and asking again, until all are gone or the user cancels.
        /// </summary>
        private bool StopApplication(string destination)
        {
            bool result;
            string message = Resources.StopAppsMessage;

            _runningPptXprocs = GetProcesses(destination);
            if (_runningPptXprocs == null)
            {
                message = Resources.ManuallyStopAppsMessage + destination;
                if (MessageBox.Show(message, Resources.Installer_StopApplication_Alert_, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Recursive calls reach this line too, but the set-once property keeps the first list.
            InitialRunningPPTXProcs = _runningPptXprocs;
            if (_runningPptXprocs.Count > 0)
            {
                foreach (var proc in _runningPptXprocs)
                {
                    // Each program adds one line built from its Path, a separator, its Name and
                    // its host.
                    message += Environment.NewLine + proc.Path + Path.DirectorySeparatorChar + proc.Name + Resources.Installer_StartApplication__on_ + proc.MachineName;
                }

                if (MessageBox.Show(message, Resources.Installer_StopApplication_Alert_, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    // The seed of true is ANDed with each HasExited, so one running program makes
                    // the result false; each remote check opens a new WMI connection.
                    bool procHasExited = _runningPptXprocs
                        .Aggregate(true, (current, p) => current && (p.HasExited == true));
                    // Short-circuit: the recursive rescan runs only when something is still
                    // running.
                    result = procHasExited || StopApplication(destination);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Local programs are started again; remote ones cannot be started from here, so they are
        /// gathered into one warning. Any exception, from Process.Start or elsewhere, turns into a
        /// false result.
        /// </summary>
        private bool StartApplication()
        {
            bool result;

            try
            {
                bool remote = false;
                string message = Resources.Msg_Restart_remote_apps;
                foreach (ProcInfo proc in InitialRunningPPTXProcs)
                {
                    if (proc.IsRemote)
                    {
                        message += Environment.NewLine + proc.Path + Resources.Installer_StartApplication__on_ + proc.MachineName;
                        remote = true;
                    }
                    else
                    {
                        // For local entries, Path is the folder and Name the executable file name,
                        // both taken from MainModule in ProcInfo.
                        Process.Start(Path.Combine(proc.Path, proc.Name));
                    }
                }
                // One message lists every remote program.
                if (remote)
                {
                    MessageBox.Show(message, Resources.Installer_StopApplication_Alert_, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        private bool CopyFolder(string sourceDirName, string destDirName, bool saveBackup)
        {
            return this.CopyFolder(sourceDirName, destDirName, saveBackup, false);
        }

        /// <summary>
        /// Checks that the source exists and builds the backup root when saveBackup is set. It
        /// counts the source once, so every progress event carries the same total. A missing source
        /// returns false without copying anything.
        /// </summary>
        private bool CopyFolder(string sourceDirName, string destDirName, bool saveBackup, bool checkFilesDate)
        {
            bool result = false;
            DirectoryInfo sourceDirInfo = new DirectoryInfo(sourceDirName);
            DirectoryInfo destDirInfo = new DirectoryInfo(destDirName);
            string backUp = String.Empty;
            if (saveBackup)
            {
                // Example: a BackupDest of "C:\Temp\" and a destination of "D:\Apps\Tool" give the
                // backup root "C:\Temp\Tool".
                backUp = Path.Combine(_backupDest, destDirInfo.Name);
            }
            if (sourceDirInfo.Exists)
            {
                // Passed on as fileCount; it is only reported in progress events, never compared
                // with filesCopied.
                int dirCount = Utils.GetFileCount(sourceDirInfo);
                int filesCopied = 0;
                result = this.CopyFolder(sourceDirName, destDirName, backUp, checkFilesDate, dirCount, ref filesCopied);
            }
            return result;
        }

        /// <summary>
        /// Recursive worker; filesCopied is shared by ref across the whole walk, so progress
        /// indexes keep counting from folder to folder. An empty backUp turns off backups for this
        /// folder and all below it. After the file loop, result is true if any file was processed
        /// or the folder has no files. When a subfolder is copied, that call's result replaces it,
        /// with the last subfolder winning; with no subfolders it is forced to true.
        /// </summary>
        private bool CopyFolder(string sourceDirName, string destDirName, string backUp, bool checkFilesDate, int fileCount, ref int filesCopied)
        {
            bool result = false;
            DirectoryInfo dirInfo = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] subDirs = dirInfo.GetDirectories();

            if (!dirInfo.Exists)
            {
                throw new DirectoryNotFoundException(Resources.DirectoryNotFoundMessage + sourceDirName);
            }

            // Created up front so CopyFile can write into it; CreateDirectory also creates missing
            // parent folders.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // The backup folder mirrors the destination layout level by level.
            if (string.IsNullOrEmpty(backUp) == false && !Directory.Exists(backUp))
            {
                Directory.CreateDirectory(backUp);
            }
            
            Utils.LogMessage(Resources.AutoUpdateFilesList, "Start updating " + destDirName);

            FileInfo[] files = dirInfo.GetFiles();
            if (files.Any())
            {
                foreach (FileInfo file in files)
                {
                    if (!SkipFile(file.Name))
                    {
                        //check also date
                        bool copy = true;
                        // An existing destination file is replaced only if the source file's
                        // creation time is later; equal times count as up to date. Last-write time
                        // is not looked at.
                        if (checkFilesDate && File.Exists(Path.Combine(destDirName, file.Name)))
                        {
                            DateTime fileDate = file.CreationTime;
                            DateTime currentFileDate = File.GetCreationTime(Path.Combine(destDirName, file.Name));

                            if (fileDate <= currentFileDate)
                            {
                                copy = false;
                            }
                        }

                        if (copy)
                        {
                            this.CopyFile(file, destDirName, backUp);
                        }

                        //update progress                    
                        filesCopied++;
                        // Raised for every file not skipped, including those the date check left
                        // alone.
                        UpdateProgressEventArgs upd = new UpdateProgressEventArgs();
                        // Keeps the first and last 12 characters: "C:\Program Files\App\bin"
                        // becomes "C:\Program F...iles\App\bin". A path of 12 characters or fewer
                        // comes out whole with "..." appended, so "C:\App" becomes "C:\App...".
                        string shortDest = destDirName.Substring(0, destDirName.Length > 12 ? 12 : destDirName.Length) + "..." + destDirName.Substring(destDirName.Length > 12 ? destDirName.Length - 12 : destDirName.Length);
                        upd.message = Resources.CopyFolderCopy + file.Name + Resources.CopyFolderTo + shortDest;
                        upd.fileCount = fileCount;
                        upd.fileIndex = filesCopied;
                        this.OnCopyProgress(this, upd);

                        // Any processed file makes this folder count as done at this point.
                        result = true;
                    }
                }
            }
            else
            {
                result = true;
            }

            if (subDirs.Any())
            {
                foreach (DirectoryInfo subDir in subDirs)
                {
                    if (!SkipDirectory(subDir.Name))
                    {
                        string temppath = Path.Combine(destDirName, subDir.Name);
                        string tempbackup = string.Empty;
                        if (!string.IsNullOrEmpty(backUp))
                        {
                            tempbackup = Path.Combine(backUp, subDir.Name);
                        }
                        // Skips a subfolder that is the process's current directory, whether it
                        // matches on the source side (ordinal comparison) or on the destination
                        // side (culture-sensitive CompareTo).
                        if (string.Compare(Environment.CurrentDirectory, subDir.FullName, StringComparison.Ordinal) != 0 && Environment.CurrentDirectory.CompareTo(temppath) != 0)
                        {
                            result = this.CopyFolder(subDir.FullName, temppath, tempbackup, checkFilesDate, fileCount, ref filesCopied);
                        }
                    }
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Backs up the existing destination file, then overwrites it, looping until the copy
        /// succeeds. Attributes such as read-only are cleared before each overwrite. If writing the
        /// new file throws an IOException while the destination file exists, that file is renamed
        /// to the OldFilePrefix name and the loop runs again. The next pass finds the path free,
        /// skips the backup and copies straight in. If the destination file is absent, the
        /// exception is rethrown.
        /// </summary>
        internal void CopyFile(System.IO.FileInfo file, string destinationPath, string backupPath)
        {
            bool result = false;
            string dest = Path.Combine(destinationPath, file.Name);
            // Used only when backupPath is not empty.
            string backup = Path.Combine(backupPath, file.Name);
            bool backupFailed = false;

            while (result == false)
            {
                try
                {
                    backupFailed = false;
                    //backup existing 
                    if (string.IsNullOrEmpty(backupPath) == false && File.Exists(dest))
                    {
                        // Set before the backup step so the catch can tell a backup failure from a
                        // failure writing the new file; a backup failure ends the copy with its
                        // error.
                        backupFailed = true;
                        if (File.Exists(backup))
                        {
                            // Clears read-only on an earlier backup so File.Copy may overwrite it.
                            File.SetAttributes(backup, FileAttributes.Normal);                        
                        }
                        File.Copy(dest, backup, true);
                    }

                    //copy new file
                    backupFailed = false;
                    // Clears attributes such as read-only that would make the overwrite fail.
                    if (File.Exists(dest))
                    {
                        File.SetAttributes(dest, FileAttributes.Normal);                        
                    }
                    File.Copy(file.FullName, dest, true);

                    Utils.LogMessage(Resources.AutoUpdateFilesList, "Copy " + file.FullName + " to " + dest);

                    result = true;

                }
                catch (IOException ex)
                {
                    // Reached when writing the new file failed, not the backup.
                    if (backupFailed == false)
                    {
                        System.IO.FileInfo canNotDelete = new FileInfo(Path.Combine(destinationPath, file.Name));
                        if (canNotDelete.Exists == false)
                        {
                            throw ex;
                        }
                        // Moving the blocking file aside frees its name, so the next pass writes a
                        // fresh file there.
                        String newName = Resources.OldFilePrefix + file.Name;
                        String newPath = Path.Combine(destinationPath, newName);
                        if (File.Exists(newPath))
                        {
                            File.SetAttributes(newPath, FileAttributes.Normal);
                            // Removes a leftover from an earlier run, since FileInfo.MoveTo throws
                            // when the target already exists.
                            File.Delete(newPath);
                        }
                        canNotDelete.MoveTo(newPath);
                    }
                    else
                    {
                        // Without a backup the file is not replaced; trying again would fail
                        // the same way.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the backup tree built by CopyFolder back over destFolder without making a new
        /// backup. Only files that existed before were backed up, so files new in this version stay
        /// where they are. The same skip lists apply.
        /// </summary>
        private bool RestoreFromBackup(string destFolder)
        {
            DirectoryInfo subfolder = new DirectoryInfo(destFolder);
            // Plain concatenation, so this finds the Path.Combine path used by CopyFolder only
            // while BackupDest ends with a separator, as the default temp path does.
            return this.CopyFolder(_backupDest + subfolder.Name, destFolder, false);
        }

        /// <summary>
        /// Deletes the backup trees (if BackupDest is set) and then targetFolder. Only IOException
        /// is logged; other exceptions propagate. Progress events carry only a message.
        /// </summary>
        internal void CleanUp(string targetFolder, params string[] installFolderNames)
        {
            try
            {
                UpdateProgressEventArgs upd = new UpdateProgressEventArgs();
                var source = new DirectoryInfo(targetFolder);

                if (_backupDest != null)
                {
                    // Each name is a folder under BackupDest, named after a destination folder the
                    // way CopyFolder named its backup.
                    foreach (var installFolderName in installFolderNames)
                    {
                        var backupSource = new DirectoryInfo(Path.Combine(_backupDest, installFolderName));
                        if (backupSource.Exists)
                        {
                            upd.message = Resources.RemovingBackupFiles;
                            this.OnCopyProgress(this, upd);
                            backupSource.Delete(true);
                        }
                    }
                }
                
                upd.message = Resources.RemovingTempFiles;
                this.OnCopyProgress(this, upd);
                // targetFolder is removed last, with all of its contents.
                source.Delete(true);
            }
            catch (IOException ex)
            {
                Utils.LogMessage(Resources.AutoUpdaterError, ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion

        #region methods: private

        /// <summary>
        /// Lists FrontEnd/edimgr processes running from destination. Remote ones come through WMI
        /// on the host owning the share (UNC host, or the provider of a mapped drive); local ones
        /// are added after. Returns null if anything in the remote query fails or a local program's
        /// path cannot be read. destination must be an absolute path for new Uri.
        /// </summary>
        private List<ProcInfo> GetProcesses(string destination)
        {
            //check if the current machine is UNC
            Uri uri = new Uri(destination);
            ManagementObjectSearcher searcher;

            string remoteMachine = "";
            if (uri.IsUnc)
            {
                // Example: "\\fs01\apps\tool" gives the host "fs01".
                remoteMachine = uri.DnsSafeHost;
            }
            else
            {
                // For "Z:\tool" this is "Z:\", which is matched by substring against a DeviceID
                // such as "Z:".
                string pathRoot = Path.GetPathRoot(destination);
                try
                {
                    searcher =
                        new ManagementObjectSearcher("Select *  from Win32_MappedLogicalDisk");
                    foreach (ManagementObject queryObj in searcher.Get())
                    {                    
                        //pick info for current mapping
                        if (pathRoot != null && pathRoot.Contains(queryObj["DeviceID"].ToString()))
                        {
                            // Takes the first run of non-backslash characters, so a ProviderName
                            // of "\\fs01\apps" gives "fs01".
                            remoteMachine = Regex.Match(queryObj["ProviderName"].ToString(), @"([^\\]+)").ToString();
                            break;
                        }
                    }
                }
                catch (NotImplementedException)
                {
                    // Mono has no WMI: no drive is taken as mapped.
                }
            }

            var remoteProcesses = new List<ProcInfo>();
            // An empty host means a local disk, so WMI is skipped and only local processes are
            // checked.
            if (remoteMachine != "") //do not select remote process if this is local
            {
                try
                {
                    //get DNS from remote
                    string remoteHost = Dns.GetHostEntry(remoteMachine).HostName;
                    var connScope = new ManagementScope("\\\\" + remoteHost + "\\root\\cimv2");
                    connScope.Connect();
                    // The two executable names are inserted into the WQL text as they are.
                    var objectQuery = new ObjectQuery("Select * from Win32_Process Where Name = '" + Resources.FrontEnd_exe + "' OR Name = '" + Resources.edimgr_exe + "'");
                    searcher = new ManagementObjectSearcher(connScope, objectQuery);

                    foreach (ManagementObject pptProc in searcher.Get())
                    {                        
                        // Re-checks the name with an exact ordinal comparison.
                        if ((string.Compare(pptProc["Name"].ToString(), Resources.FrontEnd_exe,
                                StringComparison.Ordinal) == 0) ||
                            (string.Compare(pptProc["Name"].ToString(), Resources.edimgr_exe,
                                StringComparison.Ordinal) == 0))
                        {
                            // ComparePaths drops the executable name from ExecutablePath before
                            // comparing it with destination.
                            if (ComparePaths(pptProc["ExecutablePath"].ToString(), destination))
                            {
                                remoteProcesses.Add(new ProcInfo(pptProc, remoteHost));
                            }
                        }
                    }                    
                }
                catch (NotImplementedException)
                {
                    // Mono has no WMI: no remote process is taken as running.
                }
                catch (Exception)
                {
                    return null;                    
                }
            }
            // Local lookups use the names without extension, as GetProcessesByName expects.
            List<Process> processes = new List<Process>();
            processes.AddRange(Process.GetProcessesByName(Resources.FrontEnd));
            processes.AddRange(Process.GetProcessesByName(Resources.edimgr));
            try
            {
                // Where is lazy, so MainModule is read during AddRange inside this try. A match is
                // a case-sensitive substring test on the full executable path.
                remoteProcesses.AddRange(
                    processes.Where((p) => p.MainModule.FileName.Contains(destination)).Select(p => new ProcInfo(p)));
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A program of another user or bitness hides its path, so the user is asked to
                // stop the programs by hand.
                return null;
            }
            return remoteProcesses;
        }

        /// <summary>
        /// Compares the folder of an executable path with a folder path, segment by segment through
        /// Uri.Segments. "C:\App\FrontEnd.exe" gives "/", "C:/", "App/", "FrontEnd.exe", and the
        /// last segment is dropped; "C:\App" gives "/", "C:/", "App". After CleanSegments both
        /// sides read "", "C", "App", and the case-insensitive invariant comparison matches.
        /// Different segment counts return false at once.
        /// </summary>
        private bool ComparePaths(string path1, string path2)
        {
            Uri uriPath1 = new Uri(path1);
            Uri uriPath2 = new Uri(path2);

            //run trough each part of the path to compare them
            string[] segments1 = new string[uriPath1.Segments.Length - 1]; //remove .exe
            string[] segments2 = new string[uriPath2.Segments.Length];

            Array.Copy(uriPath1.Segments, segments1, segments1.Length);
            Array.Copy(uriPath2.Segments, segments2, segments2.Length);
            
            if (segments1.Length != segments2.Length)
            {
                return false;
            }
            int i = 0;
            bool equals = false;
            foreach (string segment in segments1)
            {
                string seg1 = CleanSegments(segment);
                string seg2 = CleanSegments(segments2[i]);
                if (string.Compare(seg1, seg2, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    equals = true;
                }
                else
                {
                    return false;
                }
                i++;
            }
            return equals;
        }

        /// <summary>
        /// Keeps only letters, digits and whitespace, so slashes, colons and other punctuation take
        /// no part in the comparison.
        /// </summary>
        private string CleanSegments(string str)
        {
            str = new string(str.Where(c => (Char.IsWhiteSpace(c) || Char.IsLetterOrDigit(c))).ToArray());
            return str;
        }
        /// <summary>
        /// Entry point that restores the backup without copying anything new.
        /// </summary>
        internal void Restore(string dest)
        {
            this.RestoreFromBackup(dest);
        }    

        /// <summary>
        /// Case-insensitive substring match against ExceptionFiles; for example, an entry of "log"
        /// skips "Changelog.txt".
        /// </summary>
        private bool SkipFile(string fileName)
        {
            var result = _exceptionFiles.Where(f => fileName.ToUpper().Contains(f.ToUpper()));
            return result.Any();
        }
        /// <summary>
        /// Same substring rule for folder names against ExceptionDirectories.
        /// </summary>
        private bool SkipDirectory(string directoryName)
        {
            var result = _exceptionDirectories.Where(f => directoryName.ToUpper().Contains(f.ToUpper()));
            return result.Any();
        }

        /// <summary>
        /// Converts a path on a mapped drive to its UNC form. The first call passes a size of zero
        /// so the API reports the size it needs through ERROR_MORE_DATA; any other status is thrown
        /// as a Win32Exception. The second call fills a buffer that starts with a pointer, so the
        /// text is read from IntPtr.Size bytes in and cut at its first null character.
        /// </summary>
        string GetUniversalName(string localPath)
        {
            string universalName = null;
            IntPtr pUniversalName = IntPtr.Zero;

            try
            {
                // get the length of the buffer for WNetGetUniversalName
                int length = 0;
                int nStatus = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, new IntPtr(IntPtr.Size), ref length);

                if (nStatus != ERROR_MORE_DATA)
                {
                    throw new System.ComponentModel.Win32Exception(nStatus);
                }

                // allocate a global buffer to hold the UNIVERSAL_NAME string
                pUniversalName = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(length);

                // get the UNIVERAL_NAME string
                nStatus = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, pUniversalName, ref length);
                if (nStatus != NOERROR)
                {
                    throw new System.ComponentModel.Win32Exception(nStatus);
                }

                // marshal the returned pointer to the UNIVERSAL_NAME structure to a string
                universalName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(new IntPtr(pUniversalName.ToInt64() + IntPtr.Size), length);
                universalName = universalName.Substring(0, universalName.IndexOf('\0'));
            }
            finally
            {
                // Runs even when allocation never happened; freeing IntPtr.Zero does nothing.
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pUniversalName);
            }

            return universalName;
        }
        #endregion
    }
}
