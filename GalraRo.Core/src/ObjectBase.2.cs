/*
 * Serializable base for result objects that carries a row count, serialized to JSON as
 * totalrecords, and a buffer of user messages.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace GalraRo.Core
{
    [Serializable()]
    public class ObjectBase
    {
        private StringBuilder _userMessage;

        public virtual object DynamicInstance { get; set; }

        [JsonProperty("totalrecords")]
        public virtual int RowsCount { get; set; }

        public virtual string UserMessage
        {
            // Reading is destructive: the gathered text is returned once and cleared, so a second
            // read returns null.
            get
            {
                if (_userMessage != null && _userMessage.Length > 0)
                {
                    var msg = _userMessage.ToString();
                    CleanUserMessage();
                    return msg;
                }

                return null;
            }
        }

        public virtual void AddUserMessage(string message)
        {
            if (_userMessage == null) _userMessage = new StringBuilder();
            // Skips a message that already appears anywhere in the text, even as part of a longer
            // earlier message. Each accepted message ends with a line break.
            if (_userMessage.ToString().Contains(message)) return;
            _userMessage.AppendLine(message);
        }

        public virtual void CleanUserMessage() =>
           _userMessage = null;
    }
}
