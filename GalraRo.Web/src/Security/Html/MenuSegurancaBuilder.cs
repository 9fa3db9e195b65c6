/*
 * Writes the opening menu div as soon as it is created, collects groups through AdicionarGrupo,
 * and on Dispose renders every group and then closes the div, so it is meant to wrap the menu
 * definition in a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

using GalraRo.Core.Security;

namespace GalraRo.Web.Security.Html
{
	public class MenuSegurancaBuilder : IDisposable
	{
		public MenuSegurancaBuilder(HtmlHelper helper)
		{
			Helper = helper;

			Helper.ViewContext.Writer.Write("<div class=\"menu-links\">");
		}

		public List<GrupoMenuSeguranca> Grupos { get; set; }
		public HtmlHelper Helper { get; set; }

		#region IDisposable Methods

		public void Dispose()
		{
			// Groups render before the closing tag so that they land inside the div.
			Render();

			Helper.ViewContext.Writer.Write("</div>");
		}

		#endregion

		#region Methods

		public GrupoMenuSeguranca AdicionarGrupo(string nome)
		{
			if (Grupos == null) Grupos = new List<GrupoMenuSeguranca>();

			var grupo = new GrupoMenuSeguranca(this, nome);
			Grupos.Add(grupo);

			return grupo;
		}

		#endregion

		#region Private Methods

		private void Render()
		{
			if (Grupos == null || !Grupos.Any()) return;

			foreach (var grupo in Grupos)
				grupo.Render();
		}

		#endregion
	}
}
