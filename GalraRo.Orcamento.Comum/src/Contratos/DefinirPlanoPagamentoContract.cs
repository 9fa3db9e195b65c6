/*
 * An empty subclass that exposes only the OperacoesPlanoPagamentoBaseContract properties.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirPlanoPagamentoContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
