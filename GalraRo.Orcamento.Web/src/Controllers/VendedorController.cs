/*
 * Handles a salesperson sign-in layered on top of an already logged-in user, keeping the result in
 * the controller's VendedorLogado property. The GET Autenticar shows the sign-in form, or goes
 * straight to Orcamento when a salesperson is already set. The POST version checks the form
 * through IVendedorService, inside a ServiceContext built from UsuarioLogado. Cancelar and Sair
 * both clear the salesperson, then return to the form or to the home page.
 */
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Spring.Services;
using GalraRo.Web;
using System;
using System.Web;
using System.Web.Mvc;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class VendedorController : ControllerBase
    {
        [Authorize]
        public ActionResult Autenticar()
        {
            if (UsuarioLogado == null)
            {
                Response.Redirect("/Autenticar");
            }

            var vendedor = VendedorLogado;

            if (vendedor == null)
            {
                return View();
            }
            else
            {
                return RedirectToAction("", "Orcamento");
            }   
        }

        [Authorize]
        public ActionResult Cancelar()
        {
            VendedorLogado = null;
            return RedirectToAction("Autenticar", "Vendedor");
        }

        [Authorize]
        [HttpPost]
        public ActionResult Autenticar(VendedorContract model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var vendedor = new VendedorContract();

                    using (var ctx = new ServiceContext<IVendedorService>(this.UsuarioLogado))
                        vendedor = ctx.Service.Autenticar(model);

                    // This is assigned even when the service returns null, so a failed attempt
                    // also clears any earlier salesperson.
                    VendedorLogado = vendedor;

                    if (vendedor != null)
                    {
                        return RedirectToAction("Informacao", "Vendedor");
                    }
                }
                else
                {
                    return View();
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes a model error, and the posted values are
                // redisplayed.
                ModelState.AddModelError("Error", ex.Message);
                return View(model);
            }

            // Reached when the service returns null, so the empty form comes back with no error
            // message.
            return View();
        }

        [Authorize]
        public ActionResult Informacao()
        {
            return View();
        }

        public ActionResult Sair()
        {
            this.VendedorLogado = null;
            return RedirectToAction("Index", "Home");
        }

    }
}
