/*
 * Repository contract for a user's search history, keyed by user OID and an int search type:
 * record a filter string, list entries, or update one by filter id.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Produto
{
    [ObjectMap("HistoricoPesquisaRepository")]
    public interface IHistoricoPesquisaRepository : IRepositoryBase<HistoricoPesquisa>
    {
        void GravarPesquisa(int oidUsuario, int tipoPesquisa, string filtro);
        IList<HistoricoPesquisa> Listar(int oidUsuario, int tipoPesquisa);
        void AtualizaPesquisaProduto(int oidUsuario, int tipoPesquisa, int idFiltro);
    }
}
