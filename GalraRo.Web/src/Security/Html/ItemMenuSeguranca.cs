/*
 * One link in a security menu, rendered as a dd element holding an ActionLink when the user may
 * see it. Its AdicionarGrupo and AdicionarItem forward to the owning group and builder, so calls
 * can be chained fluently from any item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
namespace GalraRo.Web.Security.Html
{
	public class ItemMenuSeguranca
	{
		public ItemMenuSeguranca(GrupoMenuSeguranca grupo, string nome, string actionName, string controllerName)
		{
			this.Grupo = grupo;
			this.Nome = nome;
			this.ActionName = actionName;
			this.ControllerName = controllerName;
		}

		public IList<string> Acoes { get; set; }
		public string ActionName { get; set; }
		public string ControllerName { get; set; }
		public GrupoMenuSeguranca Grupo { get; set; }
		public HtmlHelper Helper { get { return this.Grupo.MenuSegurancaBuilder.Helper; } }
		public string Nome { get; set; }
		/// <summary>
		/// Evaluated against the session on every read. An item with no functionality code is
		/// always shown, one with actions needs one of them granted for that code, and one without
		/// actions needs any granted record for the code.
		/// </summary>
		public bool Permitido
		{
			get
			{
				return string.IsNullOrEmpty(SiglaFuncionalidade) ? true :
					Acoes != null && Acoes.Any() ? Helper.UsuarioPermitidoFuncionalidadeAcao(SiglaFuncionalidade, Acoes.ToArray()) :
					Helper.UsuarioPermitidoFuncionalidade(SiglaFuncionalidade);
			}
		}
		public string SiglaFuncionalidade { get; set; }

		public GrupoMenuSeguranca AdicionarGrupo(string nome)
		{
			return Grupo.MenuSegurancaBuilder.AdicionarGrupo(nome);
		}

		public ItemMenuSeguranca AdicionarItem(string nome, string actionName, string controllerName, string siglaFuncionalidade, params string[] acoes)
		{
			return Grupo.AdicionarItem(nome, actionName, controllerName, siglaFuncionalidade, acoes);
		}

		public void Render()
		{
			if (!Permitido) return;

			Helper.ViewContext.Writer.Write("<dd>");
			Helper.ViewContext.Writer.Write(Helper.ActionLink(Nome, ActionName, ControllerName));
			Helper.ViewContext.Writer.Write("</dd>");
		}
	}
}
