// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaEstoque": a product's stock per branch ("estoques"), with the product's
// description, the quantity available (stock less reserved) and the quantity ordered from suppliers
// ("pedidosFornecedor"); one branch, or every branch when lRetornaTodasAsFiliais is set.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaEstoque : ObjetoNegocio
    {
        public string cFiltroCodigoFilial { get; set; }
        public string cFiltroCodigoProduto { get; set; }
        public bool lRetornaTodasAsFiliais { get; set; }

        public string Consultar()
        {
            var produto = Dados.Linhas("produtos").FirstOrDefault(p => (string)p["codpro"] == cFiltroCodigoProduto);
            var pedidos = Dados.Linhas("pedidosFornecedor");

            return Listar(Dados.Linhas("estoques")
                .Where(e => (string)e["codpro"] == cFiltroCodigoProduto && (lRetornaTodasAsFiliais || string.IsNullOrEmpty(cFiltroCodigoFilial) || (string)e["filial"] == cFiltroCodigoFilial))
                .Select(e =>
                {
                    var linha = (JObject)e.DeepClone();
                    linha["desc"] = produto?["descr"];
                    linha["quantidadedisponivel"] = (double)e["quant"] - (double)e["qtdereserv"];
                    linha["qtdeped"] = pedidos.Where(p => (string)p["codpro"] == (string)e["codpro"] && (string)p["filial"] == (string)e["filial"]).Sum(p => (double)p["naoentr"]);
                    return linha;
                }).ToList());
        }
    }
}
