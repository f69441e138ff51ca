// Stand-in for Chilkat's SFtp class (outside code that no registry serves), with only the members
// 003_Updater calls. UnlockComponent is Chilkat's licence check: no unlock code is valid here, so
// it always refuses. The transfer members hand on to SSH.NET's SftpClient; a file handle is the
// remote path it was opened with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Renci.SshNet;

namespace Chilkat
{
    public class SFtp
    {
        string host;
        int port;
        SftpClient client;
        readonly HashSet<string> handles = new HashSet<string>();

        public string LastErrorText { get; private set; }
        public int ConnectTimeoutMs { get; set; }
        public int IdleTimeoutMs { get; set; }

        public bool IsConnected
        {
            get { return client != null && client.IsConnected; }
        }

        /// <summary>
        /// Always false: the component is not unlocked by any code.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "UnlockComponent: the SFtp component is not unlocked; the unlock code \"" + unlockCode + "\" is not valid.";
            return false;
        }

        /// <summary>
        /// Keeps the server's address; the connection opens with the login.
        /// </summary>
        public bool Connect(string hostname, int port)
        {
            host = hostname;
            this.port = port;
            return Try(() => { });
        }

        public bool AuthenticatePw(string login, string password)
        {
            return Try(() =>
            {
                client = new SftpClient(host, port, login, password);
                client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(ConnectTimeoutMs > 0 ? ConnectTimeoutMs : 30000);
                client.OperationTimeout = TimeSpan.FromMilliseconds(IdleTimeoutMs > 0 ? IdleTimeoutMs : 30000);
                client.Connect();
            });
        }

        public bool InitializeSftp()
        {
            return Try(() =>
            {
                if (!IsConnected)
                    throw new InvalidOperationException("Not connected and logged in.");
            });
        }

        public void Disconnect()
        {
            if (client != null)
                client.Disconnect();
            handles.Clear();
        }

        /// <summary>
        /// The handle of an existing remote file, or null.
        /// </summary>
        public string OpenFile(string remotePath, string access, string createDisposition)
        {
            string handle = null;
            Try(() =>
            {
                if (!client.Exists(remotePath))
                    throw new FileNotFoundException("No such file: " + remotePath);
                handles.Add(remotePath);
                handle = remotePath;
            });
            return handle;
        }

        public int GetFileSize32(string pathOrHandle, bool followLinks, bool isHandle)
        {
            int size = -1;
            Try(() => size = (int)client.GetAttributes(pathOrHandle).Size);
            return size;
        }

        /// <summary>
        /// numBytes bytes from offset, read as text in the charset named; null on failure.
        /// </summary>
        public string ReadFileText32(string handle, int offset, int numBytes, string charset)
        {
            string text = null;
            Try(() =>
            {
                using (Stream remote = client.OpenRead(Opened(handle)))
                {
                    remote.Seek(offset, SeekOrigin.Begin);
                    byte[] buffer = new byte[numBytes];
                    int read = 0, n;
                    while (read < numBytes && (n = remote.Read(buffer, read, numBytes - read)) > 0)
                        read += n;
                    text = Encoding.GetEncoding(charset).GetString(buffer, 0, read);
                }
            });
            return text;
        }

        public bool DownloadFile(string handle, string toLocalPath)
        {
            return Try(() =>
            {
                using (Stream local = File.Create(toLocalPath))
                    client.DownloadFile(Opened(handle), local);
            });
        }

        public bool CloseHandle(string handle)
        {
            return Try(() => handles.Remove(Opened(handle)));
        }

        string Opened(string handle)
        {
            if (!handles.Contains(handle))
                throw new InvalidOperationException("Not an open handle: " + handle);
            return handle;
        }

        /// <summary>
        /// Runs the action; a failure is kept in LastErrorText and gives false.
        /// </summary>
        bool Try(Action action)
        {
            try
            {
                action();
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.GetType().Name + ": " + ex.Message;
                return false;
            }
        }
    }
}
