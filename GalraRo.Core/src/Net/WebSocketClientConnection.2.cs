/*
 * Handles the server side of a WebSocket opening handshake for one connection accepted from a
 * listening socket. Start completes the pending accept with the stored IAsyncResult and posts a
 * single receive into a 1024-byte buffer. Receive then finds the Sec-WebSocket-Key header, derives
 * the accept value and sends the 101 Switching Protocols response. No further data is read after
 * the handshake.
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
        private readonly byte[] _buffer = new byte[1024];
        private readonly Socket _listener;
        private Socket _socket;
        
        public WebSocketClientConnection(Socket listener, IAsyncResult ar)
        {
            _listener = listener;
            _ar = ar;
        }

        private string ComputeWebSocketHandShake(string key)
        {
            // Appends the fixed GUID defined by the WebSocket protocol, then SHA-1 hashes and
            // Base64-encodes the result, giving the Sec-WebSocket-Accept value.
            key += "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

            using (var sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(key));
                return Convert.ToBase64String(hash);
            }
        }

        private void Receive(IAsyncResult ar)
        {
            _socket.EndReceive(ar);

            string data = Encoding.UTF8.GetString(_buffer, 0, _buffer.Length);

            string[] dataArray = data.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string keyLine = dataArray.FirstOrDefault(l => l.Contains("Sec-WebSocket-Key:"));
            // Takes the text after the colon and one space; for example, "Sec-WebSocket-Key:
            // abc==" yields "abc==". Without that header, key and hash stay null and the accept
            // header is sent with an empty value.
            string key = !string.IsNullOrEmpty(keyLine) ? keyLine.Substring(keyLine.IndexOf(":", StringComparison.Ordinal) + 2) : null;
            string hash = !string.IsNullOrEmpty(key) ? ComputeWebSocketHandShake(key) : null;

            var builder = new StringBuilder();
            // AppendLine ends each header with Environment.NewLine, and the empty line added last
            // marks the end of the headers.
            builder.AppendLine("HTTP/1.1 101 Switching Protocols");
            builder.AppendLine("Upgrade: websocket");
            builder.AppendLine("Connection: Upgrade");
            builder.AppendLine($"Sec-WebSocket-Accept: {hash}");
            builder.AppendLine("Connection: Upgrade");
            builder.AppendLine();

            _socket.Send(Encoding.UTF8.GetBytes(builder.ToString()));
        }

        public void Start()
        {
            _socket = _listener.EndAccept(_ar);
            _socket.BeginReceive(_buffer, 0, 1024, SocketFlags.None, Receive, null);
        }
    }
}
