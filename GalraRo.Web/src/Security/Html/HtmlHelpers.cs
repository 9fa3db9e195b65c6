/*
 * Razor helpers that show or hide controls according to the current user's permissions, held in
 * the session under "AuthSession". UsuarioPermitidoAcao reads the AuthorizeAttribute on the
 * current controller action and asks UsuarioPermitidoFuncionalidadeAcao about each of its
 * functionality codes. The button and text box helpers return empty output when it says no, and
 * the menu and section helpers build on the same checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace GalraRo.Web.Security.Html
{
	public static class HtmlHelpers
	{
		public static MvcHtmlString Button(this HtmlHelper helper, string innerHtml, IDictionary<string, object> htmlAttributes)
		{
			var buttonBuilder = new TagBuilder("button") { InnerHtml = innerHtml };
			buttonBuilder.MergeAttributes(htmlAttributes);

			return MvcHtmlString.Create(buttonBuilder.ToString());
		}

		/// <summary>
		/// The returned section must be disposed, normally by a using block, to close its span and
		/// restore output.
		/// </summary>
		public static IDisposable IniciarSegurancaView(this HtmlHelper htmlHelper, params string[] acoesPermitidas)
		{
			return new SegurancaSection(htmlHelper, acoesPermitidas);
		}

		public static MenuSegurancaBuilder MenuSeguranca(this HtmlHelper htmlHelper)
		{
			return new MenuSegurancaBuilder(htmlHelper);
		}

		public static MvcHtmlString SegurancaButton(this HtmlHelper htmlHelper, string innerHtml, object htmlAttributes, params string[] acoesPermitidas)
		{
			var htmlAttributesDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
			return htmlHelper.UsuarioPermitidoAcao(acoesPermitidas) ? htmlHelper.Button(innerHtml, htmlAttributesDictionary) : MvcHtmlString.Empty;
		}

		public static MvcHtmlString SegurancaTextBox(this HtmlHelper htmlHelper, string name, object value, object htmlAttributes, params string[] acoesPermitidas)
		{
			var htmlAttributesDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
			return htmlHelper.UsuarioPermitidoAcao(acoesPermitidas) ? htmlHelper.TextBox(name, value, htmlAttributesDictionary) : MvcHtmlString.Empty;
		}

		/// <summary>
		/// Returns true when no method named like the route action has an AuthorizeAttribute, or
		/// when that attribute lists no functionality. A missing session is denied, and an
		/// administrator always passes. Otherwise the user needs at least one of the acoes under
		/// any listed functionality. For example, attribute codes [CLI, PED] with acoes [EDT] pass
		/// when only PED/EDT is granted.
		/// </summary>
		public static bool UsuarioPermitidoAcao(this HtmlHelper htmlHelper, params string[] acoes)
		{
			var actionName = (string)htmlHelper.ViewContext.RouteData.Values["action"];
			var methods = htmlHelper.ViewContext.Controller.GetType().GetMethods().Where(m => string.Equals(m.Name, actionName, StringComparison.OrdinalIgnoreCase));
			var customAttributes = methods.SelectMany(m => m.GetCustomAttributes(typeof(AuthorizeAttribute), true)).ToArray();
			if (customAttributes.Length == 0) return true;

			var authorizeAttribute = customAttributes.FirstOrDefault() as AuthorizeAttribute;
			if (authorizeAttribute == null || authorizeAttribute.Funcionalidades == null || !authorizeAttribute.Funcionalidades.Any()) return true;

			var authSession = htmlHelper.ViewContext.HttpContext.Session["AuthSession"] as AuthSession;
			if (authSession == null || authSession.UserData == null) return false;
			if (authSession.UserData.Data?.Administrador == true) return true;

			var permitidoAcaoFuncionalidade = false;
			foreach (var funcionalidade in authorizeAttribute.Funcionalidades)
			{
				permitidoAcaoFuncionalidade = htmlHelper.UsuarioPermitidoFuncionalidadeAcao(funcionalidade.Sigla, acoes);
				if (permitidoAcaoFuncionalidade)
				{
					break;
				}
			}

			return permitidoAcaoFuncionalidade;
		}

		public static bool UsuarioPermitidoFuncionalidade(this HtmlHelper htmlHelper, string siglaFuncionalidade)
		{
			var authSession = htmlHelper.ViewContext.HttpContext.Session["AuthSession"] as AuthSession;
			if (authSession == null || authSession.UserData == null) return false;
			if (authSession.UserData.Data?.Administrador == true) return true;

			// Se não há permissões, todos estão autorizados.
			if (authSession.UserData.Permissoes == null || !authSession.UserData.Permissoes.Any()) return true;

			// A record counts only when its code matches and Permitido holds true; a null
			// Permitido denies.
			return authSession.UserData.Permissoes.Any((p) => p.SiglaFuncionalidade == siglaFuncionalidade && p.Permitido.HasValue ? p.Permitido.Value : false);
		}

		public static bool UsuarioPermitidoFuncionalidadeAcao(this HtmlHelper htmlHelper, string siglaFuncionalidade, params string[] acoes)
		{
			var authSession = htmlHelper.ViewContext.HttpContext.Session["AuthSession"] as AuthSession;
			// A missing session gives false, but an empty permission list or an empty code below
			// gives true.
			if (authSession == null || authSession.UserData == null) return false;
			if (authSession.UserData.Data?.Administrador == true) return true;

			// Se não há permissões, todos estão autorizados.
			if (string.IsNullOrEmpty(siglaFuncionalidade) || authSession.UserData.Permissoes == null || !authSession.UserData.Permissoes.Any()) return true;

			// With acoes, a record must match both the functionality code and one of the actions
			// and have Permitido true; with no acoes, any granted record for the code suffices.
			// Example: a granted record CLI/EDT with acoes [EDT] gives true, and with acoes [DEL]
			// gives false.
			var permitido = (acoes != null && acoes.Any()) ? authSession.UserData.Permissoes.Any((p) => p.SiglaFuncionalidade == siglaFuncionalidade && acoes.Any(a => a == p.SiglaAcao) && p.Permitido.HasValue ? p.Permitido.Value : false) :
				authSession.UserData.Permissoes.Any((p) => p.SiglaFuncionalidade == siglaFuncionalidade && p.Permitido.HasValue ? p.Permitido.Value : false);

			return permitido;
		}
	}
}
