/*
 * A data grid that raises CurrentItemChanged when a data cell is clicked or Enter is pressed. It
 * also exposes IsCreateImage, which is false while the vertical scrollbar is dragged or an arrow
 * key is held on the focused grid. The KeyUp and scrollbar-capture handlers call Invalidate once
 * those conditions end, so the grid repaints.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.ComponentModel;

namespace AmazonCheck
{
    public class AmazonItemListView : DragableDataGridView
    {
        public event EventHandler CurrentItemChanged;

        /// <summary>
        /// Fills a 256-byte buffer with one byte per virtual-key code. Keys values match those
        /// codes, and a set 0x80 bit means the key is down.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetKeyboardState
        (byte[] keys);

        public bool IsCreateImage
        {
            get
            {
                if (VerticalScrollBar.Capture)
                {
                    return false;
                }

                byte[] keyboardState = new byte[256];
                GetKeyboardState(keyboardState);
                if (Focused)
                {
                    if ((keyboardState[(int)Keys.Down] & 0x80) > 0
                    || (keyboardState[(int)Keys.Up] & 0x80) > 0
                    || (keyboardState[(int)Keys.Left] & 0x80) > 0
                    || (keyboardState[(int)Keys.Right] & 0x80) > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public AmazonItemListView()
        {
            InitializeComponent();

            VerticalScrollBar.MouseCaptureChanged += new EventHandler(VerticalScrollBar_MouseCaptureChanged);
        }

private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // RowTemplate
            RowTemplate.Height = 21;
            // AmazonItemListView
            this.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AmazonItemListView_CellClick);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AmazonItemListView_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Only a bare Enter is intercepted, and base is not called for it, so the grid's own Enter
        /// handling does not run. Shift+Enter and other combinations reach the base class.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Enter:
                    if (CurrentItemChanged != null)
                    {
                        CurrentItemChanged(this, new EventArgs());
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        void AmazonItemListView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with index -1 and do not report an item.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (CurrentItemChanged != null)
            {
                CurrentItemChanged(this, new EventArgs());
            }
        }

        void AmazonItemListView_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    Invalidate();
                    break;
                default:
                    break;
            }
        }

        void VerticalScrollBar_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (!VerticalScrollBar.Capture)
            {
                Invalidate();
            }
        }

    }
}
