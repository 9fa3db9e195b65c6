/*
 * Supplier search filter by code, name, CNPJ or CPF, state registration and company name, with a
 * service-provider switch and its category, plus inherited paging.
 */
namespace GalraRo.Comum.Contratos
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
