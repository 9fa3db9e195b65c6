/*
 * Adds no members and reuses every OperacoesPlanoPagamentoBaseContract property.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirDocumentoEntradaContract : OperacoesPlanoPagamentoBaseContract
    {
    }
}
