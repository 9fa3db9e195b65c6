/*
 * Parameter scopes identified by fixed, non-sequential numeric codes, with no attributes and no
 * zero member.
 */
namespace GalraRo.Comum
{
    public enum TipoParametro
    {
        Empresa = 2376,
        PessoaBancaria = 27629,
        BancoDados = 14932,
        FormaPagamento = 16258,
        Usuario = 2071,
        Cliente = 10172,
        Fornecedor = 10450,
        Gerais = 2023,
        CaixaConta = 27024,
        Financeira = 22670,
        Representante = 20303,
        Filial = 11767
    }
}
