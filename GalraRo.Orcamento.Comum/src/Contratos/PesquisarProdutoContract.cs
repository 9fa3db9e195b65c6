/*
 * Product search criteria: code, description, reference, class, supplier and sort order, all as
 * strings.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class PesquisarProdutoContract
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Referencia { get; set; }
        public string Classe { get; set; }
        public string Fornecedor { get; set; }
        public string Ordem { get; set; }
    }
}
