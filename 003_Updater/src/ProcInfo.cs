/*
 * Describes one program found running from the install folder, either as a local Process or as a
 * WMI Win32_Process object from the host that owns the share. Installer lists these entries for
 * the user, polls HasExited, and restarts local entries from Path and Name. For local entries Path
 * is the folder, while the WMI constructor stores the full ExecutablePath.
 */
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;

namespace Updater
{
    class ProcInfo
    {
        #region properties

        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsRemote { get; set; }

        public string MachineName { get; set; }

        public Process Process { get; set; }

        public ManagementObject RemoteProcess { get; set; }

        public bool HasExited
        {
            get
            {
                return ProcHasExited();
            }
        }

        #endregion

        /// <summary>
        /// A local Process answers directly. A remote entry reruns a WMI query by ProcessId on
        /// MachineName, connecting anew on each call, and counts as exited once nothing matches. An
        /// entry with neither object reports false.
        /// </summary>
        private bool ProcHasExited()
        {
            bool result = false;
            if (this.Process != null)
            {
                result = this.Process.HasExited;
            }
            else if (this.RemoteProcess != null)
            {

                ManagementScope connScope = new ManagementScope("\\\\" + MachineName + "\\root\\cimv2");
                connScope.Connect();
                ObjectQuery objectQuery = new ObjectQuery("Select * from Win32_Process Where ProcessId = '" + this.RemoteProcess["ProcessId"] + "'");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(connScope, objectQuery))
                using (ManagementObjectCollection found = searcher.Get())
                {
                    if (found.Count == 0)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
        #region constructors
        public ProcInfo(string name, string path, string machineName, bool isRemote)
        {
            this.Name = name;
            this.Path = path;
            this.IsRemote = isRemote;
            this.MachineName = machineName;
        }

        public ProcInfo(Process proc)
        {
            this.Process = proc;
            this.Name = System.IO.Path.GetFileName(proc.MainModule.FileName);
            this.Path = System.IO.Path.GetDirectoryName(proc.MainModule.FileName);
            this.IsRemote = false;
            // The local host name comes from a DNS lookup of "localhost".
            this.MachineName = Dns.GetHostEntry("localhost").HostName;
            this.RemoteProcess = null;
        }

        public ProcInfo(ManagementObject mo, string hostName)
        {
            this.RemoteProcess = mo;
            this.Name = mo["Name"].ToString();
            this.Path = mo["ExecutablePath"].ToString();
            this.IsRemote = true;

            this.MachineName = hostName;
            this.Process = null;
        }
        #endregion
    }
}
