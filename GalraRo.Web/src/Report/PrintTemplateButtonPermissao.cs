/*
 * Pairs a functionality code with an action code and a Permitido flag, serialized as JSON into the
 * template requests.
 */
namespace GalraRo.Web.Report
{
	public class PrintTemplateButtonPermissao
	{
		public PrintTemplateButtonPermissao(string siglaFuncionalidade, string siglaAcao)
		{
			SiglaFuncionalidade = siglaFuncionalidade;
			SiglaAcao = siglaAcao;
		}

		public bool Permitido { get; set; }
		public string SiglaAcao { get; set; }
		public string SiglaFuncionalidade { get; set; }
	}
}
