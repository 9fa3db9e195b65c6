using System.ComponentModel.DataAnnotations;
using GalraRo.Core.Reflection;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class VendedorContract
    {
        public string Codigo { get; set; }

        /// <summary>
        /// Validation rejects a null or empty password and anything longer than 20 characters.
        /// </summary>
        [Required(ErrorMessage = "O campo \"senha\" é de preenchimento obrigatório."), MaxLength(20)]
        public string SenhaVendedor { get; set; }

        public string CodigoFilial { get; set; }

        public string Filial { get; set; }

        public int OidFilial { get; set; }

        public string FilialOrcamento { get; set; }

        /// <summary>
        /// The quote's salespeople (GalraRo Vendedor) carry the name as Nome; other sources as NomeVendedor.
        /// </summary>
        [Map("Nome")]
        public string NomeVendedor { get; set; }

        /// <summary>
        /// UltimoPedido is an int with no attributes, so zero is its default when it is not set.
        /// </summary>
        public int UltimoPedido { get; set; }

        public string FilialUltimoPedido { get; set; }
    }
}
