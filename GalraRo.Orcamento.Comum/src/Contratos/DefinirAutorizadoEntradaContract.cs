/*
 * Carries an IdentificadorOrcamento, a Senha, an Observacao and an int CodigoAutorizado that reads
 * 0 when unset.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirAutorizadoEntradaContract : GalraRo.Core.ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public string Senha { get; set; }
        public string Observacao { get; set; }
        public int CodigoAutorizado { get; set; }
    }
}
