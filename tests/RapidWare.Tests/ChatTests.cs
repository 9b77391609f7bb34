using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    /// <summary>
    /// The Chat tab against Debian's ngircd on 127.0.0.1:6667, started here when none runs, with a
    /// second plain client in the channel.
    /// </summary>
    public class ChatTests : IDisposable, IClassFixture<ChatTests.Ngircd>
    {
        /// <summary>
        /// Starts ngircd with a config of its own when no server listens, and stops it after.
        /// </summary>
        public class Ngircd : IDisposable
        {
            /// <summary>
            /// Stays null when a server was already running, so Dispose leaves that server alone.
            /// </summary>
            private Process ngircd;

            public Ngircd()
            {
                if (ServerRuns()) return;
                string conf = Path.Combine(Dir, "ngircd.conf");
                // The config makes the server listen only on loopback port 6667, the same address
                // ServerRuns probes, and turns off PAM, ident and DNS lookups.
                File.WriteAllText(conf, "[Global]\nName = irc.local\nInfo = RapidWareX tests\nListen = 127.0.0.1\nPorts = 6667\n[Limits]\nMaxNickLength = 30\n[Options]\nPAM = no\nIdent = no\nDNS = no\n");
                // "-n" keeps ngircd in the foreground, so the started process is the server itself
                // and Kill in Dispose stops it.
                ngircd = Process.Start(new ProcessStartInfo("ngircd", "-n -f " + conf) { UseShellExecute = false, RedirectStandardOutput = true });
                // Gives the server up to 10 seconds to accept connections before any test runs.
                Assert.True(WaitFor(ServerRuns, 10));
            }

            public void Dispose()
            {
                if (ngircd != null) ngircd.Kill();
            }
        }

        private RapidWare form;
        private TcpClient other;
        private StreamWriter otherWriter;
        private List<string> otherLines = new List<string>();

        private static bool ServerRuns()
        {
            try
            {
                // A connect that succeeds means something listens; the socket is closed at once.
                new TcpClient("127.0.0.1", 6667).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public ChatTests()
        {
            ResetSettings();
            // Saved so the form finds the nickname when it loads.
            Settings.Default.chatnickname = "rwxuser";
            Settings.Default.Save();
            // Set after Save, so the server address is kept only in the in-memory settings.
            Settings.Default["chatserver"] = "127.0.0.1";
            form = NewForm();

            // The second client speaks raw IRC over its own connection; AutoFlush with a CRLF
            // NewLine sends each command as soon as it is written.
            other = new TcpClient("127.0.0.1", 6667);
            otherWriter = new StreamWriter(other.GetStream()) { NewLine = "\r\n", AutoFlush = true };
            StreamReader reader = new StreamReader(other.GetStream());
            // Keeps buddy's connection answered and records every server line for Heard; closing
            // the client in Dispose makes ReadLine return null or throw IOException, which ends
            // the thread.
            new Thread(delegate()
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Answers keepalives by echoing the rest of the line, so "PING :irc.local"
                        // becomes "PONG :irc.local".
                        if (line.StartsWith("PING")) otherWriter.WriteLine("PONG" + line.Substring(4));
                        lock (otherLines) otherLines.Add(line);
                    }
                }
                catch (IOException)
                {
                }
            }) { IsBackground = true }.Start();
            // Three commands go out in one write: the embedded CRLFs split them, and the writer's
            // NewLine ends the last one.
            otherWriter.WriteLine("NICK buddy\r\nUSER buddy 0 * :Buddy Real\r\nJOIN #RapidWareX");
            // Numeric 366 ends the NAMES list that follows a JOIN, so buddy is in the channel
            // before the test starts.
            Assert.True(WaitFor(() => Heard(" 366 "), 10));
        }

        public void Dispose()
        {
            // Runs on the UI thread, before the form is closed.
            Ui(() => Get<global::RapidWare.Classes.ChatManager>(form, "chatManager").Disconnect());
            other.Close();
            Close(form);
        }

        private bool Heard(string text)
        {
            // Locked because the reader thread adds to the list at the same time.
            lock (otherLines) return otherLines.Any(l => l.Contains(text));
        }

        /// <summary>
        /// The chat box's text, less the bold and colour codes that Mono's RichTextBox leaves in.
        /// </summary>
        private string ChatBox()
        {
            return System.Text.RegularExpressions.Regex.Replace(Text(form, "txtChatChannel"), "\u0003\\d*(,\\d+)?|\u0002", "");
        }

        private void See(string text)
        {
            // The current chat text is the failure message.
            Assert.True(WaitFor(() => ChatBox().Contains(text), 10), ChatBox());
        }

        private void Say(string line)
        {
            SetText(form, "txtChatSay", line);
            Click(form, "btnChatSay_Click");
        }

        [Fact]
        public void SayingWhileDisconnectedShowsDisconnected()
        {
            Say("anyone?");
            // Checked without waiting, so the handler must write the line before Click returns.
            Assert.Contains("<DISCONNECTED> anyone?", ChatBox());
            // With nothing left to send, the WHO goes out at once and its reply comes back at once.
            Thread.Sleep(500);
            Say("/whois buddy");
            Assert.Contains("NOT CONNECTED", ChatBox());
        }

        [Fact]
        public void ChatWithAnotherClient()
        {
            // The same button connects here and disconnects at the end of the test.
            Click(form, "btnChatConnect_Click");
            See("Connected");
            // rwxuser's prefix and a JOIN reaching buddy show that the form joined the channel.
            Assert.True(WaitFor(() => Heard(":rwxuser!") && Heard("JOIN"), 10), ChatBox());

            otherWriter.WriteLine("PRIVMSG #RapidWareX :hello from buddy");
            See("buddy> hello from buddy");

            Say("hello buddy");
            Assert.True(WaitFor(() => Heard("PRIVMSG #RapidWareX :hello buddy"), 10));
            Assert.Contains("<rwxuser> hello buddy", ChatBox());

            Say("/msg buddy just for you");
            Assert.True(WaitFor(() => Heard("PRIVMSG buddy :just for you"), 10));
            Say("/me waves");
            Assert.True(WaitFor(() => Heard("PRIVMSG #RapidWareX :\u0001ACTION waves\u0001"), 10));

            otherWriter.WriteLine("PRIVMSG #RapidWareX :\u0001ACTION dances\u0001");
            // An incoming ACTION is shown as the sender's nick and the text, without the markers.
            See("buddy dances");

            Say("/whois buddy");
            See("buddy is ~buddy@");
            // The real name comes from buddy's USER command.
            Assert.Contains("Buddy Real", ChatBox());

            Say("/msg buddy");
            // With no message text, the command is refused with this line.
            Assert.Contains("/msg not enough parameters", ChatBox());

            otherWriter.WriteLine("PART #RapidWareX :bye");
            See("buddy left chatroom");

            Click(form, "btnChatConnect_Click");
            See("Disconnected");
        }
    }
}
