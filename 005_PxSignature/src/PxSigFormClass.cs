using System;
using System.Windows.Forms;

namespace PxSignature
{
    /// <summary>
    /// Summary description for PxSigFormClass.
    /// This is an adaptor class. It contains other class objects along with
    /// the group of methods from those groups.
    /// 
    /// It is enough to instantiate just this class in the user code to get
    /// all the features. This class encapsulates all the details.
    /// </summary>
    public class PxSigFormClass
    {
        private PxSigForm _PxSigForm;

        /// <summary>
        /// LoadForm and SetCaption forward to whatever form is set here. Setting null makes them
        /// throw NullReferenceException.
        /// </summary>
        public PxSigForm SigFormDlg
        {
            get { return (_PxSigForm); }
            set { _PxSigForm = value; }
        }//SigFormDlg


        // Constructor-----------------------------------------------------------
        public PxSigFormClass()
        {            
            // The field is still null when the constructor runs, so a new form is always created.
            if ((_PxSigForm == null) || (_PxSigForm.IsDisposed))
            {
                _PxSigForm = new PxSigForm();
            }

            if (_PxSigForm.WindowState == FormWindowState.Minimized)
            {
                _PxSigForm.WindowState = FormWindowState.Maximized;
            }
            _PxSigForm.BringToFront();
        }


        /// <summary>
        /// Only passes the values on. This class never shows the form.
        /// </summary>
        public void LoadForm(string Name, string formSig, string ID, string Computer, string DateTime, string Other)
        {
            _PxSigForm.LoadForm(Name, formSig, ID, Computer, DateTime, Other);
        }

        public void SetCaption(string title)
        {
            _PxSigForm.SetCaption(title);
        }

    }
}
