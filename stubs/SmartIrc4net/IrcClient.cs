// Stand-in for the SmartIrc4net library, which no registry serves: the members that RapidWare's
// ChatManager calls, speaking IRC (RFC 1459) over TCP.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Meebey.SmartIrc4net.Delegates;

namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void WhoEventHandler(string channel, string nick, string ident, string host, string realname, bool away, bool op, bool voice, bool ircop, string server, int hopcount, Data ircdata);
}

namespace Meebey.SmartIrc4net
{
    /// <summary>
    /// One received line: its sender's nick (null for a server) and its text.
    /// </summary>
    public class Data
    {
        public string Nick { get; set; }
        public string Message { get; set; }
    }

    public class ChannelUser
    {
        public bool IsOp { get; set; }
    }

    public class IrcClient
    {
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;
        private object sendLock = new object();
        private BlockingCollection<string> sendQueue;
        private bool registered = false;
        private List<string> pendingJoins = new List<string>();
        private Dictionary<string, Dictionary<string, ChannelUser>> channels = new Dictionary<string, Dictionary<string, ChannelUser>>(StringComparer.OrdinalIgnoreCase);

        public int SendDelay { get; set; }
        /// <summary>
        /// AutoRetry, AutoReconnect and AutoRejoin are stored but never read in this stub. A failed
        /// connect is not retried, and a lost connection is not re-established or its channels
        /// rejoined, unlike SmartIrc4net, which acts on these settings.
        /// </summary>
        public bool AutoRetry { get; set; }
        public bool AutoReconnect { get; set; }
        public bool AutoRejoin { get; set; }
        public bool ChannelSyncing { get; set; }
        public bool Connected { get; private set; }
        public string Nickname { get; private set; }

        public event MessageEventHandler OnQueryMessage;
        public event MessageEventHandler OnChannelMessage;
        public event MessageEventHandler OnChannelNotice;
        public event MessageEventHandler OnQueryNotice;
        public event ActionEventHandler OnChannelAction;
        public event ActionEventHandler OnQueryAction;
        public event SimpleEventHandler OnConnect;
        public event SimpleEventHandler OnConnected;
        public event SimpleEventHandler OnDisconnect;
        public event SimpleEventHandler OnDisconnected;
        public event Delegates.ErrorEventHandler OnError;
        public event TopicEventHandler OnTopic;
        public event TopicChangeEventHandler OnTopicChange;
        public event JoinEventHandler OnJoin;
        public event KickEventHandler OnKick;
        public event NickChangeEventHandler OnNickChange;
        public event PartEventHandler OnPart;
        public event QuitEventHandler OnQuit;
        public event BanEventHandler OnBan;
        public event UnbanEventHandler OnUnban;
        public event OpEventHandler OnOp;
        public event DeopEventHandler OnDeop;
        public event VoiceEventHandler OnVoice;
        public event DevoiceEventHandler OnDevoice;
        public event WhoEventHandler OnWho;

        /// <summary>
        /// Connects to the first server that answers; false when none does.
        /// </summary>
        public bool Connect(string[] servers, int port)
        {
            if (OnConnect != null) OnConnect();
            foreach (string server in servers)
            {
                try
                {
                    client = new TcpClient(server, port);
                    Stream stream = client.GetStream();
                    reader = new StreamReader(stream, Encoding.UTF8);
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
                    writer.NewLine = "\r\n";
                    writer.AutoFlush = true;
                    Connected = true;
                    sendQueue = new BlockingCollection<string>();
                    Thread sender = new Thread(SendLoop);
                    sender.IsBackground = true;
                    sender.Start();
                    if (OnConnected != null) OnConnected();
                    return true;
                }
                catch (SocketException)
                {
                }
            }
            return false;
        }

        public void Login(string nick, string realname, int usermode, string username, string password)
        {
            Nickname = nick;
            if (!string.IsNullOrEmpty(password)) Send("PASS " + password);
            Send("NICK " + nick);
            Send("USER " + username + " " + usermode + " * :" + realname);
        }

        /// <summary>
        /// The channel is joined as soon as the server has welcomed us.
        /// </summary>
        public void Join(string channel)
        {
            lock (pendingJoins)
            {
                if (!registered)
                {
                    pendingJoins.Add(channel);
                    return;
                }
            }
            Send("JOIN " + channel);
        }

