/*
 * Serves the supplier search: a fragment to embed, a full page, and a POST action that runs the
 * search and returns the result as JSON.
 */
using System.Web.Mvc;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Spring.Services;
using GalraRo.Web;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class FornecedorController : ControllerBase
    {
        public PartialViewResult _Pesquisar()
        {

            return PartialView("_Pesquisar");
        }

        [Authorize]
        public ActionResult Pesquisar()
        {
            return View("Pesquisar");
        }

        [HttpPost]
        public ActionResult Pesquisar(PesquisaFornecedorContract pesquisaFornecedorContract)
        {
            return GetJsonResult(() =>
            {
                // Supplier search is served by IProdutoService. The context is opened with the
                // logged-in user and disposed when the lambda returns.
                using (var service = new ServiceContext<IProdutoService>(UsuarioLogado))
	            {
		            return service.Service.PesquisarFornecedor(pesquisaFornecedorContract);
	            }
            }
            );
        }
    }
}
