/*
 * Declares five int-backed send kinds; the chat code uses only Message and Action.
 */
using System;

namespace Meebey.SmartIrc4net
{
    public enum SendType : int
    {
        Message,
        Action,
        Notice,
        CtcpReply,
        CtcpRequest,
    }
}
