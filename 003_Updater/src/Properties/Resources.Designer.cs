namespace Updater.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Updater.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string app_name
        {
            get { return ResourceManager.GetString("app_name", resourceCulture); }
        }

        internal static string AutoUpdateFilesList
        {
            get { return ResourceManager.GetString("AutoUpdateFilesList", resourceCulture); }
        }

        internal static string AutoUpdaterError
        {
            get { return ResourceManager.GetString("AutoUpdaterError", resourceCulture); }
        }

        internal static System.Drawing.Bitmap background
        {
            get
            {
                object obj = ResourceManager.GetObject("background", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static string CancelledUpdate
        {
            get { return ResourceManager.GetString("CancelledUpdate", resourceCulture); }
        }

        internal static string Checksum
        {
            get { return ResourceManager.GetString("Checksum", resourceCulture); }
        }

        internal static string CompareXmlMessage
        {
            get { return ResourceManager.GetString("CompareXmlMessage", resourceCulture); }
        }

        internal static string Config_xml
        {
            get { return ResourceManager.GetString("Config_xml", resourceCulture); }
        }

        internal static string ContinueAfterError
        {
            get { return ResourceManager.GetString("ContinueAfterError", resourceCulture); }
        }

        internal static string CopyFolderCopy
        {
            get { return ResourceManager.GetString("CopyFolderCopy", resourceCulture); }
        }

        internal static string CopyFolderTo
        {
            get { return ResourceManager.GetString("CopyFolderTo", resourceCulture); }
        }

        internal static string defaultModuleName
        {
            get { return ResourceManager.GetString("defaultModuleName", resourceCulture); }
        }

        internal static string Description
        {
            get { return ResourceManager.GetString("Description", resourceCulture); }
        }

        internal static string DirectoryNotFoundMessage
        {
            get { return ResourceManager.GetString("DirectoryNotFoundMessage", resourceCulture); }
        }

        internal static string DownloadFilesDownload
        {
            get { return ResourceManager.GetString("DownloadFilesDownload", resourceCulture); }
        }

        internal static string DownloadFilesTo
        {
            get { return ResourceManager.GetString("DownloadFilesTo", resourceCulture); }
        }

        internal static string edimgr
        {
            get { return ResourceManager.GetString("edimgr", resourceCulture); }
        }

        internal static string edimgr_exe
        {
            get { return ResourceManager.GetString("edimgr_exe", resourceCulture); }
        }

        internal static string en
        {
            get { return ResourceManager.GetString("en", resourceCulture); }
        }

        internal static string error
        {
            get { return ResourceManager.GetString("error", resourceCulture); }
        }

        internal static string FileListExtension
        {
            get { return ResourceManager.GetString("FileListExtension", resourceCulture); }
        }

        internal static string FileNotFoundExceptionMessage
        {
            get { return ResourceManager.GetString("FileNotFoundExceptionMessage", resourceCulture); }
        }

        internal static string Folder
        {
            get { return ResourceManager.GetString("Folder", resourceCulture); }
        }

        internal static string fr
        {
            get { return ResourceManager.GetString("fr", resourceCulture); }
        }

        internal static string FrontEnd
        {
            get { return ResourceManager.GetString("FrontEnd", resourceCulture); }
        }

        internal static string FrontEnd_exe
        {
            get { return ResourceManager.GetString("FrontEnd_exe", resourceCulture); }
        }

        internal static string GenerateXmlMessage
        {
            get { return ResourceManager.GetString("GenerateXmlMessage", resourceCulture); }
        }

        internal static System.Drawing.Bitmap import
        {
            get
            {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        internal static string Installer_GetProcesses_
        {
            get { return ResourceManager.GetString("Installer_GetProcesses_", resourceCulture); }
        }

        internal static string Installer_StartApplication__on_
        {
            get { return ResourceManager.GetString("Installer_StartApplication__on_", resourceCulture); }
        }

        internal static string Installer_StopApplication_Alert_
        {
            get { return ResourceManager.GetString("Installer_StopApplication_Alert_", resourceCulture); }
        }

        internal static string LastWrite
        {
            get { return ResourceManager.GetString("LastWrite", resourceCulture); }
        }

        internal static string ManuallyStopAppsMessage
        {
            get { return ResourceManager.GetString("ManuallyStopAppsMessage", resourceCulture); }
        }

        internal static string ModuleData_LoadXml_install
        {
            get { return ResourceManager.GetString("ModuleData_LoadXml_install", resourceCulture); }
        }

        internal static string Msg_Restart_remote_apps
        {
            get { return ResourceManager.GetString("Msg_Restart_remote_apps", resourceCulture); }
        }

        internal static string OldFilePrefix
        {
            get { return ResourceManager.GetString("OldFilePrefix", resourceCulture); }
        }

        internal static string RemovingBackupFiles
        {
            get { return ResourceManager.GetString("RemovingBackupFiles", resourceCulture); }
        }

        internal static string RemovingTempFiles
        {
            get { return ResourceManager.GetString("RemovingTempFiles", resourceCulture); }
        }

        internal static string Root
        {
            get { return ResourceManager.GetString("Root", resourceCulture); }
        }

        internal static string RootXPath
        {
            get { return ResourceManager.GetString("RootXPath", resourceCulture); }
        }

        internal static string SelectFiles_LoadFileList_file
        {
            get { return ResourceManager.GetString("SelectFiles_LoadFileList_file", resourceCulture); }
        }

        internal static string StopAppsMessage
        {
            get { return ResourceManager.GetString("StopAppsMessage", resourceCulture); }
        }

        internal static string Type
        {
            get { return ResourceManager.GetString("Type", resourceCulture); }
        }

        internal static System.Drawing.Icon updateIcon
        {
            get
            {
                object obj = ResourceManager.GetObject("updateIcon", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        internal static string UpdaterUI_Alert
        {
            get { return ResourceManager.GetString("UpdaterUI_Alert", resourceCulture); }
        }

        internal static string UpdaterUI_cancel_Msg
        {
            get { return ResourceManager.GetString("UpdaterUI_cancel_Msg", resourceCulture); }
        }

        internal static string UpdaterUI_Info
        {
            get { return ResourceManager.GetString("UpdaterUI_Info", resourceCulture); }
        }

        internal static string UpdaterUI_Update_Msg
        {
            get { return ResourceManager.GetString("UpdaterUI_Update_Msg", resourceCulture); }
        }

        internal static string URL
        {
            get { return ResourceManager.GetString("URL", resourceCulture); }
        }

        internal static string Value
        {
            get { return ResourceManager.GetString("Value", resourceCulture); }
        }
    }
}
