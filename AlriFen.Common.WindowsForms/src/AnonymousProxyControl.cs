/*
 * Pairs a checkbox with a proxy address box, so the address can be edited only while the checkbox
 * is ticked.
 */
using System;
using System.Windows.Forms;

namespace AlriFen.Common.WindowsForms
{
    public partial class AnonymousProxyControl : UserControl
    {
        public AnonymousProxyControl()
        {
            InitializeComponent();
        }

        private void AnonymousProxy_Load(object sender, EventArgs e)
        {

        }

        private void chkEnableAnonymousProxy_CheckedChanged(object sender, EventArgs e)
        {
            // The box starts disabled in the designer, so it stays read-only until the first tick.
            txtAnonymousProxyAddres.Enabled = chkEnableAnonymousProxy.Checked;
        }
    }
}
