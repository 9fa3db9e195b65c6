// A small working replacement of Spring.NET's ContextRegistry and its config section handlers,
// written for GalraRo: the context comes from the application's <spring><context> section, whose
// <resource uri="config://spring/objects"/> entries name the sections holding the <objects>.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Spring.Context.Support
{
    /// <summary>
    /// Guarda o contexto da aplicação, criado na primeira leitura a partir da configuração.
    /// </summary>
    public static class ContextRegistry
    {
        private static IApplicationContext _contexto;
        private static readonly object _trava = new object();

        public static IApplicationContext GetContext()
        {
            lock (_trava)
            {
                if (_contexto == null)
                    _contexto = new ContextoXml(LerRecursos());

                return _contexto;
            }
        }

        /// <summary>
        /// Um contexto descartado sai do registro; a próxima leitura lê a configuração de novo.
        /// </summary>
        internal static void Remover(IApplicationContext contexto)
        {
            lock (_trava)
                if (_contexto == contexto)
                    _contexto = null;
        }

        private static IEnumerable<XmlElement> LerRecursos()
        {
            var secao = ConfigurationManager.GetSection("spring/context") as XmlElement;
            if (secao == null)
                throw new ConfigurationErrorsException("Seção de configuração 'spring/context' não encontrada.");

            var objetos = new List<XmlElement>();
            foreach (var recurso in ContextoXml.Filhos(secao, "resource"))
            {
                var uri = recurso.GetAttribute("uri");
                if (!uri.StartsWith("config://", StringComparison.OrdinalIgnoreCase))
                    throw new ConfigurationErrorsException("Recurso do Spring não suportado: " + uri);

                var nomeSecao = uri.Substring("config://".Length);
                var no = ConfigurationManager.GetSection(nomeSecao) as XmlElement;
                if (no == null)
                    throw new ConfigurationErrorsException("Seção de configuração '" + nomeSecao + "' não encontrada.");
                objetos.Add(no);
            }
            return objetos;
        }
    }

    /// <summary>
    /// Tratador da seção spring/context: entrega o XML da seção.
    /// </summary>
    public class ContextHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    /// <summary>
    /// Tratador da seção spring/objects: entrega o XML da seção.
    /// </summary>
    public class DefaultSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }
}
