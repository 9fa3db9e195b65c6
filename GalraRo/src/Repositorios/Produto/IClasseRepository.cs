/*
 * Repository contract for product Classe entities, listing them either all at once as an IList or
 * paged through a filter contract.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto;
using GalraRo.Produto.Contratos;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Produto
{
    [ObjectMap("ClasseRepository")]
    public interface IClasseRepository : IRepositoryBase<Classe>
    {
        IList<Classe> Listar();
        PageMessage<Classe> Listar(FiltrosListarClassesContract filtros);
    }
}
