using System;
using System.Collections.Generic;

namespace Pelnomex.Data
{
    /// <summary>
    /// A change to documents: the document as it is and as it was, or the documents involved.
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        public enum Action
        {
            rename
        }

        public DocumentEventArgs()
        {
            DocList = new List<DocumentClass>();
        }

        public DocumentClass DocClass { get; set; }
        public DocumentClass OldDocClass { get; set; }
        public Action DocumentAction { get; set; }
        public List<DocumentClass> DocList { get; private set; }
    }
}
