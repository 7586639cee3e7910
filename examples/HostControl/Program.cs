/*
 * Hosts the control in an 800×600 form. A LicenseException from creating it prints its message and
 * returns 1. Otherwise the control is docked to fill the form, the form is shown, pending messages
 * are processed once, and the control's size is printed before returning 0, with no message loop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HostControl
{
    // Hosts VdProControl in a window, as a container does: create the control, dock it, show the window.
    static class Program
    {
        [STAThread]
        static int Main()
        {
            using (var form = new Form { Text = "VdProControl host", Width = 800, Height = 600 })
            {
                VdProControl.VdProControl control;
                try
                {
                    control = new VdProControl.VdProControl();
                }
                catch (LicenseException e)
                {
                    Console.WriteLine("VdProControl was not created: " + e.Message);
                    return 1;
                }
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                Console.WriteLine("VdProControl is hosted: " + control.Size);
                return 0;
            }
        }
    }
}
