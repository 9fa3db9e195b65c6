/*
 * Extracts connection details from the installation settings held in ConfiguracoesInstalacao, a
 * PowerShell object tree whose nested properties are read by name. Each helper walks a fixed
 * property path, such as monitorWMS then apiRest then endereco. It then splits the address text
 * into host, port, protocol or subdomain, returning null or empty values when a section is absent.
 */
using SelsaTro.Comum;
using System;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    /// <summary>
    /// Lógica interna para TelaPadraoPage.xam.
    /// </summary>
    public partial class TelaPadraoPage : Page
    {
        string ObterHostApiWms()
        {
            // The null-conditional chain yields null when monitorWMS or apiRest is missing or is
            // not a PSObject. The method then returns null rather than an empty host.
            var endereco = ((ConfiguracoesInstalacao
                .Properties["monitorWMS"]?
                .Value as PSObject)?
                .Properties["apiRest"]?
                .Value as PSObject)?
                .Properties["endereco"]
                .Value as string;
            if (endereco == null)
            {
                return null;
            }
            return endereco.Pipe(enderecoCompleto => {
                Regex reg = new Regex("^http://([0-9a-zA-Z._-]*):([0-9]+)");
                return reg.Match(enderecoCompleto).Groups[1].Value;
            });
        }

        string ObterPortaApiWms()
        {
            var endereco = ((ConfiguracoesInstalacao
                .Properties["monitorWMS"]?
                .Value as PSObject)?
                .Properties["apiRest"]?
                .Value as PSObject)?
                .Properties["endereco"]
                .Value as string;
            if (endereco == null)
            {
                return null;
            }
            return endereco.Pipe(enderecoCompleto => {
                Regex reg = new Regex("^http://([0-9a-zA-Z._-]*):([0-9]+)");
                // Same parse as ObterHostApiWms, but taking group 2, the digits after the colon.
                return reg.Match(enderecoCompleto).Groups[2].Value;
            });
        }

        string ObterHostEnterpriseWms()
        {
            // Reads apiEnterprise instead of apiRest under monitorWMS. The host is then parsed the
            // same way as for the REST API.
            var endereco = ((ConfiguracoesInstalacao
                .Properties["monitorWMS"]?
                .Value as PSObject)?
                .Properties["apiEnterprise"]?
                .Value as PSObject)?
                .Properties["endereco"]
                .Value as string;
            if (endereco == null)
            {
                return null;
            }
            return endereco.Pipe(enderecoCompleto => {
                Regex reg = new Regex("^http://([0-9a-zA-Z._-]*):([0-9]+)");
                return reg.Match(enderecoCompleto).Groups[1].Value;
            });
        }

        (bool protocoloHttps, string host, string porta) ObterDadosEnderecoMonitorFreteRapido()
        {
            var endereco = (ConfiguracoesInstalacao
            .Properties["monitorFreteRapido"]
            ?.Value as PSObject)
            ?.Properties["enderecoApi"]
            .Value as string;
            // A missing section or empty address gives https false with an empty host and port,
            // the same tuple a parse failure returns.
            if (string.IsNullOrEmpty(endereco))
            {
                return (
                    protocoloHttps: false,
                    host: "",
                    porta: "");
            }

            try
            {
                var usaProtocoloHttps = endereco.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase);

                var dados = endereco.Substring(usaProtocoloHttps ? 8 : 7, endereco.Length - (usaProtocoloHttps ? 8 : 7));
                var host = dados.Split(':')[0];
                // The host is the text before the first colon and the port is the text after it,
                // up to any second colon. Without a colon, the index 1 access throws and the catch
                // returns the empty tuple.
                var porta = dados.Split(':')[1];

                return (
                    protocoloHttps: usaProtocoloHttps,
                    host: host,
                    porta: porta);
            }
            catch (Exception)
            {
                return (
                    protocoloHttps: false,
                    host: "",
                    porta: "");
            }
            
        }

        string ObterSubdominioOrcamentoWeb()
        {
            var endereco = (ConfiguracoesInstalacao
            .Properties["orcamentoWebLoadBalancerAWS"]
            ?.Value as PSObject)
            ?.Properties["enderecoDnsOrcamentoWeb"]?
            .Value as string;

            try
            {
                // Keeps everything after the first dot, so "orc.example.com" gives "example.com".
                // With no dot, IndexOf is -1 and the whole address is returned. A missing address
                // reaches the NullReferenceException catch and gives an empty string.
                return endereco.Substring(endereco.IndexOf(".") + 1, endereco.Length - endereco.IndexOf(".") - 1);
            }
            catch (ArgumentOutOfRangeException)
            {
                return "";
            }
            catch (NullReferenceException)
            {
                return "";
            }
        }

        /// <summary>
        /// Finds the backend entry under api-gateway whose nome property equals the argument. First
        /// throws when no entry matches, and because the chain has no null checks, a missing
        /// section throws as well.
        /// </summary>
        private PSObject ObterBackendPorNome(string nome)
            => ((ConfiguracoesInstalacao
                .Properties["api-gateway"]
                .Value as PSObject)
                .Properties["backends"]
                .Value as object[])
                .First(x => ((x as PSObject).Properties["nome"].Value as string) == nome)
                as PSObject;

    }
}
