// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ProdutoTinta": a paint product (section "produtosTinta", with the heading of the colours' second
// code column, "legenda") and the colours it can be tinted in, those of the tinting system (section
// "coresTinta"), searched by code and name.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ProdutoTinta : ObjetoNegocio
    {
        private JObject _produto;

        public bool DefinirValor(string codigoProduto)
        {
            _produto = Dados.Linhas("produtosTinta").FirstOrDefault(p => (string)p["codpro"] == codigoProduto);
            return _produto != null || Recusar(string.Format("Produto {0} não é uma tinta.", codigoProduto));
        }

        public string ObterLegendaColunaAuxililarCor() => (string)_produto?["legenda"];

        /// <summary>The colours whose code starts with the code given and whose name holds the name given (either may be empty).</summary>
        public string ConsultarCor(string codigoCor, string descricaoCor)
        {
            return Listar(Dados.Linhas("coresTinta")
                .Where(c => _produto != null && (string.IsNullOrEmpty(codigoCor) || ((string)c["codigoExterno"]).StartsWith(codigoCor, StringComparison.OrdinalIgnoreCase))
                    && Contem((string)c["descricao"], descricaoCor))
                .Select(c => new JObject { ["codcomponente"] = c["codigoExterno"], ["nomecomponente"] = c["descricao"], ["codcomponenteexterno"] = c["codigoExterno"], ["inativo"] = false }));
        }
    }
}
