/*
 * Operation type contract with a string Codigo and a separate integer Oid, plus hierarchy mask and
 * number strings and an AceitaLancamento flag.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class TipoOperacaoContract : ContractBase
    {
        public bool AceitaLancamento { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string HierarquiaMascara { get; set; }
        public string HierarquiaNumero { get; set; }
        public string Nome { get; set; }
        public int Oid { get; set; }
    }
}
