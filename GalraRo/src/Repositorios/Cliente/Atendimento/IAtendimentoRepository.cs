/*
 * Declares Atendimento storage: the IRepositoryBase members, plus Listar, which returns a
 * PageMessage page of records filtered by a FiltrosListarAtendimentoContract.
 */
using GalraRo.Cliente.Contratos.Atendimento;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente.Atendimento;

namespace GalraRo.Repositorios.Cliente.Atendimento
{
    [ObjectMap("Cliente.Atendimento.AtendimentoRepository")]
    public interface IAtendimentoRepository : IRepositoryBase<GalraRo.Entidades.Cliente.Atendimento.Atendimento>
    {
        PageMessage<Entidades.Cliente.Atendimento.Atendimento> Listar(FiltrosListarAtendimentoContract filtros);
    }
}
