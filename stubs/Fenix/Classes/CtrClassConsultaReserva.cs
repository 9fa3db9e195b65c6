// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaReserva": the reservations of a product at a branch: the customer orders
// ("pedidosCliente") not yet delivered, with the client's and salesperson's names. Its dates go as
// JSON dates (ISO), which its reader, GalraRo.Integracao.Fenix RepositoryBase (Newtonsoft's defaults), reads.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaReserva : ObjetoNegocio
    {
        public string ConsultaReserva(string codigoProduto, string codigoFilial)
        {
            return Listar(Dados.Linhas("pedidosCliente")
                .Where(p => (string)p["codpro"] == codigoProduto && (string.IsNullOrEmpty(codigoFilial) || (string)p["filial"] == codigoFilial))
                .Select(p => new JObject
                {
                    ["numped"] = p["numped"],
                    ["filial"] = p["filial"],
                    ["filialRetirada"] = p["filialretirada"],
                    ["codclie"] = p["codclie"],
                    ["nomecliente"] = Dados.Linhas("clientes").FirstOrDefault(c => (int)c["codigo"] == (int)p["codclie"])?["razsoc"],
                    ["nomevendedor"] = Dados.Linhas("vendedores").FirstOrDefault(v => (string)v["codigo"] == (string)p["vendedor"])?["nome"],
                    ["dtpedido"] = Data(p["dtpedido"]),
                    ["dtprevent"] = Data(p["dtprevent"]),
                    ["situacaoPedido"] = p["sitven"],
                    ["quantreservada"] = p["naoentr"]
                }));
        }
    }
}
