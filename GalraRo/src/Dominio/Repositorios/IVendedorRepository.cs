/*
 * Declares lookups of Vendedor entities: by branch, related salespeople, a filtered paged list,
 * and subordinates of one salesperson, with or without a branch.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Comum.Contratos;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("VendedorRepository")]
    public interface IVendedorRepository
    {
        IList<Entidades.Vendedor> ListarPorFilial(string codigoFilial);
        IList<Entidades.Vendedor> ListarVendedoresRelacionados();
        /// <summary>
        /// Returns one page of results, filtered by the contract.
        /// </summary>
        PageMessage<Entidades.Vendedor> Listar(FiltrosListarVendedoresContract filtros);
        /// <summary>
        /// Here the branch code is typed object, unlike the string codes used elsewhere.
        /// </summary>
        IList<Entidades.Vendedor> ListarSubordinadosVendedorPorFilial(string codigoVendedor, object codigoFilial);
        /// <summary>
        /// Takes no branch argument, unlike the previous method.
        /// </summary>
        IList<Entidades.Vendedor> ListarSubordinadosVendedor(string codigoVendedor);
    }
}
