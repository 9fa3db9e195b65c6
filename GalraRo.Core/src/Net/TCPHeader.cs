namespace GalraRo.Core.Net
{
    /// <summary>
    /// Reads the TCP header that follows the IP header of a received packet.
    /// </summary>
    public class TCPHeader
    {
        public TCPHeader(byte[] byBuffer, int nReceived)
        {
            var inicio = new IPHeader(byBuffer, nReceived).HeaderLength;
            DestinationPort = ((byBuffer[inicio + 2] << 8) | byBuffer[inicio + 3]).ToString();
        }

        public string DestinationPort { get; }
    }
}
