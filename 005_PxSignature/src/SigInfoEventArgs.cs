/*
 * Carries the Save payload: PxSigForm fills ID, Name and Signature and passes the object to the
 * GetSigInfoEventHandler subscriber.
 */
using System;

namespace PxSignature
{
    /// <summary>
    /// Summary description for SigInfoEventArgs.
    /// </summary>
    public delegate void GetSigInfoEventHandler(object sender, SigInfoEventArgs e);

    public class SigInfoEventArgs : EventArgs
    {
        public SigInfoEventArgs()
        {
        }
        private string _Name;
        private string _Signature;
        private string _ID;

        public string ID
        {
            get
            {
                return _ID;
            }
            set { _ID = value; }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set { _Name = value; }
        }

        /// <summary>
        /// Newline-terminated segment lines built by StoreSigData; empty when nothing was drawn.
        /// </summary>
        public string Signature
        {
            get
            {
                return _Signature;
            }
            set { _Signature = value; }
        }
    }
}
