// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "EnderecoCliente": the kinds an address can be classified as (section "classificacoesEndereco":
// oid, classificacao).
namespace fenix
{
    public class EnderecoCliente : ObjetoNegocio
    {
        public string ObterListaClassificacao() => Listar(Dados.Linhas("classificacoesEndereco"));
    }
}
