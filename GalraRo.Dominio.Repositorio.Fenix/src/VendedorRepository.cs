/*
 * Queries salesperson records through the Fenix integration, each method opening an InvokeContext
 * on the current FenixSession for a named class and disposing it when done. Inside a context the
 * filters are cleared, the given codes are added as filters, and BuscarLista runs the search. List
 * results become an IList, or null when no result comes back, while Listar returns a paged
 * PageMessage.
 */
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data.NHibernate;
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using System.Linq;
using GalraRo.Data.Pagging;
using Spring.Caching;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class VendedorRepository : RepositoryBase<Entidades.Vendedor>, IVendedorRepository
    {
        /// <summary>
        /// Class names passed to each InvokeContext; the related-seller query uses its own class.
        /// </summary>
        private const string VendedorClasse = "Vendedor";
        private const string VendedorRelacionadoClasse = "VendedorRelacionado";

        /// <summary>
        /// Lista vendedores por filil
        /// </summary>
        public IList<Entidades.Vendedor> ListarPorFilial(string codigoFilial)
        {
            using (var d = new InvokeContext(FenixSession.GetCurrent(), VendedorClasse))
            {
                var result = d.List<Entidades.Vendedor>((o, c) =>
                {
                    // Clearing first means only the filters added in this call restrict the
                    // search.
                    o.LimparFiltro();
                    o.AdicionarFiltro(o.oEnum.Enum_CodigoFilial(), codigoFilial);
                    return o.BuscarLista();
                });
                // A null result gives a null return rather than an empty list.
                return result?.Entities.ToList();
            }
        }

        /// <summary>
        /// The cache key is a constant string, so every call is served from the same cache entry.
        /// </summary>
        [CacheResult("ListarVendedoresRelacionadosCache", "'ListarVendedoresRelacionados'")]
        public IList<Entidades.Vendedor> ListarVendedoresRelacionados()
        {
            using (var d = new InvokeContext(FenixSession.GetCurrent(), VendedorRelacionadoClasse))
            {
                var result = d.List<Entidades.Vendedor>((o, c) =>
                {
                    return o.BuscarLista();
                });
                return result?.Entities.ToList();
            }
        }

        /// <summary>
        /// Método responsavel por efetuar a pesquisa paginada
        /// </summary>
        public PageMessage<Entidades.Vendedor> Listar(FiltrosListarVendedoresContract filtros)
        {
            using (var d = new InvokeContext(FenixSession.GetCurrent(), VendedorClasse))
            {
                // Filters are set through separate calls before the paged List call, which then
                // searches with them.
                d.Call(i => i.LimparFiltro());

                // Empty code and name are skipped, so with both empty no filter restricts the
                // page.
                if (!string.IsNullOrEmpty(filtros.Codigo))
                {
                    d.Call(i => i.AdicionarFiltro(i.oEnum.Enum_CodigoVendedor(), filtros.Codigo));
                }

                if (!string.IsNullOrEmpty(filtros.Nome))
                {
                    d.Call(i => i.AdicionarFiltro(i.oEnum.Enum_NomeVendedor(), filtros.Nome));
                }

                // Page size and page number come straight from filtros, and the page is returned
                // as is, without the null check the other methods use.
                return d.List<Entidades.Vendedor>((o, c) => o.BuscarLista(), filtros.TamanhoPagina, filtros.NumeroPagina);
            }
        }

        public IList<Entidades.Vendedor> ListarSubordinadosVendedorPorFilial(string codigoVendedor, object codigoFilial)
        {
            using (var d = new InvokeContext(FenixSession.GetCurrent(), VendedorClasse))
            {
                var result = d.List<Entidades.Vendedor>((o, c) =>
                {
                    o.LimparFiltro();

                    // The branch filter is always added, even when codigoFilial is null.
                    o.AdicionarFiltro(o.oEnum.Enum_CodigoFilial(), codigoFilial);

                    // Without a manager code the search covers every seller of the branch.
                    if (!string.IsNullOrEmpty(codigoVendedor))
                        o.AdicionarFiltro(o.oEnum.Enum_CodigoVendedorGerente(), codigoVendedor);

                    return o.BuscarLista();
                });
                return result?.Entities.ToList();
            }
        }

        /// <summary>
        /// Pesquisa vendedores com codigo do vendedor do gerente
        /// </summary>
        public IList<Entidades.Vendedor> ListarSubordinadosVendedor(string codigoVendedor)
        {
            using (var d = new InvokeContext(FenixSession.GetCurrent(), VendedorClasse))
            {
                var result = d.List<Entidades.Vendedor>((o, c) =>
                {
                    o.LimparFiltro();

                    // With an empty manager code no filter is added, so the search runs
                    // unrestricted.
                    if (!string.IsNullOrEmpty(codigoVendedor))
                        o.AdicionarFiltro(o.oEnum.Enum_CodigoVendedorGerente(), codigoVendedor);

                    return o.BuscarLista();
                });
                return result?.Entities.ToList();
            }
        }
    }
}
