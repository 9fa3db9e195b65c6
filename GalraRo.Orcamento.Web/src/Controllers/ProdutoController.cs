/*
 * Serves the product search screens: one full page, several partial views and JSON endpoints. Each
 * action opens a ServiceContext for IProdutoService bound to UsuarioLogado, makes a single query
 * and hands the result to GetPartialViewResult or GetJsonResult from the base controller. Actions
 * with a leading underscore render fragments such as stock, reservations, aggregates, similar
 * products, customer and supplier orders, and search history. Several of them have a twin without
 * the underscore that returns the same paged query as JSON. Nothing is kept between requests,
 * because every action builds and disposes its own service context.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Security;
using GalraRo.Spring.Services;
using GalraRo.Web;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    /// <summary>
    /// Every action except _Pesquisar carries both VendedorAuthorize and Authorize, so those
    /// endpoints require an authenticated user who also passes the seller check.
    /// </summary>
    public class ProdutoController : GalraRo.Web.ControllerBase
    {
        /// <summary>
        /// Fills ViewBag for the search filter fragment before rendering it. The service context is
        /// disposed before the view renders, so the view sees only the lists already loaded into
        /// ViewBag.
        /// </summary>
        public PartialViewResult _Pesquisar()
        {
            using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
            {
                var listaDisponilidade = contexto.Service.ConsultarDisponibilidade();

                // A null list leaves DisponibilidadeBag unset rather than empty, so the view has
                // to cope with a missing entry.
                if (listaDisponilidade != null)
                    ViewBag.DisponibilidadeBag = listaDisponilidade;

                var sistemaTintometrico = contexto.Service.ConsultarSistemaTintometrico();
                if (sistemaTintometrico != null)
                {
                    // Prepends a placeholder with Codigo 0 and text Selecione, so a dropdown bound
                    // to this list opens on an entry that is not a real system. A service list of
                    // 3 systems becomes 4 entries. This changes the same list object the service
                    // returned.
                    sistemaTintometrico.Insert(0, new SistemaTintometricoContract()
                    {
                        Codigo = 0,
                        Descricao = "Selecione"
                    });

                    ViewBag.SistemaTintometrico = sistemaTintometrico;
                }
            }

            return PartialView("_Pesquisar");
        }


        [VendedorAuthorize]
        [Authorize]
        public ActionResult Pesquisar()
        {
            return View("Pesquisar");
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult Pesquisar(PesquisaProdutoContract pesquisaProdutoContract)
        {
            // Overwrites any OidUsuario posted by the browser with the logged-in user's id, so the
            // search always runs for the current session's user.
            pesquisaProdutoContract.OidUsuario = UsuarioLogado.OidUsuario;


            return GetJsonResult<PageMessage<ProdutoContract>>
            (
                () =>
                {
                    // The context is created inside the delegate and disposed as soon as
                    // PesquisarProdutos returns its page, before the result reaches the JSON
                    // helper's caller.
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.PesquisarProdutos(pesquisaProdutoContract);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        public ActionResult _ClassesProdutos()
        {
            // Loads every product class for the classes fragment, with no filter or paging
            // applied.
            return GetPartialViewResult<IList<ClasseContract>>
            (
                "_ClassesProdutos",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ListarTodasClasses();
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        public PartialViewResult _CompararProdutos()
        {
            // Renders the comparison fragment with no model, so any data it shows has to come from
            // other requests.
            return PartialView("_CompararProdutos");
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _Estoque(PesquisaEstoqueContract pesquisa)
        {
            // The posted PesquisaEstoqueContract is passed through unchanged, so its filter and
            // paging values come straight from the client.
            return GetPartialViewResult<PageMessage<EstoqueContract>>
            (
                "_Estoque",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarEstoque(pesquisa);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _Reservas(PesquisaProdutoContract pesquisa)
        {
            return GetPartialViewResult<PageMessage<ReservaProdutoContract>>
            (
                "_Reservas",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarReservasProduto(pesquisa);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _Agregados(string codigoProduto)
        {
            // The first page of aggregates is fixed at page 1 with 20 rows for the given product
            // code. ConsultarAgregados below takes the whole search contract from the client, so
            // it can ask for other pages, for example NumeroPagina 2.
            return GetPartialViewResult<PageMessage<ProdutoContract>>
            (
                "_Agregados",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))

                        return contexto.Service.ConsultarAgregados
                        (
                            new PesquisaProdutoContract()
                            {
                                Codigo = codigoProduto,
                                NumeroPagina = 1,
                                TamanhoPagina = 20
                            }
                        );
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult ConsultarAgregados(PesquisaProdutoContract pesquisaProdutoContract)
        {
            // This is the JSON twin of _Agregados. It makes the same service call, but every
            // field, including NumeroPagina and TamanhoPagina, comes from the posted contract.
            return GetJsonResult<PageMessage<ProdutoContract>>
            (
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarAgregados(pesquisaProdutoContract);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _Similares(string codigoProduto)
        {
            // Uses the same fixed first page as _Agregados (page 1, size 20), but queries similar
            // products. ConsultarSimilares below serves any page as JSON.
            return GetPartialViewResult<PageMessage<ProdutoContract>>
            (
                "_Similares",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarSimilares
                        (
                            new PesquisaProdutoContract()
                            {
                                Codigo = codigoProduto,
                                NumeroPagina = 1,
                                TamanhoPagina = 20
                            }
                        );
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult ConsultarSimilares(PesquisaProdutoContract pesquisaProdutoContract)
        {
            return GetJsonResult<PageMessage<ProdutoContract>>
            (
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarSimilares(pesquisaProdutoContract);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _PedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            // Customer-order query rendered as a fragment. ConsultarPedidoCliente below runs the
            // identical service call and returns JSON instead.
            return GetPartialViewResult<PageMessage<PedidoClienteContract>>
            (
                "_PedidoCliente",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarPedidoCliente(pesquisa);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            return GetJsonResult<PageMessage<PedidoClienteContract>>
            (
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarPedidoCliente(pesquisa);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _PedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa)
        {
            // Supplier orders have only this fragment action and no JSON counterpart in this
            // controller.
            return GetPartialViewResult<PageMessage<PedidoFornecedorContract>>
            (
                "_PedidoFornecedor",
                () =>
                {
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarPedidoFornecedor(pesquisa);
                }
            );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _HistoricoFiltro(int idFiltro)
        {
            return GetPartialViewResult<IList<HistoricoPesquisaContract>>
            (
                "_HistoricoFiltro",
                () =>
                {
                    // The history is looked up for the session's own OidUsuario, and only idFiltro
                    // comes from the request.
                    using (var contexto = new ServiceContext<IProdutoService>(UsuarioLogado))
                        return contexto.Service.ConsultarPesquisaProduto(UsuarioLogado.OidUsuario, idFiltro);
                }
            );
        }
    }

}
