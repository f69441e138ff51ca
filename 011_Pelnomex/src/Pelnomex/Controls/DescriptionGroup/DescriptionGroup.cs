/*
 * Edits the description of one document at a time and shows in its header whether autosave is on.
 * SetText switches documents: when autosave is on, it first saves pending edits into the previous
 * document, then loads the new description and clears the change flag. Typing sets that flag.
 * SaveText writes the trimmed text into the static DocClass and persists it through
 * DocumentDataClass, and it raises OnDescriptionChanged only when that succeeds.
 */
using Pelnomex.Data;
using System;

namespace Pelnomex.Controls.DescriptionGroup
{
    public partial class DescriptionGroup : System.Windows.Forms.UserControl
    {
        public delegate void DescriptionChangedHandler(EventArgs e);
        public event DescriptionChangedHandler OnDescriptionChanged;
        private string origfilename = "";
        private string origtext = "";
        private string newtext = "";
        /// <summary>
        /// Static, so every instance shares one current document; SaveText and the focus handlers
        /// return early while it is null.
        /// </summary>
        public static DocumentClass DocClass { get; set; }
        public DescriptionGroup()
        {
            this.InitializeComponent();
        }
        public bool Disable
        {
            set
            {
                this.txtDescription.Enabled = value;
            }
        }
        public void UpdateGUI(bool AutoSave)
        {
            if (AutoSave)
            {
                this.kryptoDescriptionGroup.ValuesPrimary.Description = Pelnomex.Controls.Properties.Resources.AutosaveOn;
            }
            else
            {
                this.kryptoDescriptionGroup.ValuesPrimary.Description = Pelnomex.Controls.Properties.Resources.AutosaveOff;
            }

        }
        private bool autosave = false;
        private bool textchanged = false;
        public void SetText(DocumentClass dc, bool autoSave)
        {
            autosave = autoSave;
            if (autosave)
            {
                this.kryptoDescriptionGroup.ValuesPrimary.Description = Pelnomex.Controls.Properties.Resources.AutosaveOn;
            }
            else
            {
                this.kryptoDescriptionGroup.ValuesPrimary.Description = Pelnomex.Controls.Properties.Resources.AutosaveOff;
            }

            // Runs before DocClass is replaced, so pending text is saved into the document it was
            // typed for.
            if (textchanged)
            {
                if (autoSave)
                {
                    this.SaveText();
                }

            }
            DocClass = dc;
            this.txtDescription.Text = dc.Description;

            // Assigning Text above fires TextChanged, which sets the flag, so it is reset here to
            // keep a freshly loaded description from counting as an edit.
            textchanged = false;
        }

        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            this.textchanged = true;
        }
        public void ClearText()
        {
            this.txtDescription.Text = "";
            // Reset after clearing for the same reason: the programmatic change fired TextChanged.
            this.textchanged = false;
        }
        public void SaveText()
        {
            if (DocClass == null)
            {
                return;
            }
            string saved = DocClass.Description;
            try
            {
                DocClass.Description = "";
                // Stored trimmed, so "  notes " is saved as "notes".
                DocClass.Description = this.txtDescription.Text.Trim();
                DocumentDataClass.Instance.UpdateDocumentDescription(DocClass);
                this.textchanged = false;
            }
            catch (Exception)
            {
                // Not saved: the document keeps its description, textchanged stays true and no
                // change is reported.
                DocClass.Description = saved;
                return;
            }

            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            DescriptionChangedHandler handler = OnDescriptionChanged;
            if (handler != null)
            {
                handler(new EventArgs());
            }
        }
        private void txtDescription_Enter(object sender, EventArgs e)
        {
            if (DocClass == null)
            {
                return;
            }
            // If the box holds only the placeholder built from DescriptionText and the document's
            // name, focusing it empties the box for fresh typing; this also sets textchanged.
            if (this.txtDescription.Text.Trim() == string.Format(Pelnomex.Controls.Properties.Resources.DescriptionText, DocClass.Name))
            {
                this.txtDescription.Text = "";
            }

        }

        private void txtDescription_Leave(object sender, EventArgs e)
        {
            if (DocClass == null)
            {
                return;
            }
            if (this.txtDescription.Text.Trim() == "")
            {
                return;

            }
        }

        /// <summary>
        /// Returns the raw, untrimmed box text, which may differ from the saved description.
        /// </summary>
        public override string ToString()
        {
            return this.txtDescription.Text;
        }
    }
}
