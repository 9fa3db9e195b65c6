// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaAgregados": the products sold together with a product ("agregados"), with the
// price and unit they take there.
using System.Linq;

namespace fenix
{
    public class CtrClassConsultaAgregados : ObjetoNegocio
    {
        public string ConsultaAgregados(string codigoProduto)
        {
            var filial = CtrClassConsultaProdutos.FilialDoUsuario(Dados, Sessao);
            return Listar(Dados.Linhas("agregados").Where(a => (string)a["codpro"] == codigoProduto)
                .Select(a => new { a, p = Dados.Linhas("produtos").FirstOrDefault(p => (string)p["codpro"] == (string)a["codagregado"]) })
                .Where(x => x.p != null)
                .Select(x =>
                {
                    var linha = CtrClassConsultaProdutos.ComQuantidade(Dados, x.p, filial);
                    linha["preco"] = x.a["preco"];
                    linha["und"] = x.a["und"];
                    return linha;
                }).ToList());
        }
    }
}
