/*
 * Quote status text and code; both properties are virtual, so a subclass can override them.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class SituacaoOrcamentoContract : ContractBase
    {
        public virtual string Descricao { get; set; }

        public virtual string Situacao { get; set; }
    }
}
