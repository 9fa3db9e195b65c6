/*
 * Supplier search filter with paging. It holds code, name, tax identifiers, legal name, and the
 * service-provider flag with its category.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaFornecedorContract : PesquisaPadraoContract
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public string CnpjCpf { get; set; }

        public string InscricaoEstadual { get; set; }

        public string RazaoSocial { get; set; }

        public bool PrestadorDeServicos { get; set; }

        public string CategoriaPrestadorDeServicos { get; set; }
    }
}
