/*
 * Captures IP packets reaching one local interface through a raw socket in receive-all mode. Start
 * opens and binds the socket and posts the first asynchronous receive. Each completion in
 * OnReceive parses the IP header, then a TCP or UDP header to get the destination port, and posts
 * the next receive, so capture continues as a chain of callbacks.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace GalraRo.Core.Net
{
    public class Sniffer
    {
        private readonly string _ipInterface;
        private Socket _socket;
        /// <summary>
        /// OnReceive replaces this buffer with a fresh 4096-byte array before each new receive.
        /// </summary>
        private byte[] _byteData = new byte[4096];

        public Sniffer(string ipInterface)
        {
            _ipInterface = ipInterface;
        }

        private void OnReceive(IAsyncResult ar)
        {
            // EndReceive yields the packet length, which is passed with the buffer to each header
            // parser.
            int nReceived = _socket.EndReceive(ar);
            var ipHeader = new IPHeader(_byteData, nReceived);
            string destinationPort = null;

            switch (ipHeader.ProtocolType)
            {
                case Protocol.TCP:
                    TCPHeader tcpHeader = new TCPHeader(_byteData, nReceived);
                    destinationPort = tcpHeader.DestinationPort;
                    break;
                case Protocol.UDP:
                    UDPHeader udpHeader = new UDPHeader(_byteData, nReceived);
                    destinationPort = udpHeader.DestinationPort;
                    break;
            }

            if (!string.IsNullOrEmpty(destinationPort) && destinationPort == "3389")
            {
            }

            // The next receive is posted only after parsing, so at most one receive is outstanding
            // at a time.
            _byteData = new byte[4096];
            _socket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, null);
        }

        public void Start()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);

            // Binding to a concrete interface address has to come before the receive-all control
            // call, which applies to the bound interface.
            _socket.Bind(new IPEndPoint(IPAddress.Parse(_ipInterface), 0));
            _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AcceptConnection, true);

            byte[] byTrue = { 1, 0, 0, 0 };
            byte[] byOut = { 1, 0, 0, 0 };
            // ReceiveAll makes the socket take all IP packets on the interface, not only those
            // addressed to this socket.
            _socket.IOControl(IOControlCode.ReceiveAll, byTrue, byOut);
            _socket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, null);
        }
    }
}
