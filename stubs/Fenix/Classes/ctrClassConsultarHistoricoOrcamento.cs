// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarHistoricoOrcamento": the history of a saved quote (its inclusion, changes and
// releases, as OrcamentoVenda records them), by the quote's number and, when given, its branch.
using System.Linq;

namespace fenix
{
    public class ctrClassConsultarHistoricoOrcamento : ObjetoNegocio
    {
        public int nNumeroPedido { get; set; }
        public string cFiltroFilialPedido { get; set; }
        public string cSenhaVendedor { get; set; }

        public string Consultar()
        {
            var orcamento = OrcamentoVenda.Gravados.FirstOrDefault(o => o.ObterNumeroPedido() == nNumeroPedido
                && (string.IsNullOrEmpty(cFiltroFilialPedido) || o.oFilial.ObterCodigo() == cFiltroFilialPedido));
            return orcamento == null ? null : Listar(orcamento.Historico);
        }
    }
}
