/*
 * Holds one named group of menu links for the builder and writes it as a definition list, with the
 * name as the term and each allowed item as a description. Items are only collected here; nothing
 * is written until the builder calls Render on dispose.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
namespace GalraRo.Web.Security.Html
{
	public class GrupoMenuSeguranca
	{
		public GrupoMenuSeguranca(MenuSegurancaBuilder menuSegurancaBuilder, string nome)
		{
			this.MenuSegurancaBuilder = menuSegurancaBuilder;
			this.Nome = nome;
		}

		public HtmlHelper Helper { get { return this.MenuSegurancaBuilder.Helper; } }
		public List<ItemMenuSeguranca> Itens { get; set; }
		public MenuSegurancaBuilder MenuSegurancaBuilder { get; set; }
		public string Nome { get; set; }

		public GrupoMenuSeguranca AdicionarGrupo(string nome)
		{
			return MenuSegurancaBuilder.AdicionarGrupo(nome);
		}

		public ItemMenuSeguranca AdicionarItem(string nome, string actionName, string controllerName)
		{
			return AdicionarItem(nome, actionName, controllerName, null, null);
		}

		public ItemMenuSeguranca AdicionarItem(string nome, string actionName, string controllerName, string siglaFuncionalidade, params string[] acoes)
		{
			// The list is created lazily, so Itens stays null for a group that never gets an item.
			if (Itens == null) Itens = new List<ItemMenuSeguranca>();

			var item = new ItemMenuSeguranca(this, nome, actionName, controllerName)
			{
				SiglaFuncionalidade = siglaFuncionalidade,
				Acoes = acoes
			};

			Itens.Add(item);

			return item;
		}

		public void Render()
		{
			// A group with no visible item produces no markup at all, not even its heading.
			var temItensPermitidos = Itens != null && Itens.Any(item => item.Permitido);
			if (!temItensPermitidos) return;

			Helper.ViewContext.Writer.Write("<dl>");
			Helper.ViewContext.Writer.Write("<dt>{0}</dt>", Nome);

			if (Itens != null && Itens.Any())
			{
				foreach (var item in Itens)
					item.Render();
			}

			Helper.ViewContext.Writer.Write("</dl>");
		}
	}
}
