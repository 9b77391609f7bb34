/*
 * Callback signature taking a sender and DownloadEventArgs for download progress events.
 */
namespace RapidWare.Classes
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
