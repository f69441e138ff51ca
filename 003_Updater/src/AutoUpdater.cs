/*
 * Finds and applies updates for a list of modules. Modules come from SetModule or from XML config
 * files read by ReadConfig. CheckServerForUpdates downloads each module's encrypted file list,
 * decrypts it and compares per-file MD5 checksums with the install folder to fill
 * UpdatedFilesList. UpdateAllServerModules downloads those entries through Downloader, installs
 * them with Installer, then checks the downloaded copies and runs one more pass for required
 * modules. On the station side, CheckStationForUpdates and UpdateAllStationModules copy one
 * required non-server module into its station folder. The IsServerUpdating and IsStationUpdating
 * flags tell Restore which folders to roll back, and every progress report is forwarded through
 * UpdateProgress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using PxUtils;
using Updater.Properties;

namespace Updater
{
    public class AutoUpdater
    {
        /// <summary>
        /// Raised for download, copy and comparison progress through OnUpdateProgress. ReadConfig
        /// also attaches its current handlers directly to the XmlGenerator's progress event.
        /// </summary>
        public event UpdateProgressEventHandler UpdateProgress;

        /// <summary>
        /// Default config file list with a single entry. ReadConfig() uses it, and so does
        /// ReadConfig(string[]) when it is given an empty array.
        /// </summary>
        private readonly string[] _configFileName = { Resources.Config_xml };

        private Downloader _downloader;
        /// <summary>
        /// Filled by SetModule and ReadConfig. The check and update methods then fill and use each
        /// module's UpdatedFilesList.
        /// </summary>
        private List<ModuleData> _modules;
        private Installer _installer;
        private XmlGenerator _xmlGenerator;
        /// <summary>
        /// Names the Installer and XmlGenerator skip. They receive array copies, so a later change
        /// to this list is only seen after ReadConfig pushes fresh arrays.
        /// </summary>
        private List<string> _fileExceptions;
        /// <summary>
        /// Grows in ReadConfig by the last folder name of each loaded module's download folder, so
        /// the installer does not touch its own download area.
        /// </summary>
        private List<string> _directoryExceptions;

        public AutoUpdater()
        {
            Init();
        }

        private void Init()
        {
            _xmlGenerator = new XmlGenerator();
            // File names and an extension entry the installer and XML generator must leave alone.
            _fileExceptions = new List<string>(new[] {"windent.ini", "station.ini", "thumbs.db", ".prt"});
            _directoryExceptions = new List<string>(new[] {"data", "backup", "claims", "appts", "letter", "Image", "EDI", "OptioSetup", "KDIS", "XML"});

            _modules = new List<ModuleData>();

            _downloader = new Downloader();
            // Forwards download progress to UpdateProgress subscribers. The installer's copy
            // progress is forwarded the same way below.
            _downloader.DownloadProgress += OnUpdateProgress;

            _installer = new Installer();
            _installer.CopyProgress += OnUpdateProgress;
            // ToArray hands over copies. Entries added to the lists later reach the installer only
            // when ReadConfig assigns these arrays again.
            _installer.ExceptionFiles = _fileExceptions.ToArray();
            _installer.ExceptionDirectories = _directoryExceptions.ToArray();

            // Only the calling thread's culture is changed. It decides which localized resource
            // strings and formats that thread uses.
            Thread.CurrentThread.CurrentCulture = Resources.Culture;
            Thread.CurrentThread.CurrentUICulture = Resources.Culture;
        }

        /// <summary>
        /// An empty string leaves the ModuleData default in place, while a null argument throws on
        /// .Length. Unlike ReadConfig, this does not add the download folder to the directory
        /// exceptions.
        /// </summary>
        public void SetModule(string ftpAddress, string userName, string password, string xmlFileName, string destFolder, string installFolder, bool isRequiredModule, string description, string language)
        {
            ModuleData moduleData = new ModuleData();

            if (ftpAddress.Length > 0)
                moduleData.SourceAddress = ftpAddress;
            if (userName.Length > 0)
                moduleData.UserName = userName;
            if (password.Length > 0)
                moduleData.Password = password;
            if (xmlFileName.Length > 0)
                moduleData.XmlFileName = xmlFileName;
            if (destFolder.Length > 0)
                moduleData.DownloadFolder = destFolder;
            if (installFolder.Length > 0)
                moduleData.InstallFolder = installFolder;
            moduleData.IsInstallRequired = isRequiredModule;
            if (description.Length > 0)
            {
                // The description is kept only when language matches the en or fr resource exactly
                // (ordinal comparison). Any other language drops it.
                if (String.Compare(language, Resources.en, StringComparison.Ordinal) == 0)
                    moduleData.DescriptionEn = description;
                else if (String.Compare(language, Resources.fr, StringComparison.Ordinal) == 0)
                    moduleData.DescriptionFr = description;
            }

            _modules.Add(moduleData);
        }

        /// <summary>
        /// Reads updater config file
        /// </summary>
        /// <returns>
        /// Bool (true/false) for success of read operation.
        /// </returns>
        public bool ReadConfig(string[] xmlFileNames)
        {
            bool success = false;

            // An empty array falls back to the default config file name.
            string[] fileNames = (xmlFileNames.Length < 1 ? _configFileName : xmlFileNames);
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities.
            doc.XmlResolver = null;

            // The same XmlDocument is reused for every file, and each Load replaces the previous
            // content.
            foreach (string fileName in fileNames)
            {
                if (File.Exists(fileName))
                {
                    try
                    {
                        doc.Load(fileName);

                        if (doc.DocumentElement != null)
                        {
                            foreach (XmlNode moduleNode in doc.DocumentElement.ChildNodes)
                            {
                                // Comment nodes are skipped. Every other child of the root element
                                // must load as a module.
                                if (moduleNode.NodeType == XmlNodeType.Comment) continue;

                                ModuleData module = new ModuleData();
                                // The first module that fails to load returns false at once.
                                // Modules added before it stay in _modules, and the exception
                                // arrays below are not refreshed.
                                if (module.LoadXml(moduleNode))
                                {
                                    _modules.Add(module);
                                    // DirectoryInfo.Name gives the last path segment. For example,
                                    // a download folder C:\App\Downloads adds "Downloads" to the
                                    // directory exceptions.
                                    var di = new DirectoryInfo(module.DownloadFolder);
                                    _directoryExceptions.Add(di.Name);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        // Once any file is processed, success stays true. A missing file also
                        // counts as success, so the result is false only when a module fails to
                        // load or the name list is empty.
                        success = true;
                    }
                    catch (Exception)
                    {
                        // Pass the exception to the calling function
                        throw;
                    }
                }
                else
                {
                    success = true;
                }
            }

            // Pushes the final exception lists, including the added download folder names, to both
            // consumers.
            _xmlGenerator.AddExceptionFile(_fileExceptions.ToArray());
            _installer.ExceptionFiles = _fileExceptions.ToArray();
            _xmlGenerator.AddExceptionDirectory(_directoryExceptions.ToArray());
            // This adds the delegate UpdateProgress holds right now. Handlers subscribed later are
            // not included, and each call to ReadConfig adds it again.
            _xmlGenerator.XmlGenerationProgress += UpdateProgress;
            _installer.ExceptionDirectories = _directoryExceptions.ToArray();
            
            return success;
        }

        //Reads all config files
        public bool ReadConfig()
        {
            try
            {
                // A FileNotFoundException is treated as success, so a missing default config is
                // not an error. Any other exception reaches the caller.
                return ReadConfig(_configFileName);
            }
            catch (FileNotFoundException)
            {
                // The config file could not be found.
                return true;
            }
            catch (Exception)
            {
                // Pass the exception to the calling function
                throw;
            }
        }

        /// <summary>
        /// Guards against an event with no subscribers, then passes the sender and args through
        /// unchanged.
        /// </summary>
        private void OnUpdateProgress(object sender, UpdateProgressEventArgs args)
        {
            if (UpdateProgress != null)
            {
                UpdateProgress(sender, args);
            }
        }

        /// <summary>
        /// Every module is checked, even after an update has already been found, so each module's
        /// UpdatedFilesList is replaced. An exception from any module stops the loop and
        /// propagates.
        /// </summary>
        public bool CheckServerForUpdates()
        {
            var updateFound = false;

            try
            {
                if (_modules != null)
                {
                    if (_modules != null && _modules.Count > 0)
                    {
                        foreach (var md in _modules)
                        {
                            _downloader.FtpAddress = md.SourceAddress;
                            // No credentials call is made for a module whose Credentials string is
                            // empty. Otherwise the string form is tried first, and the user name
                            // and password are used if SetCredentials rejects it.
                            if (!string.IsNullOrEmpty(md.Credentials))
                            {
                                if (!_downloader.SetCredentials(md.Credentials))
                                    _downloader.SetCredentials(md.UserName, md.Password);
                            }

                            md.NewVersionXml.XmlResolver = null;
                            // The downloaded file list text is decrypted before parsing, and the
                            // module's install folder is the base for the checksum comparison.
                            md.NewVersionXml.LoadXml(ProtectData.Decrypt(_downloader.DownloadXmlFile(md.XmlFileName)));
                            md.UpdatedFilesList = GetFilesToUpdate(md.NewVersionXml, md.InstallFolder);

                            if (md.UpdatedFilesList.Count > 0)
                            {
                                updateFound = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return updateFound;
        }

        /// <summary>
        /// Only the first module that is required and not marked as the station server is examined.
        /// It returns true if that module's list yields at least one entry to update.
        /// </summary>
        public bool CheckStationForUpdates()
        {
            var updateFound = false;

            try
            {
                // The same filter as UpdateAllStationModules, so both methods pick the same
                // module.
                var moduleData = _modules.Where(m => m.StationIsServer == false && m.IsInstallRequired == true);
                if (moduleData.Count() == 0) return false;

                ModuleData md = moduleData.First();

                if (md != null)
                {
                    if (md.StationIsServer) return false;
                    md.CurrentVersionXml = new XmlDocument();

                    // Reads the encrypted station.dat from the module's install folder. When the
                    // file is missing, this is logged and the method returns false without an
                    // exception.
                    var stationXmlPath = md.InstallFolder + Path.DirectorySeparatorChar + "station.dat";
                    if (File.Exists(stationXmlPath))
                    {
                        using (StreamReader sr = new StreamReader(stationXmlPath))
                        {
                            string xmlString = sr.ReadToEnd();
                            md.NewVersionXml.XmlResolver = null;
                            // The decrypted station list is loaded into NewVersionXml, which
                            // GetFilesToUpdate then compares.
                            md.NewVersionXml.LoadXml(ProtectData.Decrypt(xmlString));
                            sr.Close();
                        }
                    }
                    else
                    {
                        Utils.LogMessage(Resources.AutoUpdaterError, stationXmlPath + " file not found!");
                        return false;
                    }

                    // Compares against the process's current directory rather than InstallFolder,
                    // so the station's working copy decides what is out of date.
                    md.UpdatedFilesList = GetFilesToUpdate(md.NewVersionXml, Environment.CurrentDirectory);
                    if (md.UpdatedFilesList.Count > 0)
                    {
                        updateFound = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return updateFound;
        }

        /// <summary>
        /// Stale old_* files are cleared before downloading, outside the try, so a missing install
        /// folder throws from there.
        /// </summary>
        private void UpdateModule(ModuleData md)
        {
            DeleteOldFiles(md.InstallFolder);

            try
            {
                // Recreates the downloader and reattaches the progress forwarding if the field was
                // cleared.
                if (_downloader == null)
                {
                    _downloader = new Downloader();
                    _downloader.DownloadProgress += OnUpdateProgress;
                }

                _downloader.FtpAddress = md.SourceAddress;
                // Unlike CheckServerForUpdates, only the Credentials string is applied here, with
                // no user name and password fallback.
                _downloader.SetCredentials(md.Credentials);
                _downloader.DestFolder = md.DownloadFolder;
                _downloader.InstallFolder = md.InstallFolder;

                if (md.UpdatedFilesList.Count > 0)
                {
                    _downloader.DownloadFiles(md.UpdatedFilesList, md.DownloadFolder);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Optional modules are offered in a dialog first. After that, only modules whose list
        /// holds entries of the file type are downloaded and installed.
        /// </summary>
        public void UpdateAllServerModules()
        {
            try
            {
                SelectOptionalFiles(_modules);
                foreach (var md in _modules)
                {
                    var updates = md.UpdatedFilesList.Where(f => f.Type == Resources.SelectFiles_LoadFileList_file);
                    if (updates.Any())
                    {
                        UpdateModule(md);
                        // The flag stays true if InstallNewVersion throws, which lets Restore roll
                        // back this module's install folder.
                        md.IsServerUpdating = true;

                        // The install source is the download folder plus the XmlFileName text
                        // before the file list extension. For example, "Client" followed by the
                        // extension gives DownloadFolder\Client. If the extension is missing,
                        // IndexOf returns -1 and Substring throws.
                        _installer.InstallNewVersion(md.DownloadFolder +
                                                     @"\" + md.XmlFileName.Substring(0, md.XmlFileName.IndexOf(Resources.FileListExtension)), md.InstallFolder);

                        // Returns the downloaded entries whose MD5 no longer matches their listed
                        // checksum.
                        var downloadedFiles = CheckDownloadedFiles(md);

                        md.IsServerUpdating = false;

                        // Only required modules get this second download and install pass, and its
                        // result is not checked again.
                        if (md.IsInstallRequired && downloadedFiles != null && downloadedFiles.Count > 0)
                        {
                            md.UpdatedFilesList = downloadedFiles;
                            UpdateModule(md);
                            md.IsServerUpdating = true;

                            _installer.InstallNewVersion(md.DownloadFolder +
                                                         @"\" + md.XmlFileName.Substring(0, md.XmlFileName.IndexOf(Resources.FileListExtension)), md.InstallFolder);

                            md.IsServerUpdating = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal void UpdateAllStationModules()
        {
            try
            {
                // Selects the same module as CheckStationForUpdates and updates only the first
                // match.
                IEnumerable<ModuleData> moduleData = _modules.Where(m => m.StationIsServer == false && m.IsInstallRequired == true);
                if (moduleData.Count() == 0) return;

                SelectOptionalFiles(moduleData.ToList());

                ModuleData md = moduleData.First();
                if (md != null)
                {
                    // While the flag is set, Restore rolls back the station install folder. It
                    // stays set if UpdateStationModule throws.
                    md.IsStationUpdating = true;
                    UpdateStationModule(md);
                    md.IsStationUpdating = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the server's installed copies, found under InstallFolder, into
        /// StationInstallFolder. Each replaced file is backed up under the installer's backup
        /// folder, in a subfolder named after the station folder.
        /// </summary>
        private void UpdateStationModule(ModuleData md)
        {
            DeleteOldFiles(md.StationInstallFolder);

            try
            {
                // Only entries of type "file"
                var files = md.UpdatedFilesList.Where(pi => pi.Type == "file");

                int index = 0;
                int nCount = files.Count();

                foreach (var file in files)
                {
                    // Everything from the first "/" is the relative path. For example, Url
                    // "App/bin/a.dll" gives "/bin/a.dll", so the source is InstallFolder +
                    // "/bin/a.dll", the destination is StationInstallFolder + "/bin", and the
                    // backup is BackupDest\<station folder name> + "/bin". A Url with no "/" makes
                    // Substring throw.
                    var relativePath = file.Url.Substring(file.Url.IndexOf("/"));
                    var fi = new FileInfo(md.InstallFolder + relativePath);
                    var dest = md.StationInstallFolder + relativePath.Substring(0, relativePath.LastIndexOf("/"));
                    var backupDest = Path.Combine(_installer.BackupDest, new DirectoryInfo(md.StationInstallFolder).Name) + relativePath.Substring(0, relativePath.LastIndexOf("/"));

                    //Create the folder if it is not found
                    if (!Directory.Exists(dest))
                    {
                        Directory.CreateDirectory(dest);
                    }

                    //Create the backup folder if it is not found
                    if (!Directory.Exists(backupDest))
                    {
                        Directory.CreateDirectory(backupDest);
                    }

                    _installer.CopyFile(fi, dest, backupDest);
                    index++;
                    var progressEvent = new UpdateProgressEventArgs();
                    // Shortens the destination for display to its first 12 characters, "...", and
                    // its last 12. A 30-character path shows characters 1–12 and 19–30. A path of
                    // 12 characters or fewer is shown whole, followed by "...".
                    var subString = dest.Substring(0, dest.Length > 12 ? 12 : dest.Length) + "..." +
                        dest.Substring(dest.Length > 12 ? dest.Length - 12 : dest.Length);

                    progressEvent.message = Resources.CopyFolderCopy + fi.Name + Resources.CopyFolderTo + subString;
                    progressEvent.fileCount = nCount;
                    progressEvent.fileIndex = index;

                    OnUpdateProgress(this, progressEvent);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The dialog appears only if some non-required module has at least one entry of the file
        /// type. It then receives every non-required module and blocks until it is closed.
        /// </summary>
        private void SelectOptionalFiles(List<ModuleData> modules)
        {
            bool optionalFilesPresent = false;

            foreach (var md in modules)
            {
                var files = md.UpdatedFilesList.Where(f => f.Type == Resources.SelectFiles_LoadFileList_file);

                if (!md.IsInstallRequired && files.Any())
                {
                    optionalFilesPresent = true;
                }
            }

            if (optionalFilesPresent)
            {
                var selectFiles = new SelectFiles();
                selectFiles.LoadFileList(modules.Where(m => !m.IsInstallRequired).ToList());
                selectFiles.ShowDialog();
            }
        }

        /// <summary>
        /// Validates MD5 checksum of downloaded files.
        /// Occationally bytes get dropped from the downloaded files.
        /// </summary>
        private List<PathInfo> CheckDownloadedFiles(ModuleData md)
        {
            // The query reads the list and is turned into a list immediately, so each stream is
            // opened, hashed and closed before this method returns.
            var downloadedFiles = md.UpdatedFilesList;
            // Entries whose file does not exist in the download folder are dropped, so they are
            // never retried. Checksums are Base64 MD5 strings compared case-sensitively.
            return (from updatedFile in downloadedFiles
                    let fi = new FileInfo(Path.Combine(md.DownloadFolder, updatedFile.Url))
                    where fi.Exists
                    let fs = fi.OpenRead()
                    let hash = MD5.Create().ComputeHash(fs)
                    let checksum = Convert.ToBase64String(hash)
                    let done = CloseFileStream(fs)
                    where string.CompareOrdinal(updatedFile.Checksum, checksum) != 0
                    select updatedFile).ToList();
        }

        /// <summary>
        /// Walks every "file" element at any depth of the list. An entry is queued when the local
        /// file's MD5 differs from its Checksum attribute, or when the file is missing, unless it
        /// is a Folder entry whose directory already exists. One progress event is raised per
        /// entry.
        /// </summary>
        private List<PathInfo> GetFilesToUpdate(XmlDocument serverXml, string installFolder)
        {
            var doc = XDocument.Parse(serverXml.OuterXml);
            var filesToDownload = new List<PathInfo>();

            // The root's URL attribute is a prefix stripped from each entry's URL to map it into
            // installFolder.
            var url = doc.Root.Attribute(Resources.URL).Value;
            var fileList = doc.Descendants("file");
            var md5 = MD5.Create();

            var modifiedFiles = string.Empty;
            var nCount = fileList.Count();
            var index = 0;

            foreach (var file in fileList)
            {
                var fileUrl = file.Attribute(Resources.URL).Value;
                // For example, root URL "App" and file URL "App/bin/a.dll" give installFolder +
                // "/bin/a.dll". A URL without the prefix is appended whole.
                var filePath = installFolder + (fileUrl.StartsWith(url, StringComparison.Ordinal) ? fileUrl.Substring(url.Length) : fileUrl);
                // Type, URL, Value, Description and Checksum are all required attributes. A
                // missing one throws here, outside the try, so that error is not logged by this
                // method.
                var updatedFilePath = new PathInfo(file.Attribute(Resources.Type).Value, file.Attribute(Resources.URL).Value, file.Attribute(Resources.Value).Value, file.Attribute(Resources.Description).Value, file.Attribute(Resources.Checksum).Value);

                try
                {
                    var fi = new FileInfo(filePath);

                    if (fi.Exists)
                    {
                        using (var fs = fi.OpenRead())
                        {
                            // One MD5 instance is reused for every file.
                            var hash = md5.ComputeHash(fs);
                            var checksum = Convert.ToBase64String(hash);
                            fs.Close();

                            if (string.CompareOrdinal(checksum, file.Attribute(Resources.Checksum).Value) != 0)
                            {
                                modifiedFiles = modifiedFiles + updatedFilePath.Url + Environment.NewLine;
                                filesToDownload.Add(updatedFilePath);
                            }
                        }
                    }
                    else if (updatedFilePath.Type != Resources.Folder || !Directory.Exists(filePath))
                    {
                        modifiedFiles = modifiedFiles + updatedFilePath.Url + Environment.NewLine;
                        filesToDownload.Add(updatedFilePath);
                    }
                }
                catch (Exception exc)
                {
                    // Errors while reading or hashing are logged with their stack trace, then
                    // rethrown wrapped, which stops the whole comparison.
                    Utils.LogMessage(Resources.AutoUpdaterError, exc.Message + Environment.NewLine + exc.StackTrace);
                    throw new Exception("Exception in GetFilesToUpdate", exc);
                }

                index++;
                OnUpdateProgress(this, new UpdateProgressEventArgs() { fileCount = nCount, fileIndex = index, message = Resources.CompareXmlMessage });
            }

            // Logs every queued URL, one per line.
            Utils.LogMessage(Resources.AutoUpdateFilesList, modifiedFiles);
            return filesToDownload;
        }

        /// <summary>
        /// Compares two file list documents by walking them from their root elements. The number of
        /// nodes matched by the RootXPath resource serves as the progress total, and nothing is
        /// compared when either document has no root.
        /// </summary>
        private List<PathInfo> CompareXmls(XmlDocument newXml, XmlDocument oldXml)
        {
            var updatedFile = new List<PathInfo>();

            try
            {
                var nodesVisited = 0;

                if (newXml.DocumentElement != null)
                {
                    XmlNodeList ls = newXml.DocumentElement.SelectNodes(Resources.RootXPath);

                    if (ls != null)
                    {
                        int nodeCount = ls.Count;
                        if (oldXml.DocumentElement != null)
                        {
                            CompareXmlNodes(updatedFile, newXml.DocumentElement, oldXml.DocumentElement, ref nodesVisited, nodeCount);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return updatedFile;
        }

        /// <summary>
        /// Returns true only so it can be called from a let clause in CheckDownloadedFiles. It
        /// closes the stream and reports progress for each hashed file.
        /// </summary>
        private bool CloseFileStream(FileStream fs)
        {
            fs.Close();

            var eArg = new UpdateProgressEventArgs { message = Resources.CompareXmlMessage };
            OnUpdateProgress(this, eArg);

            return true;
        }

        //This function will recursively navigate (nested for loop) through the XML files and compare the contents.
        //If there is a node that is determined to be new or updated, it will be added to the file check list.
        private bool CompareXmlNodes(List<PathInfo> filesToDownload, XmlNode newNode, XmlNode oldNode, ref int nodesVisited, int nodeCount)
        {
            var notchanged = true;
            var eventArgs = new UpdateProgressEventArgs();

            if (newNode.Name == oldNode.Name)
            {
                if (newNode.HasChildNodes)
                {
                    foreach (XmlNode node in newNode.ChildNodes)
                    {
                        XmlNode oldXmlNode = null;
                        // Work-around for nested nodes with the same tag (2 - File nodes: file and under file/contents) - Look for the node with same Value attribute
                        if (oldNode.HasChildNodes)
                        {
                            foreach (XmlNode oldChild in oldNode.ChildNodes)
                            {
                                // Matching by Value, not by position or tag, keeps a nested
                                // element with the same tag from being paired with the wrong
                                // parent.
                                if (String.Compare(node.Attributes[Resources.Value].Value, oldChild.Attributes[Resources.Value].Value, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    oldXmlNode = oldChild;
                                    break;
                                }
                            }
                        }

                        if (oldXmlNode != null)
                        {
                            notchanged = CompareXmlNodes(filesToDownload, node, oldXmlNode, ref nodesVisited, nodeCount);
                        }
                        else
                        {
                            notchanged = false;

                            var description = node.Attributes[Resources.Description] != null ? node.Attributes[Resources.Description].Value : "";
                            var checksum = node.Attributes[Resources.Checksum] != null ? node.Attributes[Resources.Checksum].Value : "";

                            filesToDownload.Add(new PathInfo(node.Attributes[Resources.Type].Value, node.Attributes[Resources.URL].Value, node.Attributes[Resources.Value].Value, description, checksum));

                            nodesVisited++;

                            eventArgs.message = Resources.CompareXmlMessage;
                            eventArgs.fileCount = nodeCount;
                            eventArgs.fileIndex = nodesVisited;

                            OnUpdateProgress(this, eventArgs);

                            // A new node with children also queues all its leaves through
                            // GetFileList. The exception is when its URL, with "/" turned into
                            // "\", appears in the current directory path; for example, "App/bin"
                            // is skipped when running from C:\App\bin.
                            if (node.HasChildNodes)
                            {
                                var path = node.Attributes[Resources.URL].Value.Replace(@"/", @"\");

                                if (!Environment.CurrentDirectory.Contains(path))
                                {
                                    GetFileList(node, filesToDownload, ref nodesVisited, nodeCount);
                                }
                            }
                        }
                    }
                }

                var attributes = newNode.Attributes;
                var oldAttributes = oldNode.Attributes;

                // Only attributes present in both nodes are compared. The first case-insensitive
                // difference queues this node once. Root nodes are marked changed but never
                // queued.
                if (attributes != null)
                    foreach (XmlAttribute attrib in attributes)
                    {
                        var oldAttrib = oldAttributes?[attrib.Name];

                        if (oldAttrib != null && string.Compare(attrib.Value, oldAttrib.Value, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            notchanged = false;
                            var description = attributes[Resources.Description] != null ? attributes[Resources.Description].Value : "";
                            var fileType = attributes[Resources.Type] != null ? attributes[Resources.Type].Value : "";
                            var url = attributes[Resources.URL] != null ? attributes[Resources.URL].Value : "";
                            var value = attributes[Resources.Value] != null ? attributes[Resources.Value].Value : "";
                            var checksum = attributes[Resources.Checksum] != null ? attributes[Resources.Checksum].Value : "";
                            if (newNode.Name == Resources.Root || oldNode.Name == Resources.Root) break;
                            filesToDownload.Add(new PathInfo(fileType, url, value, description, checksum));
                            break;
                        }
                    }

                var progressArgs = new UpdateProgressEventArgs();
                progressArgs.message = Resources.CompareXmlMessage;
                progressArgs.fileCount = nodeCount;
                // The reported index is the count before this node is added, so the root's own
                // event shows the total reached by its children.
                progressArgs.fileIndex = nodesVisited;
                nodesVisited++;
                OnUpdateProgress(this, progressArgs);
            }

            return notchanged;
        }

        /// <summary>
        /// Gets a list of all configuration file to be compared with the remote server
        /// </summary>
        /// <param name="node">XmlNode</param>
        /// <param name="list">Content list in the configuration file</param>
        private void GetFileList(XmlNode node, List<PathInfo> list, ref int nodesVisited, int nodeCount)
        {
            if (node.HasChildNodes)
            {
                foreach (XmlNode parent in node)
                {
                    GetFileList(parent, list, ref nodesVisited, nodeCount);
                }
            }
            else
            {
                var description = node.Attributes[Resources.Description] != null ? node.Attributes[Resources.Description].Value : "";
                list.Add(new PathInfo(node.Attributes[Resources.Type].Value, node.Attributes[Resources.URL].Value, node.Attributes[Resources.Value].Value, description, node.Attributes[Resources.Checksum] != null ? node.Attributes[Resources.Checksum].Value : ""));
                nodesVisited++;
                var progressArgs = new UpdateProgressEventArgs { message = Resources.CompareXmlMessage, fileCount = nodeCount, fileIndex = nodesVisited };
                OnUpdateProgress(this, progressArgs);
            }
        }

        /// <summary>
        /// Hands each module's download folder and the last names of its install and station
        /// folders to the installer.
        /// </summary>
        internal void CleanUp()
        {
            foreach (var md in _modules)
            {
                // A station update keeps its backup under the station install folder's name.
                _installer.CleanUp(md.DownloadFolder, new DirectoryInfo(md.InstallFolder).Name, new DirectoryInfo(md.StationInstallFolder).Name);
            }
        }
        /// <summary>
        /// Rolls back only folders whose update flag is still set. The flags are cleared only after
        /// a successful install or copy, so these are the updates that were interrupted by an
        /// exception.
        /// </summary>
        internal void Restore()
        {
            foreach (var md in _modules)
            {
                if (md.IsServerUpdating)
                {
                    _installer.Restore(md.InstallFolder);
                }
                if (md.IsStationUpdating)
                {
                    _installer.Restore(md.StationInstallFolder);
                }
            }
        }

        /// <summary>
        /// Deletes old_* files in the folder itself, not in subfolders. A file that cannot be
        /// deleted is logged and skipped, while a missing folder makes GetFiles throw.
        /// </summary>
        internal void DeleteOldFiles(string folderName)
        {
            var di = new DirectoryInfo(folderName);
            var fis = di.GetFiles("old_*.*");
            foreach (var fi in fis)
            {
                try
                {
                    fi.Delete();
                }
                catch (Exception e)
                {
                    Utils.LogMessage(Resources.AutoUpdaterError, "Cannot delete old file:" + fi.FullName + " - " + e.Message);
                }
            }

        }
    }
}
