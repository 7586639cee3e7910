/*
 * Hosts the drawing control that shows both folder previews and models. On load it attaches the
 * control's document to Status, records the host size, and draws at once only when the designer
 * was invoked rather than browsed. Resizes redraw, and mouse events are passed on only while a
 * folder is shown, so a preview click turns into a file selection.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using MiviTro.Professional.vdObjects;
using CommonT;
using DAL;
using Analysis;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace Designer
{
    public partial class PreviewPage
    {
        public PreviewPage()
        {
            InitializeComponent();
        }

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Auto grips are turned off and an arrow pointer is used, so the preview behaves as a
            // picker rather than an editor.
            vd.EnableAutoGripOn = false;
            vd.SetCustomMousePointer(Cursors.Arrow);

            Status status = DataServer.Status;
            // Drawing methods return early until this document is set.
            status.VdDoc = vd.ActiveDocument;

            // Size comes before DrawOpen because folder previews are laid out in Width and Height.
            RefreshSize();

            if (status.IsComponent || status.IsTankInvoke || status.IsSaveFileInvoke || status.IsAcadCallback || status.IsAcadInvoke)
                status.DrawOpen();

        }
        void host_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before loading, the size is not recorded, and the redraw below still returns early
            // while no document is attached.
            if (IsLoaded)
                RefreshSize();

            if (DataServer.Status.FileSystemInfo != null)
                DataServer.Status.Draw();

        }

        private void RefreshSize()
        {
            Status status = DataServer.Status;

            status.Width = host.ActualWidth;
            status.Height = host.ActualHeight;
        }

        private void vd_MouseMove(object sender, MouseEventArgs e)
        {
            Status status = DataServer.Status;
            if (status.FileSystemInfo != null && status.IsDirectory)
                e.VdMouseMove(status.VdDoc);
        }

        /// <summary>
        /// Same routing as vd_MouseMove for the control's cancellable event form; cancel is left as
        /// is.
        /// </summary>
        private void vd_MouseMove1(MouseEventArgs e, ref bool cancel)
        {
            Status status = DataServer.Status;
            if (status.FileSystemInfo != null && status.IsDirectory)
                e.VdMouseMove(status.VdDoc);
        }

        private void vd_MouseClick1(MouseEventArgs e, ref bool cancel)
        {
            Status status = DataServer.Status;
            if (status.FileSystemInfo != null && status.IsDirectory)
            {
                // A negative index means the click hit no preview; otherwise it is the file's
                // position among the folder's .qydb files.
                int selIndex = e.VdMouseClick(status.VdDoc);
                // SelectFile is whichever delegate was set last: the tree's version from
                // NavigationPage or the direct one from Invoker.
                if (selIndex >= 0)
                    status.SelectFile(selIndex);
            }
        }

        private void vd_MouseClick(object sender, MouseEventArgs e)
        {
            Status status = DataServer.Status;
            if (status.FileSystemInfo != null && status.IsDirectory)
            {
                int selIndex = e.VdMouseClick(status.VdDoc);
                if (selIndex >= 0)
                    status.SelectFile(selIndex);
            }

        }
    }
}
