/*
 * Seller contract with codes, branch Oid and name through Map paths Filial.Oid and Filial.Nome,
 * name, last order details, a selection flag and a return URL.
 */
using System;
using System.ComponentModel.DataAnnotations;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{ 
    public class VendedorContract
    {
        public String Codigo { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only values by default, and MaxLength caps
        /// the password at 20 characters.
        /// </summary>
        [Required(ErrorMessage = "O campo \"senha\" é de preenchimento obrigatório.")]
        [MaxLength(20)]
        public String SenhaVendedor { get; set; }

        public String CodigoFilial { get; set; }

        public String CodigoVendedor { get; set; }

        [Map("Filial.Oid")]
        public Int32 OidFilial { get; set; }

        [Map("Filial.Nome")]
        public String Filial { get; set; }

        public String Nome { get; set; }

        /// <summary>
        /// Nullable, so a seller can have no last order number.
        /// </summary>
        public int? UltimoPedido { get; set; }

        public String FilialUltimoPedido { get; set; }

        public Boolean selecionado { get; set; }

        public String  UrlReturn { get; set; }
    }
}
