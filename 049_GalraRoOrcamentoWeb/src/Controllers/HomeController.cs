using System.Web.Mvc;
using GalraRo.Security.Infra.Entidades;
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
