/*
 * An empty subclass that carries only the inherited OperacoesPlanoPagamentoBaseContract
 * properties.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirParcelaPlanoPagamentoContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
