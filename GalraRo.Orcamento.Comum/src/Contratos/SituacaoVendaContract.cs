/*
 * Sale status as a string code and description.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class SituacaoVendaContract : ContractBase
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
