// A small working replacement of Microsoft.Owin's OwinContext written for GalraRo: the OWIN
// environment of a request and the remote address read from it (what GalraRo.Web WebHelper calls).
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public class OwinContext
    {
        public OwinContext(IDictionary<string, object> environment)
        {
            Environment = environment;
            Request = new OwinRequest(environment);
        }

        public IDictionary<string, object> Environment { get; }

        public OwinRequest Request { get; }
    }

    public class OwinRequest
    {
        private readonly IDictionary<string, object> _environment;

        public OwinRequest(IDictionary<string, object> environment)
        {
            _environment = environment;
        }

        /// <summary>The OWIN key "server.RemoteIpAddress".</summary>
        public string RemoteIpAddress =>
            _environment != null && _environment.TryGetValue("server.RemoteIpAddress", out var valor) ? valor as string : null;
    }
}
