/*
 * Declares the stylesheet and script bundles that views render by virtual path; RegisterBundles
 * runs once at startup. One style bundle gathers the site CSS with the plugin themes.
 * "~/bundles/main" carries jQuery, its plugins, the underscore/Backbone/Marionette stack and the
 * shared client scripts. The remaining bundles group each screen's models, views and controllers.
 * Some files appear in more than one bundle so that a page can load a single search module on its
 * own.
 */
using System.Web;
using System.Web.Optimization;

namespace GalraRo.Orcamento.Web
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new StyleBundle("~/Content/css").Include(
                "~/Content/estilo.css",
                "~/Content/toastr.css",
                "~/Content/font-awesome.css",
                "~/Content/colpick.css",
                "~/Content/jquery-ui.css",
                "~/Content/jquery-ui.structure.css",
                "~/Content/jquery-ui.theme.css",
                "~/Content/bootstrap-fileinput.css"));

            // Files load in listed order, so jQuery comes before the plugins that extend it,
            // underscore before backbone, and backbone before marionette. The application's own
            // scripts come last so they can use every library. "{version}" matches the version
            // number in a file name, and "*" pulls in every file with that prefix.
            bundles.Add(new ScriptBundle("~/bundles/main").Include(
                "~/Scripts/jquery-{version}.js",
                "~/Scripts/jquery.validate*",
                "~/Scripts/jquery.form*",
                "~/Scripts/jquery.unobtrusive-ajax.min.js",
                "~/Scripts/jquery.blockUI*",
                "~/Scripts/jquery.inputmask/jquery.inputmask.bundle.js",
                "~/Scripts/jquery-ui.js",
                "~/Scripts/toastr.js",
                "~/Scripts/moment.js",
                "~/Scripts/moment-with-locales.js",
                "~/Scripts/accounting.js",
                "~/Scripts/underscore.js",
                "~/Scripts/backbone.js",
                "~/Scripts/backbone.marionette.js",
                "~/Scripts/mustache.js",
                "~/Scripts/holder.js",
                "~/Scripts/colpick.js",
                "~/Scripts/paginator.js",
                "~/Scripts/global.js",
                "~/Scripts/aop.js",
                "~/Scripts/breadcrumb.js",
                "~/Scripts/objectBase.js",
                "~/Scripts/controllerBase.js",
                "~/Scripts/asideDireita.js",
                "~/Scripts/galraro.js"));

            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                "~/Scripts/jquery-{version}.js"));

            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(
                        "~/Scripts/jquery.validate*"));

            bundles.Add(new ScriptBundle("~/bundles/micro").Include("~/js/galraro.js"));

            // Use the development version of Modernizr to develop with and learn from. Then, when you're
            // ready for production, use the build tool at http://modernizr.com to pick only the tests you need.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include("~/Scripts/modernizr-*"));

            // Combines the budget screen with the supplier and product search modules it embeds.
            // Within each module, models load before views and views before controllers, and the
            // module's main controller file is added explicitly last so it can reference them.
            // IncludeDirectory with "*.js" takes every script in the folder, without subfolders.
            bundles.Add(new ScriptBundle("~/bundles/orcamento").IncludeDirectory("~/Scripts/orcamento/models", "*.js")
                .IncludeDirectory("~/Scripts/orcamento/views", "*.js")
                .IncludeDirectory("~/Scripts/orcamento/controllers", "*.js")
                .Include("~/Scripts/orcamento/orcamentoController.js")
                .IncludeDirectory("~/Scripts/pesquisarFornecedores/models", "*.js")
                .IncludeDirectory("~/Scripts/pesquisarFornecedores/views", "*.js")
                .Include("~/Scripts/pesquisarFornecedores/pesquisarFornecedoresController.js")
                .IncludeDirectory("~/Scripts/pesquisarProdutos/controllers", "*.js").IncludeDirectory("~/Scripts/pesquisarProdutos/models", "*.js").IncludeDirectory("~/Scripts/pesquisarProdutos/views", "*.js").Include("~/Scripts/pesquisarProdutos/pesquisarProdutosController.js"));

            // These two bundles repeat files already in ~/bundles/orcamento, so a page that needs
            // only one search can load it alone.
            bundles.Add(new ScriptBundle("~/bundles/pesquisarProdutos").IncludeDirectory("~/Scripts/pesquisarProdutos/models", "*.js")
                .IncludeDirectory("~/Scripts/pesquisarProdutos/views", "*.js")
                .Include("~/Scripts/pesquisarProdutos/pesquisarProdutosController.js"));

            bundles.Add(new ScriptBundle("~/bundles/pesquisarFornecedores").IncludeDirectory("~/Scripts/pesquisarFornecedores/models", "*.js")
                .IncludeDirectory("~/Scripts/pesquisarFornecedores/views", "*.js")
                .Include("~/Scripts/pesquisarFornecedores/pesquisarFornecedoresController.js"));

            // Unlike the other search modules, the client search also has a controllers folder,
            // which loads after its views and before pesquisarClientesController.js.
            bundles.Add(new ScriptBundle("~/bundles/pesquisarClientes").IncludeDirectory("~/Scripts/pesquisarClientes/models", "*.js")
                .IncludeDirectory("~/Scripts/pesquisarClientes/views", "*.js").IncludeDirectory("~/Scripts/pesquisarClientes/controllers", "*.js")
                .Include("~/Scripts/pesquisarClientes/pesquisarClientesController.js"));

            bundles.Add(new ScriptBundle("~/bundles/configuracoes").IncludeDirectory("~/Scripts/configuracoes", "*.js"));

            // With optimizations off, every bundle renders as separate, unminified script and link
            // tags, whatever the compilation debug setting is. Setting this to true would
            // concatenate and minify the files.
            BundleTable.EnableOptimizations = false;

        }
    }
}
