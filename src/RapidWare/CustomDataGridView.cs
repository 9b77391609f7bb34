using System;
using System.Windows.Forms;

namespace RapidWare
{
    /// <summary>
    /// DataGridView that tells RapidWare when its vertical scrollbar appears or disappears.
    /// </summary>
    public class CustomDataGridView : DataGridView
    {
        private RapidWare rapidware;

        public CustomDataGridView(RapidWare rapidware)
        {
            this.rapidware = rapidware;
            this.VerticalScrollBar.VisibleChanged += new EventHandler(VerticalScrollBar_VisibleChanged);
        }

        private void VerticalScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            rapidware.downloadtableVerticalSrollbarVisibleChanged(this.VerticalScrollBar.Visible);
        }
    }
}
