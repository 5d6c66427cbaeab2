/*
 * Wraps three Windows Forms controls so that each exposes the same two events through FormControl.
 * FormValueChanged is raised when the control's own value event fires: TextChanged,
 * SelectedIndexChanged or CheckedChanged. FormEnter is raised when Return is pressed. The
 * constructors subscribe lambdas that forward the base events, so a form can treat numeric boxes,
 * combo boxes and check boxes alike. The numeric box catches Return in ProcessCmdKey and swallows
 * it, while the combo and check boxes watch KeyDown and let the key go on.
 */
using System.Windows.Forms;

namespace AmazonCheck
{
    public interface FormControl
    {
        event System.EventHandler FormValueChanged;
        event System.EventHandler FormEnter;
    }

    public class FormNumericUpDown : NumericUpDown, FormControl
    {
        public FormNumericUpDown()
        {
            // Forwards TextChanged rather than ValueChanged, so each keystroke raises
            // FormValueChanged before the typed text is committed as Value.
            TextChanged += (sender, e) =>
                {
                    if (FormValueChanged != null) { FormValueChanged(this, new System.EventArgs()); }
                };
        }

        public event System.EventHandler FormValueChanged;
        public event System.EventHandler FormEnter;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Return as handled, so it is not passed on, for example to a
            // form's accept button.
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

        private void FormNumericUpDown_TextChanged(object sender, System.EventArgs e)
        {
            if (FormValueChanged != null)
            {
                FormValueChanged(this, new System.EventArgs());
            }
        }
    }

    public class FormComboBox : ComboBox, FormControl
    {
        public FormComboBox()
            : base()
        {
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(FormComboBox_KeyDown);
            // Only selection changes are forwarded, because TextChanged is not watched on the
            // combo box.
            SelectedIndexChanged += (sender, e) =>
                {
                    if (FormValueChanged != null) { FormValueChanged(this, new System.EventArgs()); }
                };
        }

        void FormComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Uses KeyDown and leaves e.Handled unset, so Return still reaches the control's
            // normal handling after FormEnter is raised.
            if (e.KeyData == Keys.Return)
            {
                if (FormEnter != null) { FormEnter(this, new System.EventArgs()); }
            }
        }

        public event System.EventHandler FormValueChanged;
        public event System.EventHandler FormEnter;
        private void FormComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (FormValueChanged != null)
            {
                FormValueChanged(this, new System.EventArgs());
            }
        }
    }

    public class FormCheckBox : CheckBox, FormControl
    {
        public FormCheckBox()
            : base()
        {
            KeyDown += new System.Windows.Forms.KeyEventHandler(FormCheckBox_KeyDown);
            CheckedChanged += (sender, e) =>
                {
                    if (FormValueChanged != null) { FormValueChanged(this, new System.EventArgs()); }
                };
        }

        void FormCheckBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Return the same way as the combo box: FormEnter is raised and the key is not
            // marked handled.
            if (e.KeyData == Keys.Return)
            {
                if (FormEnter != null) { FormEnter(this, new System.EventArgs()); }
            }
        }

        public event System.EventHandler FormValueChanged;
        public event System.EventHandler FormEnter;
        private void FormCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (FormValueChanged != null)
            {
                FormValueChanged(this, new System.EventArgs());
            }
        }
    }
}
