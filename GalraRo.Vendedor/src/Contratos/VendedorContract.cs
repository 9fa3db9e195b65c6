/*
 * Seller data contract: codes, branch, name, password and return URL, with attributes mapping two
 * properties to nested branch fields and validating the password.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.ComponentModel.DataAnnotations;

namespace GalraRo.Vendedor.Contratos
{
    public class VendedorContract : ContractBase
    {
        public string Codigo { get; set; }
        public string CodigoFilial { get; set; }
        public string CodigoVendedor { get; set; }
        /// <summary>
        /// Map ties this property to the nested path Filial.Descricao.
        /// </summary>
        [Map("Filial.Descricao")]
        public string Filial { get; set; }
        public string FilialUltimoPedido { get; set; }
        public bool GerenciaOutrosVendedores { get; set; }
        public string Nome { get; set; }
        public int Oid { get; set; }
        /// <summary>
        /// Map ties this property to the nested path Filial.Oid.
        /// </summary>
        [Map("Filial.Oid")]
        public int OidFilial { get; set; }
        public bool selecionado { get; set; } = false;
        
        /// <summary>
        /// DataAnnotations validation rejects a null, empty or blank password with this message and
        /// flags values longer than 20 characters.
        /// </summary>
        [Required(ErrorMessage = "O campo \"senha\" é de preenchimento obrigatório.")]
        [MaxLength(20)]
        public string SenhaVendedor { get; set; }
        public Nullable<int> UltimoPedido { get; set; }
        public string UrlReturn { get; set; }
    }
}
