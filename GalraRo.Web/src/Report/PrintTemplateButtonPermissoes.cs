/*
 * Groups six e-mail related permission entries, serialized together as JSON into the permissoes
 * query value; a null object leaves that value empty.
 */
namespace GalraRo.Web.Report
{
	public class PrintTemplateButtonPermissoes
	{
		public PrintTemplateButtonPermissao PermissaoAlterarAssunto { get; set; }
		public PrintTemplateButtonPermissao PermissaoAlterarCopia { get; set; }
		public PrintTemplateButtonPermissao PermissaoAlterarCopiaOculta { get; set; }
		public PrintTemplateButtonPermissao PermissaoAlterarMensagem { get; set; }
		public PrintTemplateButtonPermissao PermissaoAnexarArquivos { get; set; }
		public PrintTemplateButtonPermissao PermissaoEnviarEmail { get; set; }
	}
}
