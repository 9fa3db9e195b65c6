/*
 * Wraps System.Net.Mail to build and send one message. The message is created lazily on first
 * property access, with an HTML body by default, and the address, attachment, subject and body
 * properties write straight into it. Send builds a new SmtpClient from the stored server, port,
 * SSL flag, optional delivery method, timeout and credentials, then sends that same message either
 * synchronously or asynchronously. Because the message is kept in a field, further calls keep
 * adding to the same recipients and attachments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace GalraRo.Web
{
    public class MailHelper
    {
        readonly string _domain;
        readonly string _password;
        readonly string _user;

        /// <summary>
        /// Created on demand by the MailMessage property; reading it through that property rather
        /// than this field avoids a null message.
        /// </summary>
        MailMessage mailMessage;
        readonly string smtpServer;

        /// <summary>
        /// Port 0 keeps the default port, and null credentials mean no explicit credentials are
        /// attached.
        /// </summary>
        public MailHelper(string smtpserver) : this(smtpserver, 0, null, null, null)
        {
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so 25 stays unless a non-zero
        /// port is passed; e.g. port 0 keeps 25, while 587 replaces it.
        /// </summary>
        readonly int _port = 25; //SMTP Port

        public MailHelper(string smtpserver, int port, string domain, string user, string password)
        {
            smtpServer = smtpserver;
            _user = user;
            _password = password;
            _domain = domain;

            if (port != 0)
                _port = port;
        }

        /// <summary>
        /// Chains to the full constructor with a null domain, so any credential is built without a
        /// domain.
        /// </summary>
        public MailHelper(string smtpserver, int port, string user, string password, bool enableSsl) : this(smtpserver, port, null, user, password)
        {
            EnableSsl = enableSsl;
        }

        public Attachment Attachment
        {
            // Write-only: each assignment adds another attachment rather than replacing one.
            set { MailMessage.Attachments.Add(value); }
        }

        public string BCC
        {
            set
            {
                // Null or empty values are ignored; each set adds one more address, so BCC
                // accumulates.
                if (!string.IsNullOrEmpty(value))
                    MailMessage.Bcc.Add(value);
            }
        }

        public string Body
        {
            get { return MailMessage.Body; }
            set { MailMessage.Body = value; }
        }

        public Encoding BodyEncoding
        {
            get { return MailMessage.BodyEncoding; }
            set { MailMessage.BodyEncoding = value; }
        }

        public string CC
        {
            set
            {
                // Like BCC, empty values are skipped and each set adds one more CC address.
                if (!string.IsNullOrEmpty(value))
                    MailMessage.CC.Add(value);
            }
        }



        public SmtpDeliveryMethod? DeliveryMethod { get; set; }


        public bool EnableSsl { get; set; }


        public string FromAddress
        {
            get
            {
                string from = null;

                if (MailMessage.From != null)
                    from = MailMessage.From.Address;
                return from;
            }
            set
            {
                // Only the first assignment takes effect; later sets are ignored once From exists,
                // and a null or malformed value throws from MailAddress.
                if (MailMessage.From == null)
                    MailMessage.From = new MailAddress(value);
            }
        }


        public bool IsBodyHtml
        {
            get { return MailMessage.IsBodyHtml; }
            set { MailMessage.IsBodyHtml = value; }
        }


        public string Subject
        {
            get { return MailMessage.Subject; }
            set { MailMessage.Subject = value; }
        }


        public int? Timeout { get; set; }

        public bool? UseDefaultCredentials { get; set; }

        MailMessage MailMessage
        {
            get
            {
                if (mailMessage == null)
                {
                    mailMessage = new MailMessage();
                    // HTML body is the default; set IsBodyHtml to false for plain text.
                    mailMessage.IsBodyHtml = true;
                }

                return mailMessage;
            }
        }

        public void AddAttach(List<Attachment> attachs)
        {
            if (attachs == null)
                return;

            foreach (var attach in attachs)
            {
                Attachment = attach;
            }
        }

        public void AddTo(string to)
        {
            if (string.IsNullOrEmpty(to))
                return;

            string[] separados = to.Split(';');
            foreach (var s in separados)
            {
                AddToAddress(s.Trim());
            }
        }

        public void AddToAddress(string to)
        {
            MailMessage.To.Add(to);
        }


        public void Send()
        {
            Send(false);
        }


        public void Send(bool smtpRequiresLogin)
        {
            Send(smtpRequiresLogin, false);
        }

        public void Send(bool smtpRequiresLogin, bool async)
        {

            // A new client is built on every call, so each send uses the current property values.
            SmtpClient cliente = new SmtpClient(smtpServer, _port);
            cliente.EnableSsl = EnableSsl;

            // The nullable settings are applied only when set; otherwise SmtpClient keeps its own
            // defaults.
            if (DeliveryMethod.HasValue)
                cliente.DeliveryMethod = DeliveryMethod.Value;

            if (Timeout.HasValue)
                cliente.Timeout = Timeout.Value;

            if (UseDefaultCredentials.HasValue)
                cliente.UseDefaultCredentials = UseDefaultCredentials.Value;

            // Credentials are attached only when both user and password are non-empty; when a
            // domain is set, the NetworkCredential includes it.
            if (!string.IsNullOrEmpty(_user) && !string.IsNullOrEmpty(_password))
            {
                NetworkCredential networkCredential;

                if (!string.IsNullOrEmpty(_domain))
                    networkCredential = new NetworkCredential(_user, _password, _domain);
                else
                    networkCredential = new NetworkCredential(_user, _password);

                if (smtpRequiresLogin)
                {
                    // When LOGIN is required, the credential is registered in a CredentialCache
                    // for this host, port and the LOGIN auth type, so the client offers it only
                    // for that mechanism.
                    var credentialCache = new CredentialCache { { smtpServer, _port, "LOGIN", networkCredential } };
                    cliente.Credentials = credentialCache;
                }
                else
                {
                    cliente.Credentials = networkCredential;
                }
            }

            if (async)
            {
                // The message itself is passed as user state so the completion handler can read it
                // back, and Send returns before delivery finishes.
                cliente.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
                cliente.SendAsync(MailMessage, MailMessage);
            }
            else
                cliente.Send(MailMessage);
        }

        public void SendAsync()
        {
            Send(false, true);
        }

        private void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Completion callback: failures that carry the message in state take the first branch,
            // and cancelled sends return without further work.
            if (e.Error != null && e.UserState != null)
            {
                MailMessage message = (MailMessage)e.UserState;

                string enderecoPara = string.Empty;
                enderecoPara = message.To.Aggregate(enderecoPara, (current, destino) => current + (destino.Address + ","));

                string enderecoCC = string.Empty;
                enderecoCC = message.CC.Aggregate(enderecoPara, (current, destino) => current + (destino.Address + ","));
            }
            else
            {
                if (e.Cancelled)
                {
                    return;
                }

                MailMessage message = (MailMessage)e.UserState;


            }
        }
    }
}
