/*
 * Builds the About box in code. It reads the executing assembly's attributes through Attribute<T>
 * and lays them out as fixed-position labels, a read-only text box for the description and an OK
 * button.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TalnoNor
{
    /// <summary>
    /// The About box: title, product, version, copyright, company and description from the
    /// program's assembly attributes.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string title = Attribute<AssemblyTitleAttribute>(assembly, a => a.Title);
            // An empty title falls back to the assembly's simple name.
            Text = "About " + (title.Length > 0 ? title : assembly.GetName().Name);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 230);

            string[] lines = {
                Attribute<AssemblyProductAttribute>(assembly, a => a.Product),
                "Version " + assembly.GetName().Version,
                Attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright),
                Attribute<AssemblyCompanyAttribute>(assembly, a => a.Company) };
            // Rows sit 24 pixels apart from y = 12, so the four labels land at 12, 36, 60 and 84,
            // above the text box at 110.
            for (int i = 0; i < lines.Length; i++)
                Controls.Add(new Label { Text = lines[i], Location = new Point(12, 12 + i * 24), Size = new Size(336, 20) });

            Controls.Add(new TextBox
            {
                Text = Attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 110),
                Size = new Size(336, 72)
            });
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 194), Size = new Size(75, 24) };
            okButton.Click += (sender, e) => Close();
            Controls.Add(okButton);
            // OK is both the accept and the cancel button, so Enter and Escape each close the box.
            AcceptButton = okButton;
            CancelButton = okButton;
        }

        private static string Attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            object[] found = assembly.GetCustomAttributes(typeof(T), false);
            // Only the first attribute found is used. Both a missing attribute and a null value
            // give an empty string, so callers such as the title check never see null.
            return found.Length == 0 ? "" : value((T)found[0]) ?? "";
        }
    }
}
