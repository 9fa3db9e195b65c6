/*
 * Handles sign-in, sign-out and one parameter lookup. The POST Autenticar checks the credentials
 * through IUsuarioService and stores the returned credential and branch configuration in the base
 * controller's UsuarioLogado and ConfiguracaoFilial. It then calls
 * AuthenticationHelper.Authenticate before redirecting.
 */
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Security;
using GalraRo.Spring.Services;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using GalraRo.Web;
using GalraRo.Core;
using GalraRo.Orcamento.Web.Base;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class UsuarioController : ControllerBase
    {
        [AllowAnonymous]
        public ActionResult Autenticar(string returnUrl)
        {
            // The return URL reaches the login form through ViewBag, and the POST reads it back
            // from model.ReturnUrl.
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult Autenticar(GalraRo.Security.AutenticacaoContract model)
        {
            if (!ModelState.IsValid)
            {
                return View();
            }

            try
            {
                GalraRo.Orcamento.Comum.Contratos.AutenticacaoContract autenticacao = null;
                using (var contexto = new ServiceContext<IUsuarioService>(UsuarioLogado))
                {
                    autenticacao = contexto.Service.Autenticar(model.Usuario, model.Senha);
                }

                // A null result, or a result without a Credential, counts as a failed login and
                // shows a generic message instead of any reason from the service.
                if (autenticacao == null || autenticacao.Credential == null)
                {
                    ModelState.AddModelError("Error", "Ocorreu um erro ao executar o Login.");
                    return View(model);
                }

                UsuarioLogado = autenticacao.Credential;
                ConfiguracaoFilial = autenticacao.ConfiguracaoFilial;
                AuthenticationHelper.Authenticate(model.Usuario);
             
                // Only a non-empty local URL other than the root is followed. Anything else,
                // including a bare slash, lands on Home/Index.
                if (!string.IsNullOrEmpty(model.ReturnUrl) && model.ReturnUrl != "/" && Url.IsLocalUrl(model.ReturnUrl))
                {
                    return Redirect(model.ReturnUrl);
                }

                return RedirectToAction("Index", "Home");
            }
            catch (Exception exception)
            {
                // Any exception from the service or from sign-in is shown on the login form as its
                // message.
                ModelState.AddModelError("Error", exception.Message);
                return View(model);
            }
        }

        public ActionResult Sair()
        {
            AuthenticationHelper.SignOut();

            return RedirectToAction("Autenticar", "Usuario");
        }

        [Authorize]
        [VendedorAuthorize]
        [HttpPost]
        public ActionResult _ObterParametro(PesquisaParametroContract pesquisa)
        {
            return GetJsonResult<string>
            (
                () =>
                {
                    // Returns as JSON the parameter value that the service finds for the posted
                    // NomeInterno.
                    using (var contexto = new ServiceContext<IUsuarioService>(UsuarioLogado))
                        return contexto.Service.ObterParametro(pesquisa.NomeInterno);
                }
            );
        }
    }
}
