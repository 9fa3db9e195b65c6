/*
 * Serves the client search screen and the per-client panels: credit file, credits, credit limit,
 * financial file, open quotes, follow-up and open documents. Each POST action binds the request
 * into a search contract and opens a ServiceContext over IClienteService for the logged-in user.
 * It then calls one service method inside a lambda. GetJsonResult or GetPartialViewResult runs
 * that lambda and turns its return value into JSON or into the named partial view. Every action
 * here carries both the user Authorize attribute and VendedorAuthorize, so it also needs a seller
 * in session.
 */
using System.Web.Mvc;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Spring.Services;
using GalraRo.Web;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class ClienteController : ControllerBase
    {
        /// <summary>
        /// Returns only the search fragment, for embedding in another page; the GET Pesquisar below
        /// returns the full page.
        /// </summary>
        [Authorize]
        [VendedorAuthorize]
        public PartialViewResult _Pesquisar()
        {

            return PartialView("_Pesquisar");
        }
        [Authorize]
        [VendedorAuthorize]
        public ActionResult Pesquisar()
        {
            return View("Pesquisar");
        }


        /// <summary>
        /// This overload shares the name Pesquisar with the GET page, and HttpPost makes MVC select
        /// it for submitted searches.
        /// </summary>
        [HttpPost]
        [VendedorAuthorize]
        [Authorize]
        public ActionResult Pesquisar(PesquisaClienteContract model)
        {
            // The using block disposes the service context as soon as the lambda returns the
            // search result.
            return GetJsonResult(() =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.PesquisarClientes(model);
                }
            });
        }

        [HttpPost]
        [VendedorAuthorize]
        [Authorize]
        public ActionResult _FichaCrediario(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // The lambda's return value is what GetPartialViewResult renders with the
            // _FichaCrediario view; the other panel actions below follow the same pattern with
            // their own view and service method.
            return GetPartialViewResult("_FichaCrediario", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarFichaCrediario(pesquisa);
                }
            });
        }

        [Authorize]
        [HttpPost]
        [VendedorAuthorize]
        public ActionResult _Credito(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return GetPartialViewResult("_Credito", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarCreditos(pesquisa);
                }
            }
            );
        }

        [VendedorAuthorize]
        [HttpPost]
        [Authorize]
        public ActionResult _LimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return GetPartialViewResult("_LimiteCredito", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarLimiteCredito(pesquisa);
                }
            }
           );
        }

        [HttpPost]
        [VendedorAuthorize]
        [Authorize]
        public ActionResult _FichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return GetPartialViewResult("_FichaFinanceira", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarFichaFinanceira(pesquisa);
                }
            }
             );
        }

        [Authorize]
        [HttpPost]
        [VendedorAuthorize]
        public ActionResult _OrcamentoAberto(PesquisaOrcamentoAbertoContract pesquisaOrcamentoAbertoContract)
        {
            return GetPartialViewResult("_OrcamentoAberto", () =>
            {

                // VendedorAuthorize has already required a seller in session, so this is the
                // seller's branch code rather than the "Não Informada" fallback.
                var codigoFilial = CodigoFilialVendedor;

                // The branch and the date range are overwritten on the server, so any posted
                // values for them are ignored. The search always covers the seller's branch over
                // the last 90 days; a call made at noon searches from noon 90 days earlier up to
                // the moment of the call.
                pesquisaOrcamentoAbertoContract.CodigoFilial = codigoFilial;
                pesquisaOrcamentoAbertoContract.DataInicial = System.DateTime.Now.AddDays(-90);
                pesquisaOrcamentoAbertoContract.DataFinal = System.DateTime.Now;
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarOrcamentosEmAberto(pesquisaOrcamentoAbertoContract);
                }
            }
             );
        }

        [Authorize]
        [VendedorAuthorize]
        [HttpPost]
        public ActionResult _Acompanhamento(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return GetPartialViewResult("_Acompanhamento", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.ConsultarAcompanhamento(pesquisa);
                }
            }
             );
        }

        [VendedorAuthorize]
        [Authorize]
        [HttpPost]
        public ActionResult _DocumentoAberto(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            return GetPartialViewResult("_DocumentoAberto", () =>
            {
                using (var service = new ServiceContext<IClienteService>(UsuarioLogado))
                {
                    return service.Service.PesquisarDocumentos(pesquisa);
                }
            }
           );
        }
    }
}
