/*
 * Completes one accepted socket and answers its WebSocket opening handshake. Start finishes the
 * pending accept on the listener and posts a single receive. Receive then reads the request
 * headers, derives the accept value from the client key and sends the 101 Switching Protocols
 * reply. Only that one receive is ever posted.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace GalraRo.Core.Net
{
    public class WebSocketClientConnection
    {
        private readonly IAsyncResult _ar;
        private readonly Socket _listener;
        private Socket _socket;

        private readonly byte[] _buffer = new byte[1024];

        public WebSocketClientConnection(Socket listener, IAsyncResult ar)
        {
            _listener = listener;
            _ar = ar;
        }

        private string ComputeWebSocketHandShake(string key)
        {
            // The accept value is the Base64 form of the SHA-1 hash of the client key joined with
            // the fixed GUID that the WebSocket protocol defines.
            key += "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(key)));
            }
        }

        private void Receive(IAsyncResult ar)
        {
            var i = _socket.EndReceive(ar);
            // The whole buffer is decoded and split on Environment.NewLine, so the request headers
            // must fit within 1024 bytes.
            var lines = Encoding.UTF8.GetString(_buffer, 0, _buffer.Length).Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            var line = lines.FirstOrDefault(l => l.Contains("Sec-WebSocket-Key:"));
            // The key starts two characters after the first colon, which skips the colon and one
            // space.
            var webSocketKey = !string.IsNullOrEmpty(line)
                ? line.Substring(line.IndexOf(":", StringComparison.Ordinal) + 2)
                : null;

            // Without a key the reply is still sent, with an empty accept value.
            var webSocketHandshake = !string.IsNullOrEmpty(webSocketKey)
                ? ComputeWebSocketHandShake(webSocketKey)
                : null;

            var loHttp = new StringBuilder();
            loHttp.AppendLine("HTTP/1.1 101 Switching Protocols");
            loHttp.AppendLine("Upgrade: websocket");
            loHttp.AppendLine("Connection: Upgrade");
            loHttp.AppendLine($"Sec-WebSocket-Accept: {webSocketHandshake}");
            loHttp.AppendLine("Connection: Upgrade");
            loHttp.AppendLine();

            _socket.Send(Encoding.UTF8.GetBytes(loHttp.ToString()));
        }

        public void Start()
        {
            // EndAccept must receive the IAsyncResult passed to the listener callback, and it
            // returns the connected socket.
            _socket = _listener.EndAccept(_ar);
            _socket.BeginReceive(_buffer, 0, 1024, SocketFlags.None, Receive, null);
        }
    }
}
