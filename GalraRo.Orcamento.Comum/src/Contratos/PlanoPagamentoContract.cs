/*
 * A ContractBase subclass whose Codigo is a string, unlike ContaPortadoraContract's int Codigo.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class PlanoPagamentoContract : GalraRo.Core.ContractBase
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
