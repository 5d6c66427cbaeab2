/*
 * A TabControl that draws extra 3D borders over its own painting. After the base control handles
 * each paint message, it draws one border around the tab header strip and one around the whole
 * client area.
 */
using System.Windows.Forms;
using System.Drawing;

namespace AmazonCheck
{
    class BorderTabControl : TabControl
    {
        /// <summary>
        /// This is the Win32 paint message number, compared against each incoming message.
        /// </summary>
        const int WM_PAINT = 0xF;

        /// <summary>
        /// The base handler runs first, so the borders are drawn on top of what it painted, not
        /// underneath.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //オリジナル処理(TabControlに実装されている)
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        // A Graphics from CreateGraphics must be disposed, which the finally block
                        // does even if drawing throws.
                        Graphics g = this.CreateGraphics();
                        try
                        {
                            if (TabPages.Count > 0)
                            {
                                // The height is the Top of the first page, which is where the page
                                // body begins, so this rectangle covers only the tab headers.
                                // Moving the origin by -1 and widening by 1 pushes the edges onto
                                // the outermost pixels.
                                Rectangle tabStripRect = new Rectangle(ClientRectangle.X-1,
                                ClientRectangle.Y - 1, ClientRectangle.Width + 1, TabPages[0].Top);
                                ControlPaint.DrawBorder3D(g, tabStripRect);
                            }
                            // Drawn on every paint, even with no pages, so the outer frame is
                            // always present.
                            Rectangle borderRect = new Rectangle(ClientRectangle.X-1,
                                ClientRectangle.Y-1, ClientRectangle.Width+1, ClientRectangle.Height + 1);
                            ControlPaint.DrawBorder3D(g, borderRect);
                        }
                        finally
                        {
                            if (g != null)
                                g.Dispose();
                        }
                    }
                    break;
            }
        }
    }
}
