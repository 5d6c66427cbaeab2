/*
 * Extends TextBox so that its whole text is selected when it gains focus, when it is
 * double-clicked, or when it is first clicked with the mouse. It also exposes the FormControl
 * events: FormValueChanged for every text change and FormEnter for Return. WndProc and the Enter
 * handler work together here. A click on an unfocused box only moves focus, which fires Enter, and
 * Enter selects all the text.
 */
using System.Windows.Forms;

namespace AmazonCheck
{
    public class FormTextBox : TextBox, FormControl
    {
        public FormTextBox()
        {
            Enter += (sender, e) => { SelectAll(); };
            DoubleClick += (sender, e) => { SelectAll(); };
            TextChanged += (sender, e) =>
                {
                    if (FormValueChanged != null) { FormValueChanged(this, new System.EventArgs()); }
                };
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return is consumed after FormEnter is raised, so it is not passed on to the form.
            if (keyData == Keys.Return)
            {
                if (FormEnter != null) { FormEnter(this, new System.EventArgs()); }
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

#region マウスクリックでも
        private const int WM_LBUTTONDOWN = 0x0201;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
            case WM_LBUTTONDOWN:
                // The click that gives focus is swallowed, because passing it on would place the
                // caret and undo the selection made by the Enter handler.
                if (!Focused)
                {
                    Focus();
                }
                else
                {
                    base.WndProc(ref m);
                }
                break;
            default:
                base.WndProc(ref m);
                break;
            }
        }
#endregion

        public event System.EventHandler FormValueChanged;
        public event System.EventHandler FormEnter;
        private void FormTextBox_Enter(object sender, System.EventArgs e)
        {
            SelectAll();
        }

        private void FormTextBox_DoubleClick(object sender, System.EventArgs e)
        {
            SelectAll();
        }

        private void FormTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (FormValueChanged != null)
            {
                FormValueChanged(this, new System.EventArgs());
            }
        }
    }
}
