// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaPedidoFornecedor": the purchase orders of a product not yet received
// ("pedidosFornecedor"), at a branch or at every branch, with the supplier's name.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaPedidoFornecedor : ObjetoNegocio
    {
        public string ConsultaPedidoFornecedor(string codigoProduto, string codigoFilial)
        {
            return Listar(Dados.Linhas("pedidosFornecedor")
                .Where(p => (string)p["codpro"] == codigoProduto && (string.IsNullOrEmpty(codigoFilial) || (string)p["filial"] == codigoFilial))
                .Select(p =>
                {
                    var linha = (JObject)p.DeepClone();
                    linha["nome"] = Dados.Linhas("fornecedores").FirstOrDefault(f => (int)f["codfor"] == (int)p["codfor"])?["nome"];
                    return linha;
                }).ToList());
        }
    }
}
