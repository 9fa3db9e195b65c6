/*
 * Identifies the logged-in user with company, branch number, branch code and branch name.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
   public class UsuarioContract
   {
      public int Codigo { get; set; }
      public int OidEmpresa { get; set; }
      public int OidFilial { get; set; }
      public string CodigoFilial { get; set; }
      public string Filial { get; set; }
      public string Nome { get; set; }
   }
}
