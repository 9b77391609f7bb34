/*
 * Declares fourteen int-backed categories, numbered 0 (Main) to 13 (DCC) in declaration order.
 */
using System.Collections.Generic;

namespace Meebey.SmartIrc4net
{
    public enum Category : int
    {
        Main,
        Connection,
        Socket,
        Queue,
        IrcMessages,
        MessageTypes,
        MessageParser,
        ActionHandler,
        TimeHandler,
        MessageHandler,
        ChannelSyncing,
        UserSyncing,
        Modules,
        DCC
    }
}
