// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaEstoqueDepositos": the quantity a branch's deposit holds of a product ("estoques").
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaEstoqueDepositos : ObjetoNegocio
    {
        public string ConsultaEstoque(string codigoProduto, string codigoFilial)
        {
            return Listar(Dados.Linhas("estoques")
                .Where(e => (string)e["codpro"] == codigoProduto && (string)e["filial"] == codigoFilial)
                .Select(e => new JObject { ["filial"] = e["filial"], ["quantidade"] = e["quant"] }));
        }
    }
}
