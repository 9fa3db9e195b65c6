/*
 * Operations on atendimentos: a paged listing by filter, a single lookup, an update of the read
 * flag, saving, and activity lookup by description. ObjectMap tags the interface with a service
 * name. Unlike IClienteService, it carries no WCF contract attributes.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;

namespace GalraRo.Cliente.Servicos
{
    [ObjectMap("Cliente.Servicos.AtendimentoService")]
    public interface IAtendimentoService
    {
        PageMessage<Contratos.Atendimento.AtendimentoContract> Listar(Contratos.Atendimento.FiltrosListarAtendimentoContract filtros);

        /// <summary>
        /// Sets or clears the read flag of one atendimento, identified by its code.
        /// </summary>
        void DefinirLeitura(int codigoAtendimento, bool lido);

        Contratos.Atendimento.AtendimentoContract Obter(int codigo);

        void Salvar(Contratos.Atendimento.SalvarAtendimentoContract contract);

        IList<Contratos.Atendimento.AtividadeContract> ListarAtividadesPorDescricao(string descricao);
    }
}
