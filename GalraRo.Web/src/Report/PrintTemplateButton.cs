/*
 * Renders a print button whose script and template markup come from a remote service over HTTP.
 * RenderPrintTemplateButton fills defaults into the caller's data, fetches both blocks, then
 * returns the button tag. Each block is either written straight into the view or queued under the
 * "printtemplatebutton" key that RenderScriptsPrintTemplateButton and
 * RenderModalPrintTemplateButton later emit, so those two must run after every button on the page.
 */
using GalraRo.Core.Security;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace GalraRo.Web.Report
{
	public static class PrintTemplateButton
	{
		/// <summary>
		/// Each call yields a distinct id, so several buttons on one page never share an element id
		/// or selector.
		/// </summary>
		private static string GenerateId()
		{
			return $"ImprimirTemplateButton-{Guid.NewGuid()}";
		}

		/// <summary>
		/// Scans every public controller method named like the current route action, ignoring case,
		/// so all overloads of that action count. The first AuthorizeAttribute found, inherited
		/// ones included, supplies its first functionality code. Returns null when there is no such
		/// attribute or it lists no functionality.
		/// </summary>
		private static string GetSiglaFuncionalidadeFromAction(HtmlHelper htmlHelper)
		{
			var actionName = (string)htmlHelper.ViewContext.RouteData.Values["action"];
			var methods = htmlHelper.ViewContext.Controller.GetType().GetMethods().Where(m => string.Equals(m.Name, actionName, StringComparison.OrdinalIgnoreCase));
			var customAttributes = methods.SelectMany(m => m.GetCustomAttributes(typeof(AuthorizeAttribute), true)).ToArray();
			
			if (customAttributes.Length == 0)
				return null;

			var authorizeAttribute = customAttributes.FirstOrDefault() as AuthorizeAttribute;

			return authorizeAttribute?.Funcionalidades?.Count > 0 ? authorizeAttribute.Funcionalidades.First().Sigla : null;
		}

		public static IHtmlString RenderModalPrintTemplateButton(this HtmlHelper htmlHelper)
		{
			return htmlHelper.RenderBodyHtmls("printtemplatebutton");
		}

		public static MvcHtmlString RenderPrintTemplateButton(this HtmlHelper htmlHelper, PrintTemplateButtonData data)
		{
			// Defaults are written back into the caller's data object before the check below, so
			// even a call that renders nothing leaves Id, Selector and Text set.
			data.SiglaFuncionalidade = !string.IsNullOrEmpty(data.SiglaFuncionalidade) ? data.SiglaFuncionalidade : GetSiglaFuncionalidadeFromAction(htmlHelper);
			data.Id = !string.IsNullOrEmpty(data.Id) ? data.Id : GenerateId();
			data.Selector = !string.IsNullOrEmpty(data.Selector) ? data.Selector : $"#{data.Id}";
			data.Text = !string.IsNullOrEmpty(data.Text) ? data.Text : "Imprimir";

			// Without both codes nothing is fetched or rendered and null is returned, which Razor
			// writes as empty output.
			if (string.IsNullOrEmpty(data.SiglaFuncionalidade) || string.IsNullOrEmpty(data.SiglaAcao))
				return null;

			data.Attributes = data.Attributes ?? new Dictionary<string, string>();
			// Attributes must not already hold an "id" key, since Dictionary.Add would throw; the
			// button's id has to equal Id so that the default "#Id" selector finds it.
			data.Attributes.Add("id", data.Id);

			var buttonBuilder = new TagBuilder("button") { InnerHtml = data.Text };
			buttonBuilder.MergeAttributes(data.Attributes);

			// Scripts are requested before templates, and both writes happen before the button
			// string is returned, so content written directly lands ahead of the button in the
			// page.
			WriteScriptsTemplatesHtml(htmlHelper, data);
			WriteTemplatesHtml(htmlHelper, data);

			return MvcHtmlString.Create(buttonBuilder.ToString());
		}

		public static IHtmlString RenderScriptsPrintTemplateButton(this HtmlHelper htmlHelper)
		{
			return htmlHelper.RenderScripts("printtemplatebutton");
		}

        private static void WriteScriptsTemplatesHtml(HtmlHelper htmlHelper, PrintTemplateButtonData data)
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.BaseAddress = new Uri(AuthConfig.AppBaseAddress);

                var jsonPermissoes = data.Permissoes != null ? JsonConvert.SerializeObject(data.Permissoes) : null;
                var url = $"{AuthConfig.ScriptsTemplateRelativeUrl}?token={WebUtility.UrlEncode(data.Token)}&codigoUsuario={data.CodigoUsuario}&ip={data.Ip}&siglaFuncionalidade={HttpUtility.UrlEncode(data.SiglaFuncionalidade)}&siglaAcao={HttpUtility.UrlEncode(data.SiglaAcao)}&triggerElement={HttpUtility.UrlEncode(data.Selector)}&actionCallback={HttpUtility.UrlEncode(data.ActionCallback)}&javascriptAttributes={HttpUtility.UrlEncode(data.JavascriptAttributes)}&obterInformacoesEmailCallback={data.ObterInformacoesEmailCallback}&permissoes={jsonPermissoes}&validar={data.Validar}";
                var response = httpClient.GetAsync(url).Result;

                // A non-success status or an empty body skips output without throwing;
                // RenderScripts chooses between immediate and queued output.
                var content = (response != null && response.IsSuccessStatusCode) ? response.Content.ReadAsStringAsync().Result : null;
                if (!string.IsNullOrEmpty(content))
                    if (data.RenderScripts)
                        htmlHelper.ViewContext.Writer.Write(content);
                    else
                        htmlHelper.Script(o => new HelperResult(writer => writer.Write(content)), "printtemplatebutton");
            }
        }

        private static void WriteTemplatesHtml(HtmlHelper htmlHelper, PrintTemplateButtonData data)
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.BaseAddress = new Uri(AuthConfig.AppBaseAddress);

                var jsonPermissoes = data.Permissoes != null ? JsonConvert.SerializeObject(data.Permissoes) : null;
                var url = $"{AuthConfig.TemplateRelativeUrl}?token={WebUtility.UrlEncode(data.Token)}&codigoUsuario={data.CodigoUsuario}&ip={data.Ip}&permissoes={jsonPermissoes}";
                var response = httpClient.GetAsync(url).Result;

                var content = (response != null && response.IsSuccessStatusCode) ? response.Content.ReadAsStringAsync().Result : null;
                if (string.IsNullOrEmpty(content))
                    return;

                if (data.RenderModal)
                    htmlHelper.ViewContext.Writer.Write(content);
                else
                    htmlHelper.BodyHtml(o => new HelperResult(writer => writer.Write(content)), "printtemplatebutton");
            }
        }
    }
}
