/*
 * Fetches remote files over SFTP through the SFtp component and reports failures as exceptions
 * that carry the component's LastErrorText. The constructor unlocks the component, sets the
 * timeouts and port 22, and connects at once. InitSFTP connects, authenticates and starts the SFTP
 * subsystem, and every read calls it first, so a client closed with Disconnect reconnects on its
 * next use. GetXml returns a whole remote file as UTF-8 text and DownloadFile writes one to a
 * local path; both open a read-only handle on an existing file and close the handle they opened.
 * The success field holds the status of the most recent component call.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Updater
{
    using Chilkat;

    public class SFtpException : Exception
    {
        public SFtpException() { }
        public SFtpException(String message) : base(message) { }
        public SFtpException(String message, Exception inner) : base(message, inner) { }
    }


    /// <summary>
    /// Raised by GetXml when the remote file cannot be opened; DownloadFile raises a plain
    /// Exception in that case.
    /// </summary>
    public class SFtpFileNotFoundException : SFtpException
    {
        public SFtpFileNotFoundException() { }
        public SFtpFileNotFoundException(String message) : base(message) { }
        public SFtpFileNotFoundException(String message, Exception inner) : base(message, inner) { }
    }

    public class SFTPClient
    {
        private string _ftpAddress;
        private string _userName;
        private string _password;
        private int _port; 
        private bool success;
        public string FtpAddress
        {
            get { return _ftpAddress; }
            set { _ftpAddress = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Read by InitSFTP at each connect; the constructor already connects on 22, so a new value
        /// only affects later reconnects.
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private SFtp sftp = new SFtp();
        public SFTPClient(string ftpAddress, string userName, string password)
        {
            _ftpAddress = ftpAddress;
            _userName = userName;
            _password = password;
            // Construction throws if unlocking fails, before any connection is attempted.
            success = sftp.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
            
            if (success != true)
            {
                throw new Exception(sftp.LastErrorText);
            }

            //Connection timeout
            sftp.ConnectTimeoutMs = 5000;
            //Max time to wait between indivisual bytes or chunks of bytes received
            sftp.IdleTimeoutMs = 15000;
            this.Port = 22; //Default port for SSH connection


            // Connects during construction, so creating a client needs the server to be reachable
            // and the credentials to be accepted.
            this.InitSFTP();
            
        }

        /// <summary>
        /// Does nothing while connected. Otherwise connect, authenticate and subsystem start must
        /// run in this order, and the first step that fails throws with LastErrorText.
        /// </summary>
        private void InitSFTP()
        {
            if(!sftp.IsConnected)
            {
            //Connect to an SFTP server
            success = sftp.Connect(_ftpAddress, this._port);

            if (success != true)
            {
                throw new Exception(sftp.LastErrorText);
            }

            // -----------------------------------------------
            // Authenticate with the SSH server using a password.
            success = sftp.AuthenticatePw(_userName, _password);

            if (success != true)
            {
                throw new Exception(sftp.LastErrorText);
            }
            //	After authenticating, the SFTP subsystem must be initialized:

            success = sftp.InitializeSftp();

            if (success != true)
            {
                throw new Exception(sftp.LastErrorText);
            }
            }
        }

        /// <summary>
        /// Acts only on an open connection, so a second call has no further effect.
        /// </summary>
        public void Disconnect()
        {
            if(sftp.IsConnected)
            {
                sftp.Disconnect();
            }
        }

        public string GetXml(string fileName)
        {
            return this.DownloadString(fileName);
        }

        /// <summary>
        /// Reads the file's size first, then reads that many bytes from offset 0 in one call,
        /// decoded as UTF-8; a null result counts as a failure.
        /// </summary>
        private string DownloadString(string source)
        {
            var responseFromServer = "";


            this.InitSFTP();

            var handle = sftp.OpenFile(source, "readOnly", "openExisting");

            if (handle == null)
            {
                throw new SFtpFileNotFoundException(sftp.LastErrorText);
            }

            var chunkSize = sftp.GetFileSize32(handle, false, true);

            responseFromServer = sftp.ReadFileText32(handle, 0, chunkSize, "utf-8");
            // The read's own result, and the remote file is closed whether or not it failed.
            success = responseFromServer != null;
            var error = sftp.LastErrorText;
            sftp.CloseHandle(handle);
            if (success != true)
            {
                throw new Exception(error);
            }


            return responseFromServer;
        }

        /// <summary>
        /// A failed open throws before anything is downloaded, and a failed CloseHandle after a
        /// good download still throws.
        /// </summary>
        public void DownloadFile(string source, string destination)
        {
            this.InitSFTP();

            // Open a file on the server:
            var handle = sftp.OpenFile(source, "readOnly", "openExisting");
            if (handle == null)
            {
                throw new Exception(sftp.LastErrorText);
            }

            success = sftp.DownloadFile(handle, destination);
            if (success != true)
            {
                // The remote file is closed before the download's error is raised.
                var error = sftp.LastErrorText;
                sftp.CloseHandle(handle);
                throw new Exception(error);
            }

            success = sftp.CloseHandle(handle);
            if (success != true)
            {
                throw new Exception(sftp.LastErrorText);
            }

        }
    }
}
