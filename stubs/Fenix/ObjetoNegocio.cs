// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". The common base
// of the business objects that ConstrutorFenix makes by class name: connection, log folder, session,
// return type and the paging of JSON lists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public abstract class ObjetoNegocio : ObjetoFenix
    {
        private string _stringConexao;
        private string _tipoRetornoDados;
        private bool _filho;

        /// <summary>Rows per page of a list; 0 takes the size set on ConfiguracaoFenix.</summary>
        public int nTamanhoDaPagina { get; set; }

        /// <summary>Page of a list, counted from 1; 0 lists every row.</summary>
        public int nNumeroDaPagina { get; set; }

        protected SessaoFenix Sessao { get; private set; }

        protected DadosFenix Dados
        {
            get
            {
                if (string.IsNullOrEmpty(_stringConexao))
                    throw Falha("Conexão com o banco de dados não definida.", "Dados");

                return DadosFenix.Abrir(_stringConexao);
            }
        }

        public bool DefinirStringConexao(string stringConexao)
        {
            _stringConexao = stringConexao;
            return true;
        }

        public bool DefinirPastaLog(string pastaLog)
        {
            PastaLog = pastaLog;
            return true;
        }

        public bool DefinirTipoRetornoDados(string tipoRetornoDados)
        {
            _tipoRetornoDados = tipoRetornoDados;
            return true;
        }

        /// <summary>Binds the object to an open session (the user logged in).</summary>
        public virtual bool Inicializar(int idSessao)
        {
            Sessao = SistemaFenix.ObterSessao(idSessao);
            if (Sessao == null)
                throw Falha(string.Format("A sessão {0} não está aberta.", idSessao), "Inicializar");

            return true;
        }

        /// <summary>
        /// Answers rows as a JSON array, one page of them when a page is asked for; every row
        /// carries the total number of rows ("totalrecords"). No rows: an object made by its class
        /// name (a query, a list of the database) answers an empty string, which GalraRo.Integracao.Fenix reads as "no
        /// record found"; a sub-object (Filho: a quote's items, parcels...) answers an empty array,
        /// which its readers take as a list with none (a new quote's items).
        /// </summary>
        protected string Listar(IEnumerable<JObject> linhas)
        {
            var tipo = _tipoRetornoDados ?? ConfiguracaoFenix.TipoRetornoDados;
            if (!string.IsNullOrEmpty(tipo) && !string.Equals(tipo, "JSON", StringComparison.OrdinalIgnoreCase))
                throw Falha(string.Format("Tipo de retorno de dados não suportado: {0}.", tipo), "Listar");

            var todas = linhas.ToList();
            var tamanho = nTamanhoDaPagina > 0 ? nTamanhoDaPagina : ConfiguracaoFenix.TamanhoPagina;
            var pagina = tamanho > 0 && nNumeroDaPagina > 0 ? todas.Skip((nNumeroDaPagina - 1) * tamanho).Take(tamanho) : todas;

            var resposta = new JArray();
            foreach (var linha in pagina)
            {
                var copia = (JObject)linha.DeepClone();
                copia["totalrecords"] = todas.Count;
                resposta.Add(copia);
            }

            return resposta.Count == 0 && !_filho ? "" : resposta.ToString(Formatting.None);
        }

        /// <summary>
        /// A sub-object of this one (the quote's oItens, oCliente...), on the same database and session.
        /// </summary>
        protected T Filho<T>(T filho) where T : ObjetoNegocio
        {
            ObjetoNegocio objeto = filho;
            objeto._stringConexao = _stringConexao;
            objeto.Sessao = Sessao;
            objeto._filho = true;
            return filho;
        }

        /// <summary>A date of the rows, written "dd/MM/yyyy" as Fenix answers dates.</summary>
        protected static DateTime Data(JToken valor) => DateTime.ParseExact((string)valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>Whether a text holds a part, in any case; an empty part (no filter) is held by every text.</summary>
        protected static bool Contem(string valor, string parte) => string.IsNullOrEmpty(parte) || (valor ?? "").IndexOf(parte, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The digits of a CPF/CNPJ (or any code), without its punctuation.</summary>
        protected static string Digitos(string valor) => Regex.Replace(valor ?? "", @"\D", "");

        /// <summary>The row of "cidades" of a city's name and state.</summary>
        protected JObject Cidade(string nome, string uf) => Dados.Linhas("cidades").FirstOrDefault(c => (string)c["nome"] == nome && (string)c["uf"] == uf);
    }
}
