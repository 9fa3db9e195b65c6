/*
 * Reads the salespeople, professionals and lot-controlled products tied to an Orcamento, each
 * through an InvokeContext opened on that Orcamento. The two list methods share one pattern. They
 * check that the OID is not DBNull, read an item count, and then fetch each item by index and copy
 * its fields into domain objects. They return null instead of an empty list when there is nothing
 * to read. The product method instead hands paging to the context's List call.
 */
using System;
using System.Collections.Generic;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Data.Pagging;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    /// <summary>
    /// Repositorio de Orcamento
    /// </summary>
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Listar os vendedores que estão associados as filiais do orcamento
        /// </summary>
        /// <param name="orcamento"></param>
        /// <returns></returns>
        public IList<GalraRo.Dominio.Entidades.Vendedor> ListarVendedores(Entidades.Orcamento.Orcamento orcamento)
        {
            // The using block disposes the context on every exit path, including both early
            // returns.
            using(var ctx = new InvokeContext(orcamento))
            {
                // A DBNull OID skips all reads, so the method falls through to return null.
                if (!(ctx.Read(i => i.ObterOID()) is DBNull))
                {
                    // The count is read once, and the loop then asks for indices 0 through count
                    // minus one; for example, a count of 3 reads items 0, 1 and 2.
                    int totalEncontrado = ctx.Read(i => i.ObterVendedores().Count);
                    // A zero count also ends in null, so callers must check for null rather than
                    // for an empty list.
                    if (totalEncontrado != 0)
                    {
                        var lista = new List<GalraRo.Dominio.Entidades.Vendedor>();
                        for (int index = 0; index < totalEncontrado; index++)
                        {
                            //Recuperar o vendedor
                            dynamic vendedor = ctx.Read(i => i.ObterVendedor(index), r => r);
                            // Each field is read from the item just fetched by passing it as the
                            // second selector.
                            lista.Add(new GalraRo.Dominio.Entidades.Vendedor
                            {
                                Codigo = ctx.Read(f => f.CODIGO, i => vendedor),
                                CodigoFilial = ctx.Read(f => f.CODFILIAL, i => vendedor),
                                Nome = ctx.Read(f => f.NOME, i => vendedor),
                                UltimoPedido = ctx.Read(f => f.ULTPEDIDO, i => vendedor),
                                FilialUltimoPedido = ctx.Read(f => f.FILIAL, i => vendedor)
                            });
                        }
                        return lista;
                    }
                }
                // Reached both when the OID is DBNull and when the count is zero.
                return null;
            }
        }

        /// <summary>
        /// Listar os profissionais associados a um Orcamento
        /// </summary>
        /// <param name="orcamento"></param>
        /// <returns></returns>
        public IList<Profissional> ListarProfissionais(Entidades.Orcamento.Orcamento orcamento)
        {
            using(var ctx = new InvokeContext(orcamento))
            {
                // Same guard as in ListarVendedores: a DBNull OID returns null.
                if (!(ctx.Read(i => i.ObterOID()) is DBNull))
                {
                    int totalEncontrado = ctx.Read(i => i.ObterProfissionaisRelacionados().Count);

                    if (totalEncontrado != 0)
                    {
                        var listaProfissionais = new List<Profissional>();
                        for (int index = 0; index < totalEncontrado; index++)
                        {
                            //Recuperar os dados do profissional
                            dynamic profissional = ctx.Read(i => i.ObterProfissional(index), r => r);

                            // Codigo comes from MATRICULA while Identificador comes from CODIGO,
                            // so the two names do not match one to one.
                            listaProfissionais.Add(
                            new Profissional
                            {
                                Codigo = ctx.Read(f => f.MATRICULA, i => profissional),
                                Identificador = ctx.Read(f => f.CODIGO, i => profissional),
                                Nome = ctx.Read(f => f.NOME, i => profissional),
                                Externo = ctx.Read(f => f.PROEXTERNO, i => profissional)

                            });
                        }
                        return listaProfissionais;
                    }
                }

                // Null here covers both a DBNull OID and an empty relation.
                return null;

            }
        }

        /// <summary>
        /// Listar os produtos com lote do orcamento
        /// </summary>
        /// <param name="orcamento"></param>
        /// <param name="filtros"></param>
        /// <returns></returns>
        public PageMessage<ProdutoControleLote> ListarProdutosControleLote(Entidades.Orcamento.Orcamento orcamento, FiltrosListarProdutosControleLoteContract filtros)
        {
            using (var ctx = new InvokeContext(orcamento))
            {
                // Unlike the methods above, there is no OID check here. Page size and page number
                // come straight from filtros.
                return ctx.List<ProdutoControleLote>(
                          (o, c) => o.ObterListaProdutosComLote(),
                        filtros.TamanhoPagina, filtros.NumeroPagina, true);
            }
        }
    }
}
