/*
 * Salesperson service. Authentication copies code, password and branch code into the unqualified
 * VendedorContract for the Vendedor rules, then builds an
 * Orcamento.Comum.Contratos.VendedorContract from the returned entity. The list methods query the
 * Vendedor repository, pass a null result through as null and map the rest with TransformHelper.
 */
using System;
using System.Collections.Generic;

using GalraRo.Core;
using GalraRo.Comum.Contratos;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Servicos
{
   [Serializable]
    public class VendedorService : IVendedorService
    {
        /// <summary>
        /// Only Codigo, SenhaVendedor and CodigoFilial of the input are used; its other fields are
        /// ignored.
        /// </summary>
        public Orcamento.Comum.Contratos.VendedorContract Autenticar(Orcamento.Comum.Contratos.VendedorContract vendedor)
        {
            var usuario = DomainBase<GalraRo.Dominio.Entidades.Vendedor, IVendedorRepository, IVendedorRules>.Rules.Autenticar(new VendedorContract { Codigo = vendedor.Codigo, SenhaVendedor = vendedor.SenhaVendedor, CodigoFilial = vendedor.CodigoFilial });

            // A salesperson without a branch gives a null Filial and OidFilial 0. A missing
            // UltimoPedido becomes 0. SenhaVendedor is the entity's stored value, not the one sent
            // in.
            return new Orcamento.Comum.Contratos.VendedorContract
            {
                Codigo = usuario.Codigo,
                CodigoFilial = usuario.CodigoFilial,
                Filial = usuario.Filial?.Nome,
                OidFilial = usuario.Filial?.Oid ?? 0,
                NomeVendedor = usuario.Nome,
                SenhaVendedor = usuario.SenhaVendedor,
                UltimoPedido = usuario.UltimoPedido ?? 0,
                FilialUltimoPedido = usuario.FilialUltimoPedido
            };
        }

        /// <summary>
        /// Listing by branch code. A null result from the repository stays null rather than
        /// becoming an empty list.
        /// </summary>
        public IList<VendedorContract> ListarPorFilial(string codigoFilial)
        {
            var vendedores = DomainBase<GalraRo.Dominio.Entidades.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarPorFilial(codigoFilial);

            if (vendedores == null)
                return null;

            return TransformHelper.TransformList<VendedorContract>(vendedores);
        }

        /// <summary>
        /// Takes no arguments, so the repository alone decides which salespeople are returned.
        /// </summary>
        public IList<VendedorContract> ListarVendedoresRelacionados()
        {
            var vendedores = DomainBase<GalraRo.Dominio.Entidades.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarVendedoresRelacionados();

            if (vendedores == null)
                return null;

            return TransformHelper.TransformList<VendedorContract>(vendedores);
        }

        /// <summary>
        /// Subordinates of a salesperson filtered by branch code. The method below passes only the
        /// salesperson code to its repository query.
        /// </summary>
        public IList<VendedorContract> ListarSubordinadosVendedorPorFilial(string codigoVendedor, string codigoFilial)
        {
            var vendedores = DomainBase<GalraRo.Dominio.Entidades.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarSubordinadosVendedorPorFilial(codigoVendedor, codigoFilial);

            if (vendedores == null)
                return null;

            return TransformHelper.TransformList<VendedorContract>(vendedores);
        }

        public IList<VendedorContract> ListarSubordinadosVendedor(string codigoVendedor)
        {
            var vendedores = DomainBase<GalraRo.Dominio.Entidades.Vendedor, IVendedorRepository, IVendedorRules>.Repository.ListarSubordinadosVendedor(codigoVendedor);

            if (vendedores == null)
                return null;

            return TransformHelper.TransformList<VendedorContract>(vendedores);
        }
    }
}
