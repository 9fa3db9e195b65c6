/*
 * A System.Net.WebClient subclass that applies a timeout, in milliseconds, to each WebRequest it
 * creates.
 */
using System;
using System.Net;

namespace GalraRo.Core.Net
{
    public class WebClient : System.Net.WebClient
    {
        public WebClient()
        {
        }

        public WebClient(int timeout)
        {
            Timeout = timeout;
        }

        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            // Zero, the default, leaves the request's own default timeout untouched.
            if (Timeout != 0)
                request.Timeout = Timeout;
            return request;
        }
    }
}
