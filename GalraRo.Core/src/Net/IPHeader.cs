using System;

namespace GalraRo.Core.Net
{
    /// <summary>
    /// Reads the IPv4 header at the start of a received packet.
    /// </summary>
    public class IPHeader
    {
        public IPHeader(byte[] byBuffer, int nReceived)
        {
            if (nReceived < 20)
                throw new ArgumentException("Pacote menor que um cabeçalho IP.", nameof(nReceived));

            HeaderLength = (byBuffer[0] & 0x0F) * 4;
            ProtocolType = byBuffer[9] == (byte)Protocol.TCP ? Protocol.TCP
                : byBuffer[9] == (byte)Protocol.UDP ? Protocol.UDP
                : Protocol.Unknown;
        }

        /// <summary>
        /// Length of the IP header in bytes, where the TCP or UDP header begins.
        /// </summary>
        public int HeaderLength { get; }

        public Protocol ProtocolType { get; }
    }
}
