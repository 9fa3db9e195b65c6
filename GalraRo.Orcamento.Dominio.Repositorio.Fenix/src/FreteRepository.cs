/*
 * Lists a budget's freight entries from Fenix one page at a time. A context is opened on the
 * budget, and the remote freight-by-load list query runs through it with the filter's page size
 * and page number.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Data.Pagging;
using GalraRo.Dominio;
using GalraRo.Dominio.Repositorio;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class FreteRepository : RepositoryBase, IFreteRepository
    {
        public PageMessage<GalraRo.Orcamento.Dominio.Entidades.Frete> Listar(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, FiltrosListarFretesContract filtros)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Only the paging values are taken from filtros, so no other filter reaches this
                // query.
                Func<dynamic, FenixContext, String> dynQueryFretes = (o, c) => o.ObterListaFretePorCarga();
                return context.List<GalraRo.Orcamento.Dominio.Entidades.Frete>(dynQueryFretes, filtros.TamanhoPagina, filtros.NumeroPagina, true);
            }
        }
    }
}
