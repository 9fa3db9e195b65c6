/*
 * Builds the parts of a quote email to the client: subject, body, sender, copy lists, recipients
 * and the name of the attached PDF. Each text first comes from a parameter read with
 * Parametro.Obter and falls back to an entry of a .resx file beside the executing assembly.
 * Placeholders in subject and body are replaced from a variable dictionary built from resource
 * entries whose keys start with "[", each entry's value naming a property read by reflection on
 * this object. Resources, variables and attachments are built once and cached, while the other
 * public properties are recomputed on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Text;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.IO;
using GalraRo.Core.Reflection;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Fornecedor;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Empresa;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class EmailCliente
    {
        /// <summary>
        /// Orcamento must be set before use: Destinatarios, ObterEmailsCopia and
        /// ObterNomeArquivoPrincipal dereference it and its Cliente or Vendedor with no null check.
        /// </summary>
        public EmailCliente(Orcamento orcamento)
        {
            Orcamento = orcamento;
        }

        IList<AnexoEmail> _anexos;
        Dictionary<string, string> _recursos;
        Dictionary<string, string> _variaveis;

        public IList<AnexoEmail> Anexos => ObterAnexos();
        public string Assunto => ObterAssunto();
        public string Copia => ObterEmailsCopia();
        public string CopiaOculta => ObterEmailsCopiaOculta();
        public DateTime DataHoraAtual => DateTime.Now;
        public IList<string> Destinatarios => Orcamento.Cliente.ListarEmails();
        public string Remetente => ObterRemetente();
        public string Mensagem => ObterMensagem();
        /// <summary>
        /// With the list ObterAnexos builds, this returns the generated PDF name, since that single
        /// entry is flagged as principal.
        /// </summary>
        public string NomeArquivoAnexoPrincipal => Anexos?.Any(a => a.Principal) == true ? Anexos.First(a => a.Principal).NomeArquivo : null;
        public Orcamento Orcamento { get; set; }

        /// <summary>
        /// CodeBase is a URI, so LocalPath turns it into a file path; the .resx is looked up under
        /// Recursos/Venda/Orcamento in the assembly's folder.
        /// </summary>
        string CaminhoArquivoRecursos => Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "Recursos", "Venda", "Orcamento", "EmailOrcamentoClienteResource.resx");
        Dictionary<string, string> Recursos => _recursos ?? (_recursos = ResourceHelper.GerResourceValues(CaminhoArquivoRecursos));
        /// <summary>
        /// Computed on first read only, so later changes to Orcamento do not show in the replaced
        /// placeholders.
        /// </summary>
        Dictionary<string, string> Variaveis => _variaveis ?? (_variaveis = SubstituirValoresVariaveis());

        IList<AnexoEmail> ObterAnexos()
        {
            if (_anexos != null) return _anexos;

            _anexos = new List<AnexoEmail>()
            {
                new AnexoEmail() { NomeArquivo = ObterNomeArquivoPrincipal(), Principal = true, Anexado = true }
            };

            return _anexos;
        }

        public string ObterAssunto()
        {
            string layout = Parametro.Obter("EMAIL_ORC_PADRAO_ASSUNTO");

            // A non-empty parameter wins; otherwise the resource entry with the same key is used;
            // null when neither exists. Placeholders are replaced in both cases.
            return string.IsNullOrEmpty(layout) ? (Recursos == null || !Recursos.Any(r => r.Key == "EMAIL_ORC_PADRAO_ASSUNTO") ? null : Recursos.First(r => r.Key == "EMAIL_ORC_PADRAO_ASSUNTO").Value.ReplaceVariables(Variaveis)) : layout.ReplaceVariables(Variaveis);
        }

        public string ObterRemetente()
        {
            string endereco = Parametro.Obter("EMAIL_ORC_ENDERECO_REMETENTE");

            // A configured address overrides everything; otherwise the branch is reloaded by code
            // and its first e-mail communication is used, else null.
            if (!string.IsNullOrEmpty(endereco)) return endereco;

            if (Orcamento != null && Orcamento.Filial != null)
            {
                Filial filial = Filial.Repository.ObterFilial(Orcamento.Filial.Codigo);

                if (filial != null && filial.Comunicacao != null && filial.Comunicacao.Count > 0)
                {
                    Comunicacao com = filial.Comunicacao.FirstOrDefault(i => i.Tipo == TipoComunicacao.EmailComunicacao);

                    if (com != null) return com.Valor;
                }
            }

            return null;
        }

        public string ObterEmailsCopia()
        {
            StringBuilder sb = new StringBuilder();
            string prefixo = string.Empty;

            // Example: seller e-mail "a@x" and parameter "b@y" give "a@x,b@y"; with only the
            // parameter there is no leading comma; with neither the result is an empty string, not
            // null.
            string email = Vendedor.Vendedor.Repository.ObterEmailPrincipal(Orcamento.Vendedor.Codigo);
            string copia = Parametro.Obter("EMAIL_ORC_ENDERECO_DESTINATARIO_COM_COPIA");

            if (!string.IsNullOrEmpty(email)) { sb.Append(string.Format("{0}{1}", prefixo, email)); prefixo = ","; }
            if (!string.IsNullOrEmpty(copia)) sb.Append(string.Format("{0}{1}", prefixo, copia));

            return sb.ToString();
        }

        public string ObterEmailsCopiaOculta() => Parametro.Obter("EMAIL_ORC_ENDERECO_DESTINATARIO_COM_COPIA_OCULTA");

        public string ObterMensagem()
        {
            string layout = Parametro.Obter("EMAIL_ORC_PADRAO_MENSAGEM");

            if (!string.IsNullOrEmpty(layout))
            {
                return layout.ReplaceVariables(Variaveis);
            }

            // Same fallback as the subject: parameter, then resource entry, then null.
            return Recursos != null && Recursos.Any(r => r.Key == "EMAIL_ORC_PADRAO_MENSAGEM") ? Recursos.First(r => r.Key == "EMAIL_ORC_PADRAO_MENSAGEM").Value.ReplaceVariables(Variaveis) : null;
        }

        string ObterNomeArquivoPrincipal()
        {
            string nome = Parametro.Obter("EMAIL_ORC_NOME_INICIAL_ARQUIVO_ANEXO");

            nome = string.IsNullOrEmpty(nome) ? (Recursos == null || !Recursos.Any(r => r.Key == "EMAIL_ORC_NOME_INICIAL_ARQUIVO_ANEXO") ? null : Recursos.First(r => r.Key == "EMAIL_ORC_NOME_INICIAL_ARQUIVO_ANEXO").Value) : nome;

            // Example: prefix "Orc_" and number 123 give "Orc_123.pdf"; a null prefix formats as
            // empty, giving "123.pdf".
            return string.Format("{0}{1}.pdf", nome, Orcamento.Numero);
        }

        Dictionary<string, string> SubstituirValoresVariaveis()
        {
            if (Recursos == null || !Recursos.Any()) return null;

            Dictionary<string, string> variaveis = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> item in Recursos)
            {
                // Only keys starting with "[" are placeholders; other resource entries are plain
                // texts such as the default subject.
                if (!item.Key.StartsWith("[")) continue;

                // The entry's value is a property path resolved against this EmailCliente; a null
                // result becomes an empty string, so the placeholder is still replaced.
                variaveis.Add(item.Key, PropertyHelper.GetPropertyValue(this, item.Value)?.ToString() ?? string.Empty);
            }

            return variaveis;
        }
    }
}
