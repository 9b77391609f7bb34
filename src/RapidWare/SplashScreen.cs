using System;
using System.Drawing;
using System.Windows.Forms;
using RapidWare.Properties;

namespace RapidWare
{
    /// <summary>
    /// Borderless, centred window showing the logo while RapidWare starts. It runs its own
    /// dialog loop on the splash thread; CloseSplash ends it from any other thread.
    /// </summary>
    public class SplashScreen : Form
    {
        private bool closeRequested = false;

        public SplashScreen()
        {
            Image logo = Resources.customLogo;
            PictureBox picture = new PictureBox();
            picture.Image = logo;
            picture.SizeMode = PictureBoxSizeMode.AutoSize;
            this.Controls.Add(picture);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ClientSize = logo.Size;
            this.Shown += new EventHandler(SplashScreen_Shown);
        }

        /// <summary>
        /// A close asked for before the dialog was shown is carried out as soon as it is.
        /// </summary>
        private void SplashScreen_Shown(object sender, EventArgs e)
        {
            lock (this)
            {
                if (closeRequested) Close();
            }
        }

        public void CloseSplash()
        {
            lock (this)
            {
                closeRequested = true;
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(Close));
                }
            }
        }
    }
}
