/*
 * Reason contract whose DescricaoCombo joins Codigo and Nome with a hyphen; for example, "07" and
 * "X" give "07-X".
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class MotivoContract : ContractBase
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public string DescricaoCombo { get => Codigo + "-" + Nome; }
    }
}
