/*
 * Builds and sends a single mail message over SMTP. The constructor creates the client with SSL on
 * and network delivery. The property setters check addresses and fill in the message, and Send
 * checks the required fields before sending. EmailGatewayExtensions wraps each setter in a method
 * that returns the gateway, so a message can be built as a chain such as
 * New(host).From(a).To(b).Subject(s).Body(t).Send(). Dispose releases the client and the message,
 * including any attachments.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;
using System.Text;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Validators;

namespace GalraRo.Web
{
    public class EmailGateway : IDisposable
    {
        /// <summary>
        /// There is one message per gateway, and the address setters add to its lists, so repeated
        /// calls add more recipients.
        /// </summary>
        private readonly MailMessage _mailMessage;
        private readonly SmtpClient _smtpClient;

        public EmailGateway(string host, int? port)
        {
            // A null, zero or negative port falls back to the client's default port.
            _smtpClient = port.HasValue && port.Value > 0 ?
                new SmtpClient(host, port.Value) :
                new SmtpClient(host);

            // SSL starts on. Turning it off through EnableSsl or Ssl(false) is what enables the
            // retry in Send.
            _smtpClient.EnableSsl = true;
            _smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            _mailMessage = new MailMessage();
        }

        public EmailGateway(string host) : this(host, null)
        {
        }

        public string Bcc
        {
            get
            {
                // MailAddressCollection.ToString joins the addresses with ", ".
                return _mailMessage.Bcc.ToString();
            }
            set
            {
                // Empty values are ignored, so a chain can pass optional lists.
                if (string.IsNullOrEmpty(value)) return;
                ValidateEmails(value);
                // Add accepts a comma-separated string, so one value can add several addresses.
                _mailMessage.Bcc.Add(value);
            }
        }

        public string Body
        {
            get
            {
                return _mailMessage.Body;
            }
            set
            {
                _mailMessage.Body = value;
            }
        }

        public string CC
        {
            get
            {
                return _mailMessage.CC.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                ValidateEmails(value);
                _mailMessage.CC.Add(value);
            }
        }

        public bool EnableSsl
        {
            get
            {
                return _smtpClient.EnableSsl;
            }
            set
            {
                _smtpClient.EnableSsl = value;
            }
        }

        public string From
        {
            get
            {
                // Requires From to have been set first.
                return _mailMessage.From.Address;
            }
            set
            {
                // ValidateEmails skips empty input, so an empty value is rejected here by the
                // MailAddress constructor instead.
                ValidateEmails(value);
                _mailMessage.From = new MailAddress(value);
            }
        }

        public bool IsBodyHtml
        {
            get
            {
                return _mailMessage.IsBodyHtml;
            }
            set
            {
                _mailMessage.IsBodyHtml = value;
            }
        }

        public string Subject
        {
            get
            {
                return _mailMessage.Subject;
            }
            set
            {
                _mailMessage.Subject = value;
            }
        }

        public string To
        {
            get
            {
                return _mailMessage.To.ToString();
            }
            set
            {
                ValidateEmails(value);
                // Each call adds to the recipients already present.
                _mailMessage.To.Add(value);
            }
        }

        public void Dispose()
        {
            _smtpClient?.Dispose();
            _mailMessage?.Dispose();
        }

        public void AddAttachment(string fileName, byte[] bytes)
        {
            // The MemoryStream wraps the array without copying it. The attachment owns the stream
            // until the message is disposed, so the bytes must stay unchanged until Send.
            var memoryStream = new System.IO.MemoryStream(bytes);
            _mailMessage.Attachments.Add(new Attachment(memoryStream, fileName));
        }

        /// <summary>
        /// These static factories mirror the constructors and serve as the start of a fluent chain.
        /// </summary>
        public static EmailGateway New(string host, int port)
        {
            return new EmailGateway(host, port);
        }

        public static EmailGateway New(string host)
        {
            return new EmailGateway(host);
        }

        public void Send()
        {
            // Validation runs before any network work and reports every missing field in one
            // DomainLayerException.
            Validate();
            try
            {
                _smtpClient.Send(_mailMessage);
            }
            catch when (!_smtpClient.EnableSsl)
            {
                // Reached only when a send with SSL off has failed: SSL is switched on and the
                // send is tried once more. An error from that retry propagates, and SSL stays on
                // afterwards. When SSL was already on, the first error propagates unchanged.
                _smtpClient.EnableSsl = !_smtpClient.EnableSsl;
                _smtpClient.Send(_mailMessage);
            }
        }

        public void SetCredentials(string userName, string password)
        {
            // Both a name and a password are needed; otherwise the client keeps its current
            // credential settings.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)) return;
            _smtpClient.UseDefaultCredentials = false;
            _smtpClient.Credentials = new NetworkCredential(userName, password);
        }

        private void Validate()
        {
            var messageErrors = new StringBuilder();
            if (_mailMessage.From == null) messageErrors.AppendLine("Informe o remetente");
            if (_mailMessage.To.Count == 0) messageErrors.AppendLine("Informe o(s) destinatário(s)");
            if (string.IsNullOrEmpty(_mailMessage.Subject)) messageErrors.AppendLine("Informe o assunto");
            if (string.IsNullOrEmpty(_mailMessage.Body)) messageErrors.AppendLine("Informe a mensagem");

            // Each missing field becomes one line of the message, and the controllers'
            // HandleException turns those line breaks into <br>.
            if (messageErrors.Length > 0) throw new DomainLayerException(messageErrors.ToString());
        }

        private void ValidateEmails(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            var emails = value.Split(',');
            if (emails.Length == 0) return;

            var messageErrors = new StringBuilder();
            foreach (var email in emails)
                if (!EmailValidator.Validate(email))
                    messageErrors.AppendLine(string.Format("O e-mail {0} é inválido", email));
            if (messageErrors.Length > 0) 
                throw new DomainLayerException(messageErrors.ToString());
        }
    }

    /// <summary>
    /// Fluent wrappers: each one sets one property of the gateway and returns the same gateway.
    /// </summary>
    public static class EmailGatewayExtensions
    {
        public static EmailGateway Attach(this EmailGateway emailGateway, string fileName, byte[] bytes)
        {
            emailGateway.AddAttachment(fileName, bytes);
            return emailGateway;
        }

        public static EmailGateway Bcc(this EmailGateway emailGateway, string bcc)
        {
            emailGateway.Bcc = bcc;
            return emailGateway;
        }

        public static EmailGateway BccList(this EmailGateway emailGateway, IList<string> bccList)
        {
            if (bccList != null)
            {
                // The list is joined into one comma-separated string, so the Bcc setter checks and
                // adds all entries in one pass.
                var value = bccList.Join(",", true);
                emailGateway.Bcc = value;
            }
            return emailGateway;
        }

        public static EmailGateway Body(this EmailGateway emailGateway, string body)
        {
            emailGateway.Body = body;
            return emailGateway;
        }

        public static EmailGateway CC(this EmailGateway emailGateway, string cc)
        {
            emailGateway.CC = cc;
            return emailGateway;
        }

        public static EmailGateway CCList(this EmailGateway emailGateway, IList<string> ccList)
        {
            if (ccList != null)
            {
                var value = ccList.Join(",", true);
                emailGateway.CC = value;
            }
            return emailGateway;
        }

        public static EmailGateway Credentials(this EmailGateway emailGateway, string userName, string password)
        {
            // An empty password leaves the gateway unchanged, the same as the check SetCredentials
            // already makes.
            if (string.IsNullOrEmpty(password)) return emailGateway;
            emailGateway.SetCredentials(userName, password);
            return emailGateway;
        }

        public static EmailGateway From(this EmailGateway emailGateway, string from)
        {
            emailGateway.From = from;
            return emailGateway;
        }

        public static EmailGateway Html(this EmailGateway emailGateway, string html)
        {
            // This sets both the flag and the body. A later Body() call replaces the HTML but
            // leaves IsBodyHtml true.
            emailGateway.IsBodyHtml = true;
            emailGateway.Body = html;
            return emailGateway;
        }

        public static EmailGateway Ssl(this EmailGateway emailGateway, bool ssl = true)
        {
            // Ssl() with no argument switches SSL on.
            emailGateway.EnableSsl = ssl;
            return emailGateway;
        }

        public static EmailGateway Subject(this EmailGateway emailGateway, string subject)
        {
            emailGateway.Subject = subject;
            return emailGateway;
        }

        public static EmailGateway To(this EmailGateway emailGateway, string addresses)
        {
            emailGateway.To = addresses;
            return emailGateway;
        }
    }
}
