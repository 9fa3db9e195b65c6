/*
 * Accepts TCP clients on a port and hands each accepted connection to a WebSocketClientConnection.
 * StartServer must run first, since OnClientConnect reuses the listener it creates.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace GalraRo.Core.Net
{
    public class WebSocketServer
    {
        private Socket _listener;

        public WebSocketServer(int port)
        {
            Port = port;
        }

        public int? BackLog { get; set; }

        public int Port { get; }

        /// <summary>
        /// BeginAccept is re-armed before the client connection starts, so the listener keeps
        /// accepting while each connection starts up.
        /// </summary>
        private void OnClientConnect(IAsyncResult ar)
        {
            var clientConnection = new WebSocketClientConnection(_listener, ar);
            _listener.BeginAccept(OnClientConnect, null);
            clientConnection.Start();
        }

        public void StartServer()
        {
            // Listens on all IPv4 interfaces at Port.
            _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
            _listener.Bind(new IPEndPoint(IPAddress.Any, Port));
            // The backlog falls back to 100 when BackLog is unset, zero or negative.
            _listener.Listen(BackLog.HasValue && BackLog.Value > 0 ? BackLog.Value : 100);
            _listener.BeginAccept(OnClientConnect, null);
        }
    }
}
