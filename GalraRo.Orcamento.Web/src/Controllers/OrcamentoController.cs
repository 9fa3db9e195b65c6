/*
 * Web controller that forwards browser requests about a single quote (orcamento) to
 * IOrcamentoService, opening a ServiceContext from the logged-in user for each call. Index starts
 * a new quote and renders the full view. Most other actions receive the quote identifier string
 * and pass it on to the service unchanged. Results go back as JSON through GetJsonResult, as
 * partial views through GetPartialViewResult, or through ExecuteResult for calls that return
 * nothing. UsuarioLogado and VendedorLogado come from the base controller, and Index also writes
 * the quote's branch onto VendedorLogado.
 */
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Spring.Services;
using GalraRo.Web;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class OrcamentoController : ControllerBase
    {
        [VendedorAuthorize]
        [Authorize]
        public ActionResult Index()
        {
            // The user is checked before the seller, and both checks run before any service
            // context exists, so VendedorLogado.OidFilial is never read when VendedorLogado is
            // null.
            if (UsuarioLogado == null)
                return RedirectToRoute("autenticar");

            if (VendedorLogado == null)
                return RedirectToAction("Autenticar", "Vendedor");

            // The using block disposes the context when the return leaves it, so the service is
            // not used after View is built.
            using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
            {
                // The seller's branch and code are what the new quote is started from.
                OrcamentoContract orcamento = contexto.Service.IniciarOrcamento(VendedorLogado.OidFilial, VendedorLogado.Codigo);

                // Copies the quote's branch onto the VendedorLogado object that the base
                // controller holds, so later code reading VendedorLogado in this request sees it.
                VendedorLogado.FilialOrcamento = orcamento.FilialOrcamento;

                return View(orcamento);
            }  
        }

        [VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult TiposDocumento(string identificadorOrcamento, int codigoFormaPagamento)
        {
            // The context is created and disposed inside the delegate, so it lives only for that
            // single call made by GetJsonResult.
            return GetJsonResult(() =>
            {
                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    return contexto.Service.ListarTiposDocumento(identificadorOrcamento, codigoFormaPagamento);
                }
            });
        }

		[VendedorAuthorize]
        [Authorize]
        public ActionResult Parcelas(string identificadorOrcamento)
        {
			// Unlike the other JSON actions that change or list data, this one has no HttpPost
			// attribute, so it is not restricted to POST.
			return GetJsonResult(() => 
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					return contexto.Service.ObterParcelas(identificadorOrcamento);
				}
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult AtualizaFormaPagamento(String identificadorOrcamento, int codigoFormaPagamento, int? codigoTipoDocumento)
        {
			return GetJsonResult(() => 
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					// codigoTipoDocumento is passed as received, null included, and the service
					// decides what a missing document type means.
					return contexto.Service.AtualizarFormaPagamentoOrcamento(identificadorOrcamento, codigoFormaPagamento, codigoTipoDocumento);
				}
			});
        }

        [VendedorAuthorize]
        [Authorize]
        public ActionResult _FormaPagamento(string identificadorOrcamento, int? codigoFormaPagamento, int? codigoTipoDocumento)
        {
            // The model is built before GetPartialViewResult is called, so the service calls below
            // run outside that delegate and any exception they raise is not handled there.
            FormaPagamentoViewContract formaPagamentoContract = new FormaPagamentoViewContract();

            using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
            {
                formaPagamentoContract.Parcelas = contexto.Service.ObterParcelas(identificadorOrcamento);
                formaPagamentoContract.FormasPagamento = contexto.Service.ListarFormasPagamento(identificadorOrcamento);

                // Only a positive payment code selects a form and loads its document types; for
                // example null or 0 leaves CodigoFormaPagamento at its default and TiposDocumento
                // unset.
                if (codigoFormaPagamento.HasValue && codigoFormaPagamento.Value > 0)
                {
                    formaPagamentoContract.CodigoFormaPagamento = codigoFormaPagamento.Value;
                    formaPagamentoContract.TiposDocumento = contexto.Service.ListarTiposDocumento(identificadorOrcamento, codigoFormaPagamento.Value);
                }
            }

            // This needs no service call, so it runs after the context is disposed, and it uses
            // the same positive-only rule as the payment code.
            if (codigoTipoDocumento.HasValue && codigoTipoDocumento.Value > 0)
            {
                formaPagamentoContract.CodigoTipoDocumento = codigoTipoDocumento.Value;
            }

            // The delegate just hands back the model that was already filled in above.
            return GetPartialViewResult("_FormaPagamento", () => {
                return formaPagamentoContract;
            });
        }

        [VendedorAuthorize]
        [Authorize]
        public ActionResult _ItensOrcamento(String identificadorOrcamento)
        {
            // Here the service call runs inside the partial-view delegate, unlike _FormaPagamento.
            return GetPartialViewResult("_ItensOrcamento", () => {
                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    return contexto.Service.ObterItensOrcamento(identificadorOrcamento);
                }
            });
        }

        [VendedorAuthorize]
        [Authorize]
        public PartialViewResult _EditarItem()
        {
            // Renders the item editing partial with no model and no service call.
            return PartialView("_EditarItem");
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult IniciarOrcamento()
        {
			return GetJsonResult(() => 
			{
				// Unlike Index, this action does not redirect. A missing seller becomes an
				// exception thrown inside the JSON delegate, and UsuarioLogado is not checked
				// here.
				if(VendedorLogado == null)
					throw new Exception("Não foi possível obter o Vendedor.");

				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					// The seller's FilialOrcamento is not updated here, only in Index.
					return contexto.Service.IniciarOrcamento(VendedorLogado.OidFilial, VendedorLogado.Codigo);
				}
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult AtualizarCliente(string identificadorOrcamento, int codigoCliente)
        {
			// ExecuteResult is used because AtualizaClienteOrcamento returns nothing to send back.
			return ExecuteResult(() => 
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					contexto.Service.AtualizaClienteOrcamento(identificadorOrcamento, codigoCliente);
				}
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult AdicionarItens(String identificadorOrcamento, IList<ProdutoContract> produtos)
        {
            return GetJsonResult(() => 
            {
                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    // The product list bound from the request is passed through to the service
                    // as-is.
                    return contexto.Service.AdicionarItens(identificadorOrcamento, produtos);
                }
            });
        }

        [VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult EditarItem(String identificadorOrcamento, ItemOrcamentoContract item)
        {
            return GetJsonResult(() =>
            {
                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    return contexto.Service.EditarItemOrcamento(identificadorOrcamento, item);
                }
            });
        }

        [VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult ObterTotaisOrcamento(string identificadorOrcamento)
        {
            return GetJsonResult(() =>
            {
                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    return contexto.Service.ObterTotaisOrcamento(identificadorOrcamento);
                }
            });
        }

		[VendedorAuthorize]
        [Authorize]
        public ActionResult _FinalizarOrcamento(string identificadorOrcamento)
        {
			return GetPartialViewResult("_FinalizarOrcamento", () => 
			{
                // The result is assigned inside the using and returned after the context is
                // disposed.
                OrcamentoContract contrato;

                using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
                {
                    contrato = contexto.Service.ObterOrcamento(identificadorOrcamento);
                }

                return contrato;
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult Salvar(String identificadorOrcamento)
        {
			return GetJsonResult(() =>
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					// Only the identifier is set on the new contract; every other field keeps its
					// default, so the service is expected to load the stored quote by that
					// identifier.
					return contexto.Service.SalvarOrcamento(new OrcamentoContract { IdentificadorOrcamento = identificadorOrcamento });
				}
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult ExcluirItem(String identificadorOrcamento, ItemOrcamentoContract item)
        {
			// Removing a single item returns no payload, while ExcluirItens below sends the
			// service's result back as JSON.
			return ExecuteResult(() =>
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					contexto.Service.ExcluirItemOrcamento(identificadorOrcamento, item);
				}
			});
        }

		[VendedorAuthorize]
        [Authorize]
        [System.Web.Mvc.HttpPost]
        public ActionResult ExcluirItens(String identificadorOrcamento, IList<ItemOrcamentoContract> itens)
        {
			return GetJsonResult(() =>
			{
				using (ServiceContext<IOrcamentoService> contexto = new ServiceContext<IOrcamentoService>(UsuarioLogado))
				{
					return contexto.Service.ExcluirItensOrcamento(identificadorOrcamento, itens);
				}
			});
        }
    }
}
