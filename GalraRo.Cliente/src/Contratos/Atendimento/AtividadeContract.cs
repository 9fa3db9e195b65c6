/*
 * Activity lookup item with a string code, as returned by ListarAtividadesPorDescricao.
 */
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos.Atendimento
{
    public class AtividadeContract : ContractBase
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
