/*
 * A text box that drops Enter and Escape WM_CHAR messages sent to its own window, while their
 * key-down messages still pass through.
 */
using System.Windows.Forms;
using MiviTro.WinMessages;
namespace MiviTro.Professional.vdCommandLine
{
    class vdUserTextBox: TextBox
    {
        protected override void WndProc(ref Message m)
        {
             if (m.HWnd == this.Handle)
            {
                if (m.Msg == 258 /* WM_CHAR */)
                {
                    // Keys.Enter and Keys.Escape equal the CR (13) and ESC (27) character codes
                    // carried in WParam.
                    if (m.WParam.ToInt32()==(int)Keys.Enter||
                        m.WParam.ToInt32()==(int)Keys.Escape)
                        return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
