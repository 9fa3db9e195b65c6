// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassPesquisarClasseProduto": the product classes ("classes").
namespace fenix
{
    public class CtrClassPesquisarClasseProduto : ObjetoNegocio
    {
        public string Pesquisar() => Listar(Dados.Linhas("classes"));
    }
}
