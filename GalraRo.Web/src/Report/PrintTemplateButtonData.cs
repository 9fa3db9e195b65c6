/*
 * Carries the settings for one print button: codes, user identity and callbacks sent as query
 * values to the remote service, plus RenderModal and RenderScripts, which choose immediate versus
 * queued output. Empty Id, Selector, Text and SiglaFuncionalidade get defaults when rendered.
 */
using System.Collections.Generic;

namespace GalraRo.Web.Report
{
	public class PrintTemplateButtonData
	{
		public string ActionCallback { get; set; }
		public IDictionary<string, string> Attributes { get; set; }
		public int CodigoUsuario { get; set; }
		public string Id { get; set; }
		public string Ip { get; set; }
		public string JavascriptAttributes { get; set; }
		public string ObterInformacoesEmailCallback { get; set; }
		public PrintTemplateButtonPermissoes Permissoes { get; set; }
		public bool RenderModal { get; set; }
		public bool RenderScripts { get; set; }
		public string Selector { get; set; }
		public string SiglaAcao { get; set; }
		public string SiglaFuncionalidade { get; set; }
		public string Text { get; set; }
		public string Token { get; set; }
		public string Validar { get; set; }
	}
}
