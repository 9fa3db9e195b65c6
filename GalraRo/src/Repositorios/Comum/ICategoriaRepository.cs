/*
 * Declares Categoria storage plus ListarDescendentes, which returns the categories for an int
 * classificacaoCliente.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("CategoriaRepository")]
    public interface ICategoriaRepository : IRepositoryBase<Categoria>
    {
        IList<Categoria> ListarDescendentes(int classificacaoCliente);
    }
}
