/*
 * Offers only a paged Profissional listing driven by a filter contract, with no IRepositoryBase
 * operations.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{    
    [ObjectMap("ProfissionalRepository")]
    public interface IProfissionalRepository
    {
        PageMessage<Profissional> Listar(FiltrosListarProfissionaisContract filtros);
    }
}
