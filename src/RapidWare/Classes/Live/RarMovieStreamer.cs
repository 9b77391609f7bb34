using System;
using System.IO;
using System.Net;
using RapidWare.Classes;

namespace RapidWare.Classes.Live
{
    /// <summary>
    /// Streams the one stored file of an uncompressed, unencrypted RAR archive (the block format
    /// of RAR 1.5 to 4.x) whose volumes are the movie's links, in order.
    /// </summary>
    public class RarMovieStreamer
    {
        private const byte MarkerBlock = 0x72;
        private const byte ArchiveHeader = 0x73;
        private const byte FileHeader = 0x74;
        private const byte EndOfArchive = 0x7B;
        private const int LongBlock = 0x8000;
        private const int ArchiveEncryptedHeaders = 0x0080;
        private const int FileEncrypted = 0x0004;
        private const int FileLarge = 0x0100;
        private const byte MethodStore = 0x30;

        private static readonly byte[] marker = { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 };

        /// <summary>
        /// Writes the file's data from every volume.
        /// </summary>
        public void StreamMovie(Stream stream, Movie movie, string cookie)
        {
            foreach (string link in movie.Links)
            {
                HttpWebRequest request = DownloadData.GetRequest(link, cookie);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Stream volume = response.GetResponseStream();
                    ReadMarker(volume);
                    long packSize;
                    long unpackedSize;
                    while (NextFile(volume, out packSize, out unpackedSize))
                    {
                        Copy(volume, stream, packSize);
                    }
                }
            }
        }

        /// <summary>
        /// The unpacked size, from the first volume's file header.
        /// </summary>
        public long GetFileSize(Movie movie, string cookie)
        {
            HttpWebRequest request = DownloadData.GetRequest(movie.Links[0], cookie);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Stream volume = response.GetResponseStream();
                    ReadMarker(volume);
                    long packSize;
                    long unpackedSize;
                    if (!NextFile(volume, out packSize, out unpackedSize))
                        throw new RarException("The archive holds no file.");
                    return unpackedSize;
                }
            }
            finally
            {
                request.Abort();
            }
        }

        private static void ReadMarker(Stream volume)
        {
            byte[] head = ReadFully(volume, marker.Length);
            for (int i = 0; i < 6; i++)
            {
                if (head[i] != marker[i]) throw new RarException("This is not a RAR archive.");
            }
            if (head[6] != 0x00) throw new RarException("This RAR format is not supported.");
        }

        /// <summary>
        /// Reads blocks up to the next file header and leaves the volume at the file's data.
        /// False at the end of the archive or of the volume.
        /// </summary>
        private static bool NextFile(Stream volume, out long packSize, out long unpackedSize)
        {
            packSize = 0;
            unpackedSize = 0;
            while (true)
            {
                byte[] head = new byte[7];
                int read = volume.Read(head, 0, 7);
                if (read == 0) return false;
                if (read < 7) Array.Copy(ReadFully(volume, 7 - read), 0, head, read, 7 - read);

                byte type = head[2];
                int flags = BitConverter.ToUInt16(head, 3);
                int size = BitConverter.ToUInt16(head, 5);
                if (size < 7) throw new RarException("This RAR format is not supported.");
                byte[] body = ReadFully(volume, size - 7);

                if (type == EndOfArchive) return false;
                if (type == ArchiveHeader && (flags & ArchiveEncryptedHeaders) != 0)
                    throw new RarException("Encrypted archives are not supported.");
                if (type == FileHeader)
                {
                    if (body.Length < 25) throw new RarException("This RAR format is not supported.");
                    if ((flags & FileEncrypted) != 0) throw new RarException("Encrypted archives are not supported.");
                    if (body[18] != MethodStore) throw new RarException("Compressed archives are not supported.");
                    packSize = BitConverter.ToUInt32(body, 0);
                    unpackedSize = BitConverter.ToUInt32(body, 4);
                    if ((flags & FileLarge) != 0)
                    {
                        packSize += (long)BitConverter.ToUInt32(body, 25) << 32;
                        unpackedSize += (long)BitConverter.ToUInt32(body, 29) << 32;
                    }
                    return true;
                }
                if (type < MarkerBlock || type > EndOfArchive)
                    throw new RarException("This RAR format is not supported.");
                if ((flags & LongBlock) != 0)
                {
                    Copy(volume, null, BitConverter.ToUInt32(body, 0));
                }
            }
        }

        private static byte[] ReadFully(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0) throw new RarException("The archive ends too early.");
                done += read;
            }
            return buffer;
        }

        private static void Copy(Stream from, Stream to, long count)
        {
            byte[] buffer = new byte[65536];
            while (count > 0)
            {
                int read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read == 0) throw new RarException("The archive ends too early.");
                if (to != null) to.Write(buffer, 0, read);
                count -= read;
            }
        }
    }
}
