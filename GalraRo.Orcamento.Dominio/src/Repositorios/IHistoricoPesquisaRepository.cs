/*
 * Extends IRepositoryBase for HistoricoPesquisa with calls keyed by user oid and search type: one
 * records a filter string, one updates an entry by its filter id, and one lists the saved entries.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("HistoricoPesquisaRepository")]
    public interface IHistoricoPesquisaRepository : IRepositoryBase<HistoricoPesquisa>
    {
        void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro);

        void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro);

        List<HistoricoPesquisa> ConsultarPesquisaProduto(int oidUsuario, int tipoPesquisa);
    }
}
