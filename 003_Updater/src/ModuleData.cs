/*
 * Holds the settings of one update module read from an XML configuration node, plus the XML and
 * file-list slots used while updating it. LoadXml takes the node's name as the module name, reads
 * the install attribute, and fills source, credentials, file name, folders and descriptions from
 * the child elements. Setting DownloadFolder or InstallFolder turns the value into a full path and
 * creates the directory; setting DownloadFolder also empties it. Once the children are read,
 * StationIsServer tells whether the current directory is the install folder, resolving a UNC host
 * against this machine's name and IPv4 addresses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Updater.Properties;
using System.Windows.Forms;
using PxUtils;

namespace Updater
{
    public class ModuleData
    {
        private String _downloadFolder;
        private String _installFolder;
        private String _stationInstallFolder;

        /// <summary>
        /// Set by LoadXml from PathsMatch after all child elements are read.
        /// </summary>
        public bool StationIsServer { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
        public String ModuleName { get; set; }
        public bool IsInstallRequired { get; set; }
        public String SourceAddress { get; set; }
        public String Credentials { get; set; }

        public String DownloadFolder
        {
            get { return _downloadFolder; }
            set
            {
                // Assigning wipes the folder: every file, and recursively every subfolder, in the
                // folder held after SetProperty is deleted. If GetFullPath fails, the field keeps
                // its previous value and that folder is emptied instead.
                this.SetProperty(ref this._downloadFolder, value);

                // make sure download folder is empty
                var dirInfo = new DirectoryInfo(this._downloadFolder);

                var fileQuery = from f in dirInfo.GetFiles() select f;
                foreach (var file in fileQuery)
                    file.Delete();
                var dirQuery = from d in dirInfo.GetDirectories() select d;
                foreach (var dir in dirQuery)
                    dir.Delete(true);
            }

        }
        public String InstallFolder
        {
            get { return _installFolder; }
            set { this.SetProperty(ref this._installFolder, value); }

        }
        public String StationInstallFolder
        {
            get
            {
                // Recomputed on every read from the process's current directory, which can change
                // at run time; the field only holds the last value read.
                _stationInstallFolder = Environment.CurrentDirectory;
                return _stationInstallFolder;
            }
        }


        public bool IsServerUpdating { get; set; }
        public bool IsStationUpdating { get; set; }
        public String XmlFileName { get; set; }

        /// <summary>
        /// This slot and the two below are replaced by fresh empty instances at the end of every
        /// successful LoadXml.
        /// </summary>
        public XmlDocument NewVersionXml { get; set; }

        public XmlDocument CurrentVersionXml { get; set; }

        public List<PathInfo> UpdatedFilesList { get; set; }

        public String DescriptionEn { get; set; }

        public String DescriptionFr { get; set; }


        public ModuleData()
        {
            this.NewVersionXml = new XmlDocument();
            this.UpdatedFilesList = new List<PathInfo>();
            this.CurrentVersionXml = new XmlDocument();
        }

        /// <summary>
        /// Stores the full path, with relative values resolved against the current directory, and
        /// creates the directory when it is missing. Errors are shown in a message box and
        /// swallowed. If GetFullPath throws, the field is left unchanged; a failed CreateDirectory
        /// leaves the new path stored.
        /// </summary>
        private void SetProperty(ref String property, String value)
        {
            try
            {
                property = Path.GetFullPath(value);
                if (!Directory.Exists(property)) Directory.CreateDirectory(property);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.error);
            }
        }

        /// <summary>
        /// Returns false as soon as sourceAddress, credentials or xmlFileName is empty after
        /// trimming; fields read before that point stay set, and StationIsServer and the XML slots
        /// are left untouched. Children are handled in document order, so a downloadFolder element
        /// empties its folder the moment it is read. Unknown children are ignored, a repeated child
        /// overwrites the earlier value, and exceptions reach the caller.
        /// </summary>
        public bool LoadXml(XmlNode node)
        {
            var statusIsOk = false;
            try
            {
                ModuleName = node.Name;
                if (node.Attributes != null)
                {
                    var attr = node.Attributes[Resources.ModuleData_LoadXml_install];
                    // A missing attribute means false. Convert.ToBoolean accepts only "true" or
                    // "false", in any case and with surrounding spaces, and throws FormatException
                    // for anything else.
                    IsInstallRequired = attr != null && Convert.ToBoolean(attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    switch (child.Name)
                    {
                        case "sourceAddress":
                            SourceAddress = child.InnerText.Trim();
                            if (SourceAddress.Length < 1) return false;
                            break;
                        case "credentials":
                            Credentials = child.InnerText.Trim();
                            if (Credentials.Length < 1) return false;

                            break;
                        case "xmlFileName":
                            XmlFileName = child.InnerText.Trim();
                            if (XmlFileName.Length < 1) return false;
                            break;
                        case "downloadFolder":
                            DownloadFolder = child.InnerText.Trim();
                            break;
                        case "installFolder":
                            InstallFolder = child.InnerText.Trim();
                            break;
                        case "description":
                            this.SetDescription(child);
                            break;

                    }
                }
                // Needs InstallFolder to be set: new Uri throws on null, so a module for which
                // installFolder was never set fails here.
                StationIsServer = PathsMatch(StationInstallFolder, InstallFolder);

                NewVersionXml = new XmlDocument();
                UpdatedFilesList = new List<PathInfo>();
                CurrentVersionXml = new XmlDocument();
                statusIsOk = true;
            }
            catch (Exception)
            {
                throw;
            }
            return statusIsOk;
        }


        /// <summary>
        /// Reads the en and fr children; other languages are ignored, and a later duplicate wins.
        /// </summary>
        private void SetDescription(XmlNode node)
        {
            foreach (XmlNode child in node)
            {
                switch (child.Name)
                {
                    case "en":
                        DescriptionEn = child.InnerText.Trim();
                        break;
                    case "fr":
                        DescriptionFr = child.InnerText.Trim();
                        break;

                }
            }
        }


        /// <summary>
        /// Compares the two paths as file URIs. A UNC host given as an IP must be one of this
        /// machine's IPv4 addresses; a host given as a name must have a first label equal to the
        /// machine name, ignoring case. Any other host returns false at once, and a non-UNC second
        /// path skips the host test. The segment lists must then have equal length and match one by
        /// one, ignoring case.
        /// </summary>
        private bool PathsMatch(string localPath, string uncPath)
        {
            var isEqual = true;
            var isMatch = false;

            var uriLocal = new Uri(localPath);
            var uriUNC = new Uri(uncPath);



            if (uriUNC.IsUnc)
            {
                if (Utils.IsIP(uriUNC.DnsSafeHost))
                {
                    var localHost = Dns.GetHostName();
                    var ipEntry = Dns.GetHostEntry(localHost);


                    var ipList = from ip in ipEntry.AddressList
                                 where ip.AddressFamily == AddressFamily.InterNetwork
                                 select ip;

                    var uncIPList = from ip in ipList
                                    where ip.ToString() == uriUNC.DnsSafeHost
                                    select ip;
                    if (uncIPList.Any()) isMatch = true;
                }
                // The host's own name, before any domain, must be this machine's name.
                else if (String.Compare(uriUNC.DnsSafeHost.Split('.')[0], Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isMatch = true;
                }else
                {
                    return false;
                }
            }
            else
            {
                isMatch = true;
            }



            if (isMatch)
            {
                var uncSegments = uriUNC.Segments.ToList();
                var localSegments = uriLocal.Segments.ToList();
                // Maps a share named like a drive letter onto that drive. \\host\C\App gives the
                // segments /, C/, App, and C/ becomes C:/ to line up with the /, C:/, App of
                // C:\App. A segment that already contains ":" is left as it is.
                if (uriUNC.IsUnc && !uncSegments[1].Contains(":")) uncSegments[1] = uncSegments[1].Insert(uncSegments[1].Length - 1, ":");
                if (uncSegments.Count != localSegments.Count)
                {
                    isEqual = false;
                    return false;
                }
                for (int i = 0; i < uncSegments.Count; i++)
                {
                    
                    // A single differing segment makes the result false, since isEqual can only go
                    // from true to false.
                    isEqual = isEqual && (String.CompareOrdinal(uncSegments[i].ToUpper(), localSegments[i].ToUpper()) == 0);
                }
            }

            // An address of another machine matches no path here.
            return isMatch && isEqual;
        }

        private bool FtpFileExists(string fileName)
        {
            return true;
        }



    }
}
