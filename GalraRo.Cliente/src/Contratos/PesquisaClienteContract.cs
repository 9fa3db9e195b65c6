/*
 * Client search filter for PesquisarClientes. DataAnnotations attributes cap each text field and
 * give display names to any validator that reads them.
 */
using System.ComponentModel.DataAnnotations;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;

namespace GalraRo.Cliente.Contratos
{
    public class PesquisaClienteContract : PesquisaPadraoContract
    {
        [StringLength(100)]
        public string Apelido { get; set; }

        [StringLength(20)]
        public string Cidade { get; set; }

        /// <summary>
        /// Uses MaxLength rather than StringLength, unlike the other fields.
        /// </summary>
        [MaxLength(30)]
        public string Codigo { get; set; }

        /// <summary>
        /// Fourteen characters fit a CNPJ's 14 digits, or a CPF's 11, only when the number has no
        /// punctuation.
        /// </summary>
        [Display(Name = "CNPF / CPF")]
        [StringLength(14)]
        public string CpfCnpj { get; set; }

        [StringLength(20)]
        public string InscricaoEstadual { get; set; }

        [StringLength(100)]
        public string Nome { get; set; }

        /// <summary>
        /// Two characters, the length of a state abbreviation.
        /// </summary>
        [StringLength(2)]
        [Display(Name = "Estado")]
        public string Uf { get; set; }
    }
}
