/*
 * Search history kept per user and per search type. GravarPesquisa stores a filter string,
 * ConsultarPesquisaProduto returns the saved entries as a List, and AtualizaPesquisaProduto
 * targets one entry by its id. Base operations come from IRepositoryBase.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("HistoricoPesquisaRepository")]
    public interface IHistoricoPesquisaRepository:IRepositoryBase<HistoricoPesquisa>
    {
        void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro);
        void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro);
        List<HistoricoPesquisa> ConsultarPesquisaProduto(int oidUsuario, int tipoPesquisa);
    }
}
