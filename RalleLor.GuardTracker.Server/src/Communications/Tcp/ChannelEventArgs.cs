/*
 * Carries one TcpChannel as event data; the channel is fixed at construction and exposed read-only
 * through Channel.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    internal class ChannelEventArgs: EventArgs
    {
        readonly TcpChannel channel;

        public ChannelEventArgs(TcpChannel channel)
        {
            this.channel = channel;
        }

        public TcpChannel Channel
        {
            get
            {
                return channel;
            }
        }
    }
}
