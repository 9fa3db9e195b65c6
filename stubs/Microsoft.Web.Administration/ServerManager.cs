// A plain stand-in for the host program IIS (Microsoft.Web.Administration), written for GalraRo.
// Sites and application pools are read from a small XML file named by the appSetting
// "Microsoft.Web.Administration.Configuracao" (or the environment variable IIS_CONFIGURACAO):
//   <iis>
//     <site name="GalraRo" state="Started" />
//     <applicationPool name="GalraRo" state="Stopped" />
//   </iis>
// Start/Stop change the element's state and save the file.
using System;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager
    {
        public const string ChaveConfiguracao = "Microsoft.Web.Administration.Configuracao";

        public ServerManager()
        {
            var arquivo = ConfigurationManager.AppSettings[ChaveConfiguracao] ?? Environment.GetEnvironmentVariable("IIS_CONFIGURACAO");
            if (string.IsNullOrEmpty(arquivo))
                throw new InvalidOperationException($"IIS: configure o appSetting '{ChaveConfiguracao}' ou a variavel IIS_CONFIGURACAO.");
            var documento = XDocument.Load(arquivo);
            Sites = new ColecaoIis<Site>(documento, arquivo, "site", e => new Site(e));
            ApplicationPools = new ColecaoIis<ApplicationPool>(documento, arquivo, "applicationPool", e => new ApplicationPool(e));
        }

        public ColecaoIis<Site> Sites { get; }

        public ColecaoIis<ApplicationPool> ApplicationPools { get; }
    }

    /// <summary>Sites or application pools by name; an unknown name gives null.</summary>
    public class ColecaoIis<T> where T : ElementoIis
    {
        private readonly XDocument _documento;
        private readonly string _arquivo;
        private readonly string _elemento;
        private readonly Func<XElement, T> _criar;

        internal ColecaoIis(XDocument documento, string arquivo, string elemento, Func<XElement, T> criar)
        {
            _documento = documento;
            _arquivo = arquivo;
            _elemento = elemento;
            _criar = criar;
        }

        public T this[string name]
        {
            get
            {
                var e = _documento.Root.Elements(_elemento).FirstOrDefault(x => (string)x.Attribute("name") == name);
                if (e == null) return null;
                var item = _criar(e);
                item.Salvar = () => _documento.Save(_arquivo);
                return item;
            }
        }
    }

    public abstract class ElementoIis
    {
        private readonly XElement _elemento;
        internal Action Salvar;

        protected ElementoIis(XElement elemento)
        {
            _elemento = elemento;
        }

        public void Start() => MudarEstado("Started");

        public void Stop() => MudarEstado("Stopped");

        private void MudarEstado(string estado)
        {
            _elemento.SetAttributeValue("state", estado);
            Salvar();
        }
    }

    public class Site : ElementoIis
    {
        internal Site(XElement elemento) : base(elemento) { }
    }

    public class ApplicationPool : ElementoIis
    {
        internal ApplicationPool(XElement elemento) : base(elemento) { }
    }
}
