/*
 * Adds nothing to the inherited OperacoesPlanoPagamentoBaseContract properties.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirValorEntradaPlanoPagamentoContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
