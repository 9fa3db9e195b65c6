// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaSimilares": the products that may replace a product ("similares").
using System.Linq;

namespace fenix
{
    public class CtrClassConsultaSimilares : ObjetoNegocio
    {
        public string ConsultaSimilares(string codigoProduto)
        {
            var filial = CtrClassConsultaProdutos.FilialDoUsuario(Dados, Sessao);
            var similares = Dados.Linhas("similares").Where(s => (string)s["codpro"] == codigoProduto).Select(s => (string)s["codsimilar"]).ToList();
            return Listar(Dados.Linhas("produtos").Where(p => similares.Contains((string)p["codpro"]))
                .Select(p => CtrClassConsultaProdutos.ComQuantidade(Dados, p, filial)).ToList());
        }
    }
}
