/*
 * Holds Codigo, Nome and Observacao, plus a selecionado flag that is false until set.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AutorizadoContract : GalraRo.Core.ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Observacao { get; set; }
        public bool selecionado { get; set; }
    }
}
