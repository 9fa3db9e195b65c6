/*
 * Renders the home page for an authorized request and issues a redirect to the login route when
 * UsuarioLogado is null.
 */
using System.Web.Mvc;
using GalraRo.Web;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class HomeController : ControllerBase
    {
        [Authorize]
        public ActionResult Index()
        {
            if (UsuarioLogado == null)
            {
                Response.Redirect("/Autenticar");
            }
            return View();
        }
    }
}
