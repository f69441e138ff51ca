using System.Windows.Forms;
using System.Xml;

namespace FormBuilder
{
    /// <summary>
    /// Base of the designer's fields: a user control around one child control, saved to and read
    /// from the form XML. The constructor calls PreInitializeComponents, then
    /// PostInitializeComponents, before the derived constructor's body runs.
    /// </summary>
    public class PXBaseControl : UserControl
    {
        protected PXSerializer _serialize = new PXSerializer();

        public PXBaseControl()
        {
            PreInitializeComponents();
            PostInitializeComponents();
            KeyDown += new KeyEventHandler(PXKeyDown);
        }

        /// <summary>
        /// The control the field shows, made by the derived class in PreInitializeComponents.
        /// </summary>
        protected Control ChildControl { get; set; }

        protected virtual void PreInitializeComponents()
        {
        }

        protected virtual void PostInitializeComponents()
        {
        }

        /// <summary>
        /// Writes the field as an element named after its type, with its Properties and Controls.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            _serialize.WriteXml(writer, this);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            _serialize.ReadXml(reader, this);
        }

        /// <summary>
        /// Delete removes the field from the form.
        /// </summary>
        public virtual void PXKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && Parent != null)
            {
                Parent.Controls.Remove(this);
                Dispose();
            }
        }
    }
}
