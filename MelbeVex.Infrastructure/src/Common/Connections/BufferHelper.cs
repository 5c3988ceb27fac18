/*
 * Pairs a NetworkStream with a new, replaceable StringBuilder, so one object carries both the
 * stream and the text built for it.
 */
using System.Net.Sockets;
using System.Text;

namespace MelbeVex.Infrastructure.Common.Connections
{
    public class BufferHelper
    {
        public BufferHelper(NetworkStream stream)
        {
            this.Builder = new StringBuilder();
            this.NetworkStream = stream;
        }

        public StringBuilder Builder { get; set; }

        public NetworkStream NetworkStream { get; }
    }
}
