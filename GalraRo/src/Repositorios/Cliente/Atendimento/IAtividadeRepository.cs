/*
 * Declares Atividade storage: the IRepositoryBase members, plus ListarPorDescricao, which returns
 * a plain IList for a description string instead of a paged PageMessage.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente.Atendimento;
using System.Collections.Generic;
using GalraRo.Data;

namespace GalraRo.Repositorios.Cliente.Atendimento
{
    [ObjectMap("Cliente.Atendimento.AtividadeRepository")]
    public interface IAtividadeRepository : IRepositoryBase<Atividade>
    {
        IList<Entidades.Cliente.Atendimento.Atividade> ListarPorDescricao(string descricao);
    }
}
