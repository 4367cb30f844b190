/*
 * Tab control that hides its tab headers at run time, so pages switch only from code, while the
 * designer still shows the tabs for editing.
 */
using System;
using System.Windows.Forms;

namespace EvriNia.UserControl
{
    public class WizardPages : TabControl
    {
        private System.ComponentModel.IContainer components = null;

        //hide tabpage header
        private const int TCM_ADJUSTRECT = 0x1328;

        public WizardPages()
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == TCM_ADJUSTRECT && !this.DesignMode)
            {
                // Answering TCM_ADJUSTRECT with 1 and skipping base processing keeps the header
                // strip hidden, and design mode falls through so the tabs stay usable there.
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
