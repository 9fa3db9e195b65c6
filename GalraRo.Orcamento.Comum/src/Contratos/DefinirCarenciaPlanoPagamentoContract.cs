/*
 * An empty subclass that exposes only the inherited OperacoesPlanoPagamentoBaseContract
 * properties.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirCarenciaPlanoPagamentoContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
