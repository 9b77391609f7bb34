using System;
using System.Drawing;
using System.Windows.Forms;

namespace RapidWare.Classes
{
    /// <summary>
    /// Asks for a web page's address and has RapidWare import the links found there.
    /// </summary>
    public class ImportFromWebpageDialog : Form
    {
        private RapidWare rapidware;
        private TextBox txtAddress;

        public ImportFromWebpageDialog(RapidWare rapidware)
        {
            this.rapidware = rapidware;

            Label label = new Label();
            label.Text = "Webpage address:";
            label.Location = new Point(9, 9);
            label.AutoSize = true;

            txtAddress = new TextBox();
            txtAddress.Text = "http://";
            txtAddress.Location = new Point(12, 28);
            txtAddress.Size = new Size(320, 20);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(176, 58);
            okButton.Click += new EventHandler(okButton_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(257, 58);
            cancelButton.Click += new EventHandler(cancelButton_Click);

            this.Controls.AddRange(new Control[] { label, txtAddress, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(344, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import links from webpage";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
            rapidware.importLinksFromWebPage(txtAddress.Text);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
