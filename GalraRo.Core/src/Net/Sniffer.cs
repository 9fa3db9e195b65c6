/*
 * Captures raw IPv4 packets on one local interface address and reads the destination port of each
 * TCP or UDP packet. Start creates a raw socket bound to that address, turns on receive-all mode
 * and posts the first asynchronous receive. OnReceive then parses the received bytes and posts the
 * next receive into a new buffer, which keeps the capture loop running.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows;

namespace GalraRo.Core.Net
{
    public class Sniffer
    {
        private const int Pacote = 4096;
        private readonly string _ipInterface;
        private Socket _socket;
        private byte[] _byteData = new byte[Pacote];

        public Sniffer(string ipInterface)
        {
            _ipInterface = ipInterface;
        }

        private void OnReceive(IAsyncResult ar)
        {
            var nReceived = _socket.EndReceive(ar);
            // Header parsing uses the count of bytes actually received, not the buffer length.
            var ipHeader = new IPHeader(_byteData, nReceived);
            string port = null;

            switch (ipHeader.ProtocolType)
            {
                case Protocol.TCP:
                {
                    var tcpHeader = new TCPHeader(_byteData, nReceived); //TCP Packet

                    port = tcpHeader.DestinationPort;
                    
                    break;
                }

                case Protocol.UDP:
                {
                    var udpHeader = new UDPHeader(_byteData, nReceived); //UDP Packet

                    port = udpHeader.DestinationPort;

                    break;
                }
            }

            // A new buffer replaces the old one before the next receive is posted, so the next
            // packet never writes into the array that was just parsed.
            _byteData = new byte[Pacote];
            _socket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, null);
        }

        public void Start()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);
            // The port is 0 because raw sockets have no port, and IPAddress.Parse requires the
            // interface address in textual form.
            _socket.Bind(new IPEndPoint(IPAddress.Parse(_ipInterface), 0));
            _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AcceptConnection, true);

            byte[] byTrue = { 1, 0, 0, 0 };
            byte[] byOut = { 1, 0, 0, 0 };

            // ReceiveAll with an input value of 1 makes the socket receive every IP packet on the
            // interface, which normally requires administrator rights on Windows.
            _socket.IOControl(IOControlCode.ReceiveAll, byTrue, byOut);

            _socket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, null);
        }
    }
}
