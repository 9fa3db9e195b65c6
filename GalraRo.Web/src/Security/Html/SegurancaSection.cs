/*
 * Wraps a block of view output in a span that is visible only when the user holds one of the given
 * actions. When access is denied, the writer and the page's output stack both point at
 * TextWriter.Null, so Razor output inside the block is discarded; Dispose undoes this and closes
 * the span.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.WebPages;

namespace GalraRo.Web.Security.Html
{
	public class SegurancaSection : IDisposable
	{
		protected HtmlHelper _helper;
		private readonly bool _usuarioPermitido;
		private readonly WebPageBase _page;
		private readonly TextWriter _writerOriginal;

		public SegurancaSection(HtmlHelper helper, string[] acoesPermitidas)
		{
			_helper = helper;
			_usuarioPermitido = helper.UsuarioPermitidoAcao(acoesPermitidas);

			var htmlToWrite = _usuarioPermitido ? "display: block;" : "display: none;";
			_helper.ViewContext.Writer.Write("<span style=\"{0}\">", htmlToWrite);

			if (!_usuarioPermitido)
			{
				_writerOriginal = _helper.ViewContext.Writer;
				_page = helper.ViewDataContainer as WebPageBase;
				_page?.OutputStack.Push(TextWriter.Null);
				_helper.ViewContext.Writer = TextWriter.Null;
			}
		}

		public void Dispose()
		{
			if (!_usuarioPermitido)
			{
				_page?.OutputStack.Pop();
				_helper.ViewContext.Writer = _writerOriginal;
			}

			_helper.ViewContext.Writer.Write("</span>");
		}
	}
}
