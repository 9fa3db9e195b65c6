/*
 * Extends IRepositoryBase for Vendedor with lookups by code, pessoa number, senha and name, with
 * checks and lists on gerente and subordinate relations, with filial-scoped lists and with a paged
 * filtered listing.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Vendedor;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Vendedor
{
    [ObjectMap("VendedorRepository")]
    public interface IVendedorRepository : IRepositoryBase<Entidades.Vendedor.Vendedor>
    {
        bool GerenteVendedor(string codigoGerente, string codigoVendedor);

        PageMessage<Entidades.Vendedor.Vendedor> Listar(FiltrosListarVendedoresContract filtros);

        IList<Entidades.Vendedor.Vendedor> ListarPorFilial(string codigoFilial);

        IList<Entidades.Vendedor.Vendedor> ListarPorNome(string nome);

        IList<Entidades.Vendedor.Vendedor> ListarSubordinadosVendedor(string codigoVendedor);

        /// <summary>
        /// codigoFilial is typed object here, unlike the string codigoFilial of ListarPorFilial, so
        /// any value compiles.
        /// </summary>
        IList<Entidades.Vendedor.Vendedor> ListarSubordinadosVendedorPorFilial(string codigoVendedor, object codigoFilial);

        IList<Entidades.Vendedor.Vendedor> ListarVendedoresRelacionados();

        /// <summary>
        /// The Obter overloads differ only in parameter type, so a call like Obter(5) binds to the
        /// double codigoPessoa overload, because int converts implicitly to double but not to
        /// string.
        /// </summary>
        Entidades.Vendedor.Vendedor Obter(string codigo);

        Entidades.Vendedor.Vendedor Obter(double codigoPessoa);

        string ObterEmailPrincipal(string codigoVendedor);

        Entidades.Vendedor.Vendedor ObterPorSenha(string senha);

        bool Gerente(string codigoVendedor);
    }
}
