/*
 * Lets a user choose a branch and edit its configuration. Index loads the branch list for the
 * page, and ObterConfiguracaoFilial returns one branch's stored settings as JSON.
 * SalvarConfiguracaoFilial reads a multipart form with the branch code, a color and an optional
 * logo file, and saves them through IFilialService.
 */
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Spring.Services;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using GalraRo.Data.Pagging;
using GalraRo.Web;
using AuthorizeAttribute = GalraRo.Web.AuthorizeAttribute;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class ConfiguracoesController : ControllerBase
    {
        [Authorize]
        public ActionResult Index()
        {
            using (var service = new ServiceContext<IFilialService>(UsuarioLogado))
            {
                // The branch list goes into ViewBag.Filiais for the page to read.
                ViewBag.Filiais = service.Service.ListarFiliais();

                return View();
            }
        }

        [HttpPost]
        public ActionResult ObterConfiguracaoFilial(String codigoFilial)
        {
            return GetJsonResult(() =>
            {
                using (var service = new ServiceContext<IFilialService>(UsuarioLogado))
                {
                    return service.Service.ObterConfiguracao(codigoFilial);
                }
            });
        }

        [HttpPost]
        [Authorize]
        public ActionResult SalvarConfiguracaoFilial(FormCollection form)
        {
            byte[] bytes = null;
            string extesao = null;

          // Only the first uploaded file is read; with no file, Logo and ExtensaoLogo stay null.
          if (Request.Files.Count > 0)
          {
              var file = Request.Files[0];
              // The buffer is sized from ContentLength. The stored extension keeps its leading
              // dot, so "logo.png" gives ".png".
              bytes = new byte[file.ContentLength];
              file.InputStream.Read(bytes, 0, bytes.Length);
                extesao = Path.GetExtension(file.FileName);
          }

            // FormCollection returns null for a missing field, so absent fields reach the service
            // as null.
            var configuracaoFilial = new ConfiguracaoFilialContract
            {
                CodigoFilial =  form["codigoFilial"],
                Cor = form["cor"],
                ExtensaoLogo = extesao,
                Logo = bytes
            };

            return GetJsonResult(() =>
            {
                using (var service = new ServiceContext<IFilialService>(UsuarioLogado))
                {
                    return service.Service.SalvarConfiguracao(configuracaoFilial);
                }
            });
        }
    }
}
