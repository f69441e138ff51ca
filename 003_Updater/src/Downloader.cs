/*
 * Fetches update files over SFTP, using credentials given directly or read from an encrypted XML
 * document at a web address. DownloadXmlFile returns a remote text file. DownloadFiles first
 * recreates the folder entries of a file list under a destination folder, then copies each file
 * entry there, raising DownloadProgress before each copy. Both methods share one SFTPClient
 * created on first use and disconnect it when they finish, so later calls reconnect through that
 * client. Each local target is checked to resolve inside the destination folder before it is
 * created or written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using PxUtils;
using Updater.Properties;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Threading;

namespace Updater
{
    public class Downloader
    {
        /// <summary>
        /// Raised through OnUpdateProgress once per file entry, before that file's download starts.
        /// </summary>
        public event UpdateProgressEventHandler DownloadProgress;
        string _ftpAddress;
        string _userName;
        string _password;
        /// <summary>
        /// Exposed only through DestFolder; DownloadFiles writes under its own destFolder argument
        /// instead.
        /// </summary>
        string _destFolder;
        private string _installFolder;

        /// <summary>
        /// Created by the first download call and kept for the object's life; each call disconnects
        /// it at the end, and the client reconnects itself on its next read.
        /// </summary>
        private SFTPClient _ftpClient;

        public string FtpAddress
        {
            get { return _ftpAddress; }
            set { _ftpAddress = value; }
        }

        public string DestFolder
        {
            get { return _destFolder; }
            set { _destFolder = value; }
        }

        public string InstallFolder
        {
            get { return _installFolder; }
            set { _installFolder = value; }
        }


        public Downloader()
        {
            this.SetCulture();
        }

        public Downloader(string ftpAddress, string userName, string password)
        {
            _ftpAddress = ftpAddress;
            _userName = userName;
            _password = password;
            this.SetCulture();
        }
        public Downloader(string ftpAddress, string userName, string password, string destFolder, string installFolder)
        {
            _ftpAddress = ftpAddress;
            _userName = userName;
            _password = password;
            _destFolder = destFolder;
            _installFolder = installFolder;

            this.SetCulture();
        }

        /// <summary>
        /// Applies the resource culture to the calling thread only, so resource strings and
        /// formatting follow it on the thread that builds the Downloader.
        /// </summary>
        private void SetCulture()
        {
            Thread.CurrentThread.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentUICulture = Resources.Culture;
        }

        public void SetCredentials(string user, string pass)
        {
            _userName = user;
            _password = pass;
        }

        /// <summary>
        /// Returns false and leaves the credentials unchanged when the address is null or empty.
        /// Otherwise it downloads the text, decrypts it with ProtectData, parses it as XML, takes
        /// the first user and password elements found anywhere in it and returns true. Download,
        /// decrypt and parse errors propagate. A missing element makes First throw; if only the
        /// password is missing, the user name has already been replaced.
        /// </summary>
        public bool SetCredentials(string credentialsAddress)
        {
            var statusIsOk = false;
            if (!String.IsNullOrEmpty(credentialsAddress))
            {
                var client = new WebClient();
                var fileBody = client.DownloadString(credentialsAddress);
                var xml = XDocument.Parse(ProtectData.Decrypt(fileBody));
                var xUserName = from u in xml.Descendants(XName.Get("user")) select u;
                var xPassword = from p in xml.Descendants(XName.Get("password")) select p;

                _userName = xUserName.First().Value;
                _password = xPassword.First().Value;

                statusIsOk = true;
            }


            return statusIsOk;
        }


        /// <summary>
        /// Downloads the update.xml file from the server and returns it's content
        /// </summary>
        /// <param name="xmlFileName">Remote xml file name</param>
        /// <returns></returns>
        public string DownloadXmlFile(string xmlFileName)
        {
            try
            {
                // The client connects in its constructor; a cached client left disconnected by an
                // earlier call reconnects inside GetXml.
                if (this._ftpClient == null)
                {
                    this._ftpClient = new SFTPClient(_ftpAddress, _userName, _password);
                }

                return this._ftpClient.GetXml(xmlFileName);
            }
            catch (WebException ex)
            {
                var response = ex.Response;
                // An FTP "file unavailable" response asks the application to exit;
                // Application.Exit does not stop this method, so the exception is still rethrown
                // below.
                if (response is FtpWebResponse)
                {
                    var ftpResponse = (FtpWebResponse)response;
                    if (ftpResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    {
                        Application.Exit();
                    }
                }

                throw;
            }
            finally
            {
                // Runs after success or failure, so the cached client stays disconnected between
                // calls.
                if (this._ftpClient != null) this._ftpClient.Disconnect();
            }
            
        }

        /// <summary>
        /// Returns true once every file entry has been copied or skipped at the user's request; any
        /// other outcome throws, so false is never returned. Only entries whose Type equals the
        /// Folder resource or the literal "file" are used, and progress counts and indexes cover
        /// file entries only.
        /// </summary>
        public bool DownloadFiles(List<PathInfo> fileList, String destFolder)
        {
            bool statusIsOk = false;
            int i = 0;
            
            var folderList = from f in fileList
                             where f.Type == Resources.Folder
                             select f;


            var fileListNoFolders = from f in fileList
                where f.Type == "file"
                select f;

            int fileCount = 0;
            fileCount = fileListNoFolders.Count();

            // Created outside the try, so a connection failure here escapes without the finally's
            // Disconnect.
            if (this._ftpClient == null)
            {
                this._ftpClient = new SFTPClient(_ftpAddress, _userName, _password);
            }

            try
            {
                foreach (var folder in folderList)
                {
                    // Re-create folder structure in destination folder
                    string destFolderExploded = Path.Combine(destFolder, folder.Url);
                    // Path.Combine returns folder.Url unchanged when it is rooted, and ".."
                    // segments can climb out. For example, destFolder C:\Dest with Url ..\Other
                    // gives C:\Other, which this check rejects.
                    if (!IsInsideFolder(destFolder, destFolderExploded))
                    {
                        // The exception passes through the outer catch and ends the whole run;
                        // folders of earlier entries remain created.
                        throw new InvalidDataException("Invalid path in file list: " + folder.Url);
                    }
                    if (!System.IO.Directory.Exists(destFolderExploded))
                    {
                        System.IO.Directory.CreateDirectory(destFolderExploded);
                        Utils.LogMessage(Resources.AutoUpdateFilesList, "Create folder " + destFolderExploded);
                    }
                }

                foreach (var file in fileListNoFolders)
                {
                    string sourceFileName = file.Url;
                    string destFileName = Path.Combine(destFolder, file.Url);
                    if (!IsInsideFolder(destFolder, destFileName))
                    {
                        throw new InvalidDataException("Invalid path in file list: " + file.Url);
                    }
                    // A file may sit in a folder that has no folder entry, so its parent is
                    // created on demand.
                    DirectoryInfo fileParent = new DirectoryInfo(Path.GetDirectoryName(destFileName));

                    if (!fileParent.Exists)
                    {
                        fileParent.Create();
                        Utils.LogMessage(Resources.AutoUpdateFilesList, "Create folder " + fileParent.FullName);
                    }

                    try
                    {
                        UpdateProgressEventArgs args = new UpdateProgressEventArgs();
                        // Names longer than 12 characters keep their first and last 12:
                        // "folder/subfolder/file.dll" (25 chars) becomes
                        // "folder/subfo...der/file.dll". A name of 12 or fewer characters is kept
                        // whole with "..." appended.
                        string shortSource = sourceFileName.Substring(0, sourceFileName.Length > 12 ? 12 : sourceFileName.Length) + "..." + sourceFileName.Substring(sourceFileName.Length > 12 ? sourceFileName.Length - 12 : sourceFileName.Length);
                        string shortDest = destFileName.Substring(0, destFileName.Length > 12 ? 12 : destFileName.Length) + "..." + destFileName.Substring(destFileName.Length > 12 ? destFileName.Length - 12 : destFileName.Length);
                        args.message = Resources.DownloadFilesDownload + " " + shortSource + " " + Resources.DownloadFilesTo + shortDest;
                        // Zero-based and incremented before the download, so a file skipped after
                        // an error still uses up an index.
                        args.fileIndex = i++;
                        args.fileCount = fileCount;
                        OnUpdateProgress(this, args);
                        this._ftpClient.DownloadFile(sourceFileName, destFileName);
                        Utils.LogMessage(Resources.AutoUpdateFilesList, "Download file " + sourceFileName + " to " + destFileName);
                    }
                    catch (WebException webEx)
                    {

                        // Only a WebException prompts the user. Yes skips this file and moves to
                        // the next; No rethrows, which ends the run through the outer catch and
                        // the finally.
                        if (
                                MessageBox.Show(webEx.Message + Environment.NewLine + Resources.ContinueAfterError,
                                    Resources.error, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            continue;
                        }
                        else
                        {
                            throw webEx;
                        }
                    }

                }
                statusIsOk = true;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (this._ftpClient != null) this._ftpClient.Disconnect();
            }

            

            return statusIsOk;
        }
        /// <summary>
        /// Turns both paths into absolute form, resolving "." and ".." against the current
        /// directory for relative input. It appends a trailing separator to each, so that a sibling
        /// such as C:\DestOld is not taken as inside C:\Dest. The comparison ignores case, the base
        /// folder itself counts as inside, and an empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var separator = Path.DirectorySeparatorChar.ToString();
            var root = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(separator)) root += separator;
            var full = Path.GetFullPath(path);
            if (!full.EndsWith(separator)) full += separator;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Invokes subscribers only when at least one is attached; with none, the notification is
        /// dropped.
        /// </summary>
        void OnUpdateProgress(Object sender, UpdateProgressEventArgs args)
        {
            if (DownloadProgress != null)
            {
                DownloadProgress(sender, args);
            }
        }
    }


}
