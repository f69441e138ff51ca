/*
 * Downloads from an FTP server over SSL with FtpWebRequest, sending the stored user name and
 * password with every request. GetXml joins the server address and a file name with exactly one
 * "/" and returns the remote file as text. DownloadFile streams a remote file in binary to a local
 * path. Before sending, both install ValidateServerCertificate as the application-wide certificate
 * check, which accepts a server only when no SSL policy error is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Updater
{
    public class FtpClient
    {

        private string _ftpAddress;
        private string _userName;
        private string _password;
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


        public FtpClient(string ftpAddress, string userName, string password)
        {
            _ftpAddress = ftpAddress;
            _userName = userName;
            _password = password;
        }

        public string GetXml(string fileName)
        {
            if(!this._ftpAddress.EndsWith(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)) && !fileName.StartsWith(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
            {
                _ftpAddress = _ftpAddress + Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
            }else if (_ftpAddress.EndsWith(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)) && fileName.StartsWith(Path.AltDirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
            {
                    _ftpAddress = _ftpAddress.Remove(_ftpAddress.Length - 1, 1);
            }
          


            return this.DownloadString(_ftpAddress + fileName);
        }

        /// <summary>
        /// A combination of flags, such as a chain error together with a name mismatch, matches
        /// neither early test and is refused by the last line.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                return false;
            }


            // A certificate issued for another host name is refused in every zone.
            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                return false;
            }

            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private string DownloadString(string source)
        {
            var result = "";

            var request = (FtpWebRequest) WebRequest.Create(source);

            // ServicePointManager holds a single callback, so this replaces any callback set
            // elsewhere and applies to every later SSL request in the application domain.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            request.EnableSsl = true;
            // Active mode, where the server opens the data connection back to this machine;
            // DownloadFile uses passive mode instead.
            request.UsePassive = false;
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            request.Credentials = new NetworkCredential(_userName, _password);
            // The connection is closed after this request rather than kept for reuse.
            request.KeepAlive = false;


            
            // The response, its stream and the reader are closed even when reading fails.
            using (var response = request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var sr = new StreamReader(responseStream))
            {
                result = sr.ReadToEnd();
            }

            request = null;


            return result;
        }

        /// <summary>
        /// The destination is created or truncated before the request is sent, so a failed request
        /// leaves an empty or partial local file behind.
        /// </summary>
        public void DownloadFile(string source, string destination)
        {

            using (var localFile = new FileStream(destination, FileMode.Create, FileAccess.ReadWrite))
            {

                var request = (FtpWebRequest) WebRequest.Create(source);

                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                request.Method = WebRequestMethods.Ftp.DownloadFile;

                request.EnableSsl = true;
                request.KeepAlive = true;
                request.UsePassive = true;
                // Keep-alive connections are pooled per connection group, so repeated downloads
                // under this name can reuse connections, up to the service point's limit of 100.
                request.ConnectionGroupName = "PPTXUpdate";
                request.UseBinary = true;
                request.ServicePoint.ConnectionLimit = 100;
                // 20*60*1000 ms = 1,200,000 ms, which is twenty minutes, for both the stream
                // read/write timeout and the request timeout.
                request.ReadWriteTimeout = 20*60*1000;
                request.Timeout = 20*60*1000;


                request.Credentials = new NetworkCredential(_userName, _password);

                // The response and its stream are closed even when reading fails.
                using (var response = request.GetResponse())
                using (var responseStream = response.GetResponseStream())
                {
                    var bufferSize = 1024;


                    var buffer = new byte[bufferSize];
                    // Copies in 1024-byte chunks until Read returns 0 at the end of the stream; a
                    // short read writes only its bytesRead bytes.
                    var bytesRead = responseStream.Read(buffer, 0, bufferSize);
                    while (bytesRead != 0)
                    {
                    
                        localFile.Write(buffer, 0, bytesRead);

                        bytesRead = responseStream.Read(buffer, 0, bufferSize);
                    }
                }

                localFile.Flush();
                localFile.Close();
                request = null;

            }
        }
    }
}
