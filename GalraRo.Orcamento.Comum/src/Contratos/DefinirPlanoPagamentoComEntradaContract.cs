/*
 * Declares no members of its own, only OperacoesPlanoPagamentoBaseContract's.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirPlanoPagamentoComEntradaContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
