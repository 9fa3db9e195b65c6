// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "Vendedor": the salespeople of the database; EfetuarLogin finds the one of the password given (or
// DefinirValor the one of a code, as the quote's oVendedor) and the object is read.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Vendedor : ObjetoNegocio
    {
        private JObject _vendedor;

        public bool LimparPropriedades()
        {
            _vendedor = null;
            return true;
        }

        public bool EfetuarLogin(string senha)
        {
            _vendedor = Dados.Linhas("vendedores").FirstOrDefault(v => (string)v["senha"] == senha);
            return _vendedor != null || Recusar("Senha do vendedor inválida.");
        }

        public bool DefinirValor(string codigo)
        {
            _vendedor = Dados.Linhas("vendedores").FirstOrDefault(v => (string)v["codigo"] == codigo);
            return _vendedor != null || Recusar(string.Format("Vendedor {0} não encontrado.", codigo));
        }

        public string ObterCodigo() => (string)_vendedor?["codigo"];

        /// <summary>Code of the salesperson's branch.</summary>
        public string ObterFilial() => (string)_vendedor?["filial"];

        public string ObterNome() => (string)_vendedor?["nome"];

        public int? ObterUltimoPedido() => (int?)_vendedor?["ultimoPedido"];

        public string ObterFilialUltimoPedido() => (string)_vendedor?["filialUltimoPedido"];
    }
}