        public void Message(SendType type, string target, string text)
        {
            if (type == SendType.Action)
                Send("PRIVMSG " + target + " :\u0001ACTION " + text + "\u0001");
            else if (type == SendType.Notice)
                Send("NOTICE " + target + " :" + text);
            else
                Send("PRIVMSG " + target + " :" + text);
        }

        public void Who(string mask)
        {
            Send("WHO " + mask);
        }

        public ChannelUser GetChannelUser(string channel, string nick)
        {
            lock (channels)
            {
                Dictionary<string, ChannelUser> users;
                ChannelUser user;
                if (channels.TryGetValue(channel, out users) && users.TryGetValue(nick, out user)) return user;
                return null;
            }
        }

        public void Disconnect()
        {
            if (!Connected) return;
            if (OnDisconnect != null) OnDisconnect();
            try
            {
                writer.WriteLine("QUIT");
            }
            catch (IOException)
            {
            }
            Close();
        }

        /// <summary>
        /// Reads and dispatches lines until the connection ends.
        /// </summary>
        public void Listen()
        {
            try
            {
                string line;
                // What the server sends after our own Disconnect, such as its answer to QUIT, is dropped.
                while ((line = reader.ReadLine()) != null && Connected)
                {
                    Dispatch(line);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Close();
        }

        private void Close()
        {
            lock (sendLock)
            {
                if (!Connected) return;
                Connected = false;
                sendQueue.CompleteAdding();
                client.Close();
            }
            if (OnDisconnected != null) OnDisconnected();
        }

        /// <summary>
        /// Queues one line; the lines are sent in order, at most one each SendDelay milliseconds.
        /// </summary>
        private void Send(string line)
        {
            lock (sendLock)
            {
                if (Connected) sendQueue.Add(line);
            }
        }

        private void SendLoop()
        {
            foreach (string line in sendQueue.GetConsumingEnumerable())
            {
                try
                {
                    writer.WriteLine(line);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                Thread.Sleep(SendDelay);
            }
        }

        private void Dispatch(string line)
        {
            string prefix = null;
            if (line.StartsWith(":"))
            {
                int space = line.IndexOf(' ');
                if (space < 0) return;
                prefix = line.Substring(1, space - 1);
                line = line.Substring(space + 1);
            }
            List<string> args = new List<string>();
            while (line.Length > 0)
            {
                if (line.StartsWith(":"))
                {
                    args.Add(line.Substring(1));
                    break;
                }
                int space = line.IndexOf(' ');
                if (space < 0)
                {
                    args.Add(line);
                    break;
                }
                if (space > 0) args.Add(line.Substring(0, space));
                line = line.Substring(space + 1);
            }
            if (args.Count == 0) return;

            string command = args[0].ToUpperInvariant();
            string nick = null;
            if (prefix != null && prefix.IndexOf('!') > 0) nick = prefix.Substring(0, prefix.IndexOf('!'));
            string last = args[args.Count - 1];
            Data data = new Data();
            data.Nick = nick;
            data.Message = last;

            switch (command)
            {
                case "PING":
                    Send("PONG :" + last);
                    break;
                case "001":
                    List<string> joins;
                    lock (pendingJoins)
                    {
                        registered = true;
                        joins = new List<string>(pendingJoins);
                        pendingJoins.Clear();
                    }
                    foreach (string channel in joins) Send("JOIN " + channel);
                    break;
                case "PRIVMSG":
                case "NOTICE":
                    DispatchMessage(command, args[1], data);
                    break;
                case "JOIN":
                    SetUser(args[1], nick, false);
                    if (OnJoin != null) OnJoin(args[1], nick, data);
                    break;
                case "PART":
                    RemoveUser(args[1], nick);
                    if (OnPart != null) OnPart(args[1], nick, args.Count > 2 ? last : "", data);
                    break;
                case "QUIT":
                    lock (channels)
                    {
                        foreach (Dictionary<string, ChannelUser> users in channels.Values) users.Remove(nick);
                    }
                    if (OnQuit != null) OnQuit(nick, args.Count > 1 ? last : "", data);
                    break;
                case "NICK":
                    if (nick == Nickname) Nickname = last;
                    lock (channels)
                    {
                        foreach (Dictionary<string, ChannelUser> users in channels.Values)
                        {
                            ChannelUser user;
                            if (users.TryGetValue(nick, out user))
                            {
                                users.Remove(nick);
                                users[last] = user;
                            }
                        }
                    }
                    if (OnNickChange != null) OnNickChange(nick, last, data);
                    break;
                case "KICK":
                    RemoveUser(args[1], args[2]);
                    if (OnKick != null) OnKick(args[1], args[2], nick, args.Count > 3 ? last : "", data);
                    break;
                case "TOPIC":
                    if (OnTopicChange != null) OnTopicChange(args[1], nick, last, data);
                    break;
                case "332":
                    if (OnTopic != null) OnTopic(args[2], last, data);
                    break;
                case "353":
                    foreach (string name in last.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string plain = name.TrimStart('@', '+', '%', '~', '&');
                        SetUser(args[3], plain, name.StartsWith("@"));
                    }
                    break;
                case "352":
                    if (OnWho != null && args.Count >= 9)
                    {
                        string flags = args[7];
                        string[] hopsAndName = last.Split(new char[] { ' ' }, 2);
                        int hops;
                        int.TryParse(hopsAndName[0], out hops);
                        OnWho(args[2], args[6], args[3], args[4], hopsAndName.Length > 1 ? hopsAndName[1] : "",
                            flags.Contains("G"), flags.Contains("@"), flags.Contains("+"), flags.Contains("*"), args[5], hops, data);
                    }
                    break;
                case "MODE":
                    if (args.Count > 3 && (args[1].StartsWith("#") || args[1].StartsWith("&")))
                        DispatchModes(args, nick ?? prefix, data);
                    break;
                case "ERROR":
                    if (OnError != null) OnError(last, data);
                    break;
                default:
                    int numeric;
                    if (int.TryParse(command, out numeric) && numeric >= 400 && numeric < 600 && OnError != null)
                        OnError(last, data);
                    break;
            }
        }

        private void DispatchMessage(string command, string target, Data data)
        {
            bool channel = target.StartsWith("#") || target.StartsWith("&");
            string text = data.Message;
            if (command == "PRIVMSG" && text.StartsWith("\u0001ACTION") )
            {
                // The action is what follows the word ACTION, its leading space kept.
                string action = text.Substring(7).TrimEnd('\u0001');
                ActionEventHandler handler = channel ? OnChannelAction : OnQueryAction;
                if (handler != null) handler(action, data);
            }
            else if (command == "PRIVMSG")
            {
                MessageEventHandler handler = channel ? OnChannelMessage : OnQueryMessage;
                if (handler != null) handler(data);
            }
            else
            {
                MessageEventHandler handler = channel ? OnChannelNotice : OnQueryNotice;
                if (handler != null) handler(data);
            }
        }

        /// <summary>
        /// MODE channel modes params: +o -o +v -v +b -b are raised, other modes' params skipped.
        /// </summary>
        private void DispatchModes(List<string> args, string who, Data data)
        {
            string channel = args[1];
            int param = 3;
            bool plus = true;
            foreach (char mode in args[2])
            {
                if (mode == '+' || mode == '-')
                {
                    plus = mode == '+';
                    continue;
                }
                if ("ovbkIe".IndexOf(mode) < 0 && !(plus && mode == 'l')) continue;
                if (param >= args.Count) break;
                string whom = args[param++];
                if (mode == 'o')
                {
                    SetUser(channel, whom, plus);
                    if (plus && OnOp != null) OnOp(channel, who, whom, data);
                    if (!plus && OnDeop != null) OnDeop(channel, who, whom, data);
                }
                else if (mode == 'v')
                {
                    if (plus && OnVoice != null) OnVoice(channel, who, whom, data);
                    if (!plus && OnDevoice != null) OnDevoice(channel, who, whom, data);
                }
                else if (mode == 'b')
                {
                    if (plus && OnBan != null) OnBan(channel, who, whom, data);
                    if (!plus && OnUnban != null) OnUnban(channel, who, whom, data);
                }
            }
        }

        private void SetUser(string channel, string nick, bool op)
        {
            if (!ChannelSyncing || nick == null) return;
            lock (channels)
            {
                if (!channels.ContainsKey(channel)) channels[channel] = new Dictionary<string, ChannelUser>(StringComparer.OrdinalIgnoreCase);
                ChannelUser user = new ChannelUser();
                user.IsOp = op;
                channels[channel][nick] = user;
            }
        }

        private void RemoveUser(string channel, string nick)
        {
            lock (channels)
            {
                if (channels.ContainsKey(channel) && nick != null) channels[channel].Remove(nick);
            }
        }
    }
}
