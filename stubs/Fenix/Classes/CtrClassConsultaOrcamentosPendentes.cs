// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaOrcamentosPendentes": the customer orders of a product not yet delivered
// ("pedidosCliente"), at a branch or at every branch, with the client's names.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaOrcamentosPendentes : ObjetoNegocio
    {
        public string ConsultaOrcamentos(string codigoProduto, string codigoFilial)
        {
            return Listar(Dados.Linhas("pedidosCliente")
                .Where(p => (string)p["codpro"] == codigoProduto && (string.IsNullOrEmpty(codigoFilial) || (string)p["filial"] == codigoFilial))
                .Select(p =>
                {
                    var cliente = Dados.Linhas("clientes").FirstOrDefault(c => (int)c["codigo"] == (int)p["codclie"]);
                    var linha = (JObject)p.DeepClone();
                    linha["nome"] = cliente?["sigla"];
                    linha["razaocli"] = cliente?["razsoc"];
                    return linha;
                }).ToList());
        }
    }
}
