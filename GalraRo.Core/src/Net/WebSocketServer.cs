/*
 * Listens for TCP connections on one port across all IPv4 addresses and hands each accepted
 * connection to a WebSocketClientConnection. StartServer must run first, because the accept
 * callback uses the listener socket it creates.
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

        private void OnClientConnect(IAsyncResult ar)
        {
            var clientConnection = new WebSocketClientConnection(_listener, ar);
            // The next accept is posted before this connection starts, so further clients are
            // accepted regardless of how this one progresses.
            _listener.BeginAccept(OnClientConnect, null);
            clientConnection.Start();
        }

        public void StartServer()
        {
            _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
            _listener.Bind(new IPEndPoint(IPAddress.Any, Port));
            // A null or non-positive BackLog falls back to a queue length of 100.
            _listener.Listen(BackLog != null && BackLog.Value > 0 ? BackLog.Value : 100);
            // The first accept is posted here; OnClientConnect posts each following one.
            _listener.BeginAccept(OnClientConnect, null);
        }
    }
}
