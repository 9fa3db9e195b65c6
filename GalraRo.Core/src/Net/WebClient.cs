/*
 * Extends the framework WebClient with a timeout in milliseconds that is applied to each request
 * as it is created.
 */
using System;
using System.Net;

namespace GalraRo.Core.Net
{
    public class WebClient : System.Net.WebClient
    {
        public WebClient()
        { }

        public WebClient(int timeout)
        {
            Timeout = timeout;
        }

        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            // A value of zero leaves the request's default timeout in place.
            if (Timeout != 0)
                result.Timeout = Timeout;
            return result;
        }
    }
}
