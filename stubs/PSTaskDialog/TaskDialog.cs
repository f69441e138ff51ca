// Stand-in for PSTaskDialog (outside code that no registry serves), with only the members
// 011_Pelnomex calls, shown as plain Windows Forms dialogs: the title is the caption, then the
// main instruction, the content, the expanded information and the footer, one paragraph each.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PSTaskDialog
{
    public enum ETaskDialogButton
    {
        OK,
        Close
    }

    public enum ESysIcon
    {
        Error,
        Warning,
        Information,
        Application
    }

    public static class TaskDialog
    {
        static string Text(params string[] parts)
        {
            return string.Join("\n\n", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        static MessageBoxIcon Icon(ESysIcon icon)
        {
            return icon == ESysIcon.Error ? MessageBoxIcon.Error : icon == ESysIcon.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
        }

        /// <summary>
        /// The buttons argument is ignored, so only an OK button shows, where PSTaskDialog shows
        /// the button that was asked for. ESysIcon.Application falls to the information icon.
        /// </summary>
        public static DialogResult MessageBox(string title, string mainInstruction, string content, ETaskDialogButton buttons, ESysIcon mainIcon)
        {
            return System.Windows.Forms.MessageBox.Show(Text(mainInstruction, content), title, MessageBoxButtons.OK, Icon(mainIcon));
        }

        /// <summary>
        /// The verification text and the footer icon are dropped in this stub. PSTaskDialog shows a
        /// verification check box and an icon beside the footer.
        /// </summary>
        public static DialogResult MessageBox(string title, string mainInstruction, string content, string expandedInfo, string footer,
            string verificationText, ETaskDialogButton buttons, ESysIcon mainIcon, ESysIcon footerIcon)
        {
            return System.Windows.Forms.MessageBox.Show(Text(mainInstruction, content, expandedInfo, footer), title, MessageBoxButtons.OK, Icon(mainIcon));
        }

        /// <summary>
        /// Asks for one of the '|'-separated choices; gives its index, or -1 when cancelled.
        /// </summary>
        public static int ShowRadioBox(string title, string mainInstruction, string content, string expandedInfo, string footer,
            string verificationText, string radioButtons, ESysIcon mainIcon, ESysIcon footerIcon)
        {
            using (Form dialog = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(420, 10), ShowInTaskbar = false })
            {
                Label text = new Label { Text = Text(mainInstruction, content, expandedInfo, footer), Location = new Point(12, 12), MaximumSize = new Size(396, 0), AutoSize = true };
                dialog.Controls.Add(text);
                int top = 12 + text.PreferredHeight + 12;
                RadioButton[] choices = radioButtons.Split('|').Select((choice, i) =>
                    new RadioButton { Text = choice, Location = new Point(24, top + i * 24), AutoSize = true, Checked = i == 0 }).ToArray();
                dialog.Controls.AddRange(choices);
                top += choices.Length * 24 + 12;
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, top) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, top) };
                dialog.Controls.AddRange(new Control[] { ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                dialog.ClientSize = new Size(420, top + 36);
                return dialog.ShowDialog() == DialogResult.OK ? Array.FindIndex(choices, c => c.Checked) : -1;
            }
        }
    }
}
