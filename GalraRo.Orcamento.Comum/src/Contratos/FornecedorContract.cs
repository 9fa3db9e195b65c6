/*
 * Plain data holder for a supplier, with its manufacturer and internal codes, names and tax
 * registration numbers.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FornecedorContract
    {
        public string CodigoFabricante { get; set; }
        public string Nome { get; set; }
        public string RazaoSocial { get; set; }
        public string CodigoInterno { get; set; }
        public string CnpjCpf { get; set; }
        public string InscricaoEstadual { get; set; }
    }
}
