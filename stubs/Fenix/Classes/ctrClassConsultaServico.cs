// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultaServico": the products sold out of stock, services and the like (section
// "produtosForaEstoque"), all or the one of a code (cFiltroCodigo).
using System.Linq;

namespace fenix
{
    public class ctrClassConsultaServico : ObjetoNegocio
    {
        public string cFiltroCodigo { get; set; }

        public string Consultar() => Listar(Dados.Linhas("produtosForaEstoque").Where(p => string.IsNullOrEmpty(cFiltroCodigo) || (string)p["codigo"] == cFiltroCodigo));
    }
}
