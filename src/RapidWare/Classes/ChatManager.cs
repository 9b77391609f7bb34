/*
 * Connects an IRC client to the RapidWare window. Connect builds a fresh IrcClient, attaches a
 * private callback to each event it uses, connects to the single server taken from settings, logs
 * in, joins the fixed channel and starts Listen on a new thread. Each callback formats one event
 * into a system, chat or private line on the RapidWare instance. Say either runs a slash command
 * locally or sends plain text to the channel. The nickname field is read only by Login inside
 * Connect, so SetNickname takes effect only on the next Connect; waitingForWhoReply is shared
 * state set by Say and cleared by OnWho.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Meebey.SmartIrc4net;
using Meebey.SmartIrc4net.Delegates;

using System.Threading;

namespace RapidWare.Classes
{
    /// <summary>
    /// Joins the one fixed channel on the server of the chatserver setting and writes every chat
    /// event as a line in the RapidWare chat window.
    /// </summary>
    class ChatManager
    {
        /// <summary>
        /// Window that receives every line; set once in the constructor and never replaced.
        /// </summary>
        private RapidWare rapidware;
        /// <summary>
        /// Replaced by a new client on each Connect; the one built in the constructor gives Say and
        /// Disconnect an object to call before the first Connect.
        /// </summary>
        public IrcClient irc;


        /// <summary>
        /// Static and the only channel used: joined, messaged, and searched for op status in
        /// GetTaggedNickname.
        /// </summary>
        private static string channel = "#RapidWareX";
        /// <summary>
        /// Read from settings on each access, so a changed setting is used by the next Connect.
        /// </summary>
        private static string server { get { return Properties.Settings.Default.chatserver; } }

        /// <summary>
        /// Default login name; SetNickname overwrites it, and only Login inside Connect reads it.
        /// </summary>
        private string nickname = "RWX";
        private string realname = "null";
        private string username = "null";

        /// <summary>
        /// Port passed with the single-entry server list to the client's Connect.
        /// </summary>
        private int port = 6667;

        /// <summary>
        /// Set by "/whois" in Say and cleared by the first OnWho that follows, so WHO replies
        /// arriving at other times print nothing.
        /// </summary>
        private bool waitingForWhoReply = false;

        public ChatManager(RapidWare rapidware)
        {
            this.rapidware = rapidware;
            irc = new IrcClient();
        }


        // ------------------- Public methods -----------------

        
        public void Connect() {
            // A fresh client is built on every call, so the flags and handlers below are set up
            // again each time Connect runs.
            irc = null;
            irc = new IrcClient();
            irc.SendDelay = 200;
            irc.AutoRetry = true;
            irc.AutoReconnect = true;
            irc.AutoRejoin = true;
            irc.ChannelSyncing = true;


            // Every handler is attached before the client's Connect, so status events raised while
            // connecting already reach the window.
            irc.OnQueryMessage += new MessageEventHandler(OnQueryMessage);
            irc.OnChannelMessage += new MessageEventHandler(OnChannelMessage);
            irc.OnConnect += new SimpleEventHandler(OnConnect);
            irc.OnConnected += new SimpleEventHandler(OnConnected);
            irc.OnDisconnect += new SimpleEventHandler(OnDisconnect);
            irc.OnDisconnected += new SimpleEventHandler(OnDisconnected);
            irc.OnError += new ErrorEventHandler(OnError);
            irc.OnTopic += new TopicEventHandler(OnTopic);
            irc.OnTopicChange += new TopicChangeEventHandler(OnTopicChange);
            irc.OnJoin += new JoinEventHandler(OnJoin);
            irc.OnKick += new KickEventHandler(OnKick);
            irc.OnNickChange += new NickChangeEventHandler(OnNickChange);
            irc.OnPart += new PartEventHandler(OnPart);
            irc.OnQuit += new QuitEventHandler(OnQuit);
            irc.OnBan += new BanEventHandler(OnBan);
            irc.OnChannelAction += new ActionEventHandler(OnChannelAction);
            irc.OnChannelNotice += new MessageEventHandler(OnChannelNotice);
            irc.OnDeop += new DeopEventHandler(OnDeop);
            irc.OnDevoice += new DevoiceEventHandler(OnDevoice);
            irc.OnOp += new OpEventHandler(OnOp);
            irc.OnQueryAction += new ActionEventHandler(OnQueryAction);
            irc.OnQueryNotice += new MessageEventHandler(OnQueryNotice);
            irc.OnUnban += new UnbanEventHandler(OnUnban);
            irc.OnVoice += new VoiceEventHandler(OnVoice);
            irc.OnWho += new WhoEventHandler(OnWho);

            

            // A one-entry list, as the client's Connect takes an array of servers.
            string[] ServerList = {ChatManager.server};


            try
            {
                // Login and Join run only when Connect reports success; a false result writes
                // "Couldn't connect!" and starts no listener thread.
                if (irc.Connect(ServerList, port))
                {
                    irc.Login(nickname, realname, 0, username, "");
                    irc.Join(channel);

                    // Listen runs on its own thread so Connect returns to its caller right after
                    // Login and Join.
                    ThreadStart starter = new ThreadStart(irc.Listen);
                    Thread t = new Thread(starter); 
                    t.Start();
                }
                else
                {
                    rapidware.AddSystemLineToChatChannel("Couldn't connect!");
                }

            } catch(Exception e){
                rapidware.AddSystemLineToChatChannel("Exception: " + e.Message);
            }

            


        }

        /// <summary>
        /// Acts on whichever client is current; before the first Connect that is the constructor's
        /// client.
        /// </summary>
        public void Disconnect()
        {
            irc.Disconnect();
        }

        /// <summary>
        /// All spaces are removed first, then Trim strips other edge whitespace: " a b\t" becomes
        /// "ab\t", then "ab". An empty result keeps the previous nickname. The parameter shadows
        /// the field, hence this.nickname.
        /// </summary>
        public void SetNickname(string nickname)
        {
            nickname = nickname.Replace(" ", "");
            nickname = nickname.Trim();
            if (nickname.Length > 0)
            {
                this.nickname = nickname;
            }
        }

        public void Say(string message)
        {
            // Only a "/" at index 0 marks a command; the first word is lowercased, so "/HELP" and
            // "/help" match the same case.
            if (message.IndexOf("/") == 0)
            {
                // Splitting on single spaces means a trailing space yields an empty last entry,
                // which the parameter checks below test for.
                string[] splitted = message.Split(' ');
                switch (splitted[0].ToLower())
                {
                    case "/help":
                        rapidware.AddSystemLineToChatChannel("List of commands:");
                        rapidware.AddSystemLineToChatChannel("/help");
                        rapidware.AddSystemLineToChatChannel("/whois <nickname>");
                        rapidware.AddSystemLineToChatChannel("/me <action>");
                        rapidware.AddSystemLineToChatChannel("/msg <nickname> <message>");
                        rapidware.AddSystemLineToChatChannel("/connect");
                        rapidware.AddSystemLineToChatChannel("/clear");
                        break;

                    case "/whois":
                        // "/whois" gives one part and "/whois " gives ["/whois", ""]; both are
                        // rejected as missing the nickname.
                        if (splitted.Length < 2 || (splitted.Length == 2 && splitted[1] == ""))
                        {
                            rapidware.AddSystemLineToChatChannel("/whois not enough parameters");
                        }
                        else
                        {
                            if (irc.Connected == false){
                                rapidware.AddSystemLineToChatChannel("NOT CONNECTED");
                                break;
                            }

                            // This lets OnWho print only the reply to this request. It is set before
                            // the request goes out, as the reply can come back at once.
                            waitingForWhoReply = true;
                            // Only the second word is used; any further words are ignored.
                            irc.Who(splitted[1]);
                            rapidware.AddSystemLineToChatChannel("WHOIS "+splitted[1]);
                        }
                        break;

                    case "/me":
                        if ((splitted.Length < 2) || (splitted.Length == 2 && splitted[1] == ""))
                        {
                            rapidware.AddSystemLineToChatChannel("/me not enough parameters");
                        }
                        else
                        {
                            if (irc.Connected == false){
                                rapidware.AddSystemLineToChatChannel("NOT CONNECTED");
                                break;
                            }
                            // Skips the command and its one following space: "/me waves hello"
                            // gives "waves hello", echoed after the client's current nickname.
                            string m = message.Substring(splitted[0].Length + 1);
                            irc.Message(SendType.Action, channel, m);
                            rapidware.AddSystemLineToChatChannel(irc.Nickname + " " + m);
                        }

                        break;

                    case "/msg":
                        // Needs a target and some text: "/msg bob " splits into ["/msg", "bob",
                        // ""] and is rejected.
                        if ((splitted.Length < 3) || (splitted.Length == 3 && splitted[2] == ""))
                        {
                            rapidware.AddSystemLineToChatChannel("/msg not enough parameters");
                        }
                        else
                        {
                            if (irc.Connected == false){
                                rapidware.AddSystemLineToChatChannel("NOT CONNECTED");
                                break;
                            }
                            // Skips command, target and two spaces: in "/msg bob hi there" the
                            // offset is 4 + 3 + 2 = 9, giving "hi there".
                            string m = message.Substring(splitted[0].Length + splitted[1].Length + 2);
                            irc.Message(SendType.Message, splitted[1], m);
                            rapidware.AddSystemLineToChatChannel("-> *" + splitted[1] + "* " + m);
                        }
                        break;

                    // Not listed by "/help"; it only writes a fixed reply.
                    case "/xyzzy":
                        rapidware.AddSystemLineToChatChannel("Nothing happens.");
                        break;

                    case "/connect":
                        // Reuses the window's button click handlers, passing null for both sender
                        // and event arguments.
                        rapidware.btnChatConnect_Click(null, null);
                        break;

                    case "/clear":
                        rapidware.btnChatClear_Click(null, null);
                        break;
                    default:
                        rapidware.AddSystemLineToChatChannel(splitted[0] + " is not a command");
                        break;
                }
                // Every slash-prefixed input stops here, so command text is never sent to the
                // channel.
                return;
            }
                        
            // Plain text is sent to the fixed channel and echoed locally whether or not the client
            // is connected; the echo shows the nickname when connected and "DISCONNECTED"
            // otherwise.
            irc.Message(SendType.Message, channel, message);
            rapidware.AddChatLineToChatChannel((irc.Connected==true) ? irc.Nickname : "DISCONNECTED", message);            
        }


        // ------------------ Private methods ------------------



        private string GetTaggedNickname(string nick)
        {
            // Prefixes "@" when the channel user is an op, so "alice" becomes "@alice". If the
            // lookup throws, or returns null so that cu.IsOp throws, the empty catch returns the
            // name untagged.
            try
            {
                ChannelUser cu = irc.GetChannelUser(channel, nick);
                if (cu.IsOp)
                {
                    nick = "@" + nick;
                }


            }
            catch { }

            return nick;
        }

        // ------------------ Callback methods -----------------


        void  OnWho(string channel, string nick, string ident, string host, string realname, bool away, bool op, bool voice, bool ircop, string server, int hopcount, Data ircdata)
        {
            // Prints only the first WHO reply after a "/whois" and then clears the flag, so later
            // replies for the same request are ignored.
            if(waitingForWhoReply == true){
                rapidware.AddSystemLineToChatChannel(nick+" is " + ident + "@" + host + " * "+realname);
                rapidware.AddSystemLineToChatChannel(nick + " using "+server);
                waitingForWhoReply = false;
            }
        }

        /// <summary>
        /// Each of the four mode callbacks writes the actor first and the target last, e.g. "alice
        /// sets mode: +v bob".
        /// </summary>
        void OnVoice(string channel, string who, string whom, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " sets mode: +v " + whom);
        }

        void OnDevoice(string channel, string who, string whom, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " sets mode: -v " + whom);
        }

        void OnOp(string channel, string who, string whom, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " sets mode: +o " + whom);
        }

        void OnDeop(string channel, string who, string whom, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " sets mode: -o " + whom);
        }


        void OnKick(string channel, string victim, string who, string reason, Data ircdata)
        {
            // An empty reason adds no suffix: "bob was kicked by alice" versus "bob was kicked by
            // alice (Reason: spam)".
            rapidware.AddSystemLineToChatChannel(victim + " was kicked by " + who + ((reason.Length>0) ? " (Reason: "+reason+")" : ""));
           
        }


        void OnBan(string channel, string who, string userhostmask, Data ircdata)
        {
            // Shows the banned mask, not a nickname.
            rapidware.AddSystemLineToChatChannel(who + " sets mode: +b " + userhostmask);
        }

        void OnUnban(string channel, string who, string userhostmask, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " sets mode: -b " + userhostmask);
        }


        void OnChannelNotice(Data ircdata)
        {
            // Channel notices are written as system lines, not as chat lines.
            rapidware.AddSystemLineToChatChannel("Channel notice from " + ircdata.Nick + ": " + ircdata.Message);
        }

        void OnChannelAction(string action, Data ircdata)
        {

            // Nick and action text are joined as given, with nothing added between them.
            rapidware.AddSystemLineToChatChannel(ircdata.Nick + action);
        }



        void OnChannelMessage(Data ircdata)
        {

            // Goes through GetTaggedNickname, so channel ops show as "@name".
            rapidware.AddChatLineToChatChannel(GetTaggedNickname(ircdata.Nick), ircdata.Message);
        }

        void OnQueryMessage(Data ircdata)
        {

            // Private messages use the private line method but still get the op tag from the fixed
            // channel.
            rapidware.AddPrivateChatLineToChatChannel(GetTaggedNickname(ircdata.Nick), ircdata.Message);
        }

        void OnQueryNotice(Data ircdata)
        {
            // Notices with no nick, or from the nick "Global", are dropped.
            if (ircdata.Nick != null && ircdata.Nick != "Global")
            {
                rapidware.AddSystemLineToChatChannel("Private notice from " + ircdata.Nick + ": " + ircdata.Message);
            }
        }

        void OnQueryAction(string action, Data ircdata)
        {

            rapidware.AddSystemLineToChatChannel("Private: "+ircdata.Nick + action);
        }


        void OnQuit(string who, string quitmessage, Data ircdata)
        {
            // The quit message is not shown; only the name is written.
            rapidware.AddSystemLineToChatChannel(who + " quit chatroom");
        }

        void OnPart(string channel, string who, string partmessage, Data ircdata)
        {
            // The part message is not shown; only the name is written.
            rapidware.AddSystemLineToChatChannel(who + " left chatroom");
        }

        void OnNickChange(string oldnickname, string newnickname, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(oldnickname + " changed nickname to " + newnickname);
        }

        void OnJoin(string channel, string who, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " joined chatroom");
        }

        void OnTopicChange(string channel, string who, string newtopic, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel(who + " changed topic to: " + newtopic);
        }


        void OnTopic(string channel, string topic, Data ircdata)
        {
            // Shows the current topic, while OnTopicChange reports who changed it.
            rapidware.AddSystemLineToChatChannel("Topic is: " + topic);
        }

        void OnError(string message, Data ircdata)
        {
            rapidware.AddSystemLineToChatChannel("Error: " + message);
        }

        void OnDisconnected()
        {
            // The four connection callbacks each write one fixed status line.
            rapidware.AddSystemLineToChatChannel("Disconnected");
        }

        void OnDisconnect()
        {
            rapidware.AddSystemLineToChatChannel("Disconnecting...");
        }


        void OnConnected()
        {
            rapidware.AddSystemLineToChatChannel("Connected");
        }

        void OnConnect()
        {
            rapidware.AddSystemLineToChatChannel("Connecting...");
        }








    }
}
