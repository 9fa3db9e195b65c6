/*
 * Extends PesquisaPadraoContract with seven string filters whose DataAnnotations attributes set
 * maximum lengths from 2 to 100; a longer value fails validation rather than being truncated.
 */
using System.ComponentModel.DataAnnotations;

namespace GalraRo.Orcamento.Comum.Pesquisa.Cliente
{
    public class PesquisaClienteContract : GalraRo.Comum.Contratos.PesquisaPadraoContract
    {
        /// <summary>
        /// Uses MaxLength instead of StringLength; for strings, both cap the character count, here
        /// at 30.
        /// </summary>
        [MaxLength(30)]
        public string Codigo { get; set; }

        [StringLength(100)]
        public string Nome { get; set; }

        [StringLength(100)]
        public string Apelido { get; set; }

        [StringLength(14)]
        [Display(Name = "CNPF / CPF")]
        public string CpfCnpj { get; set; }

        [StringLength(20)]
        public string InscricaoEstadual { get; set; }

        [StringLength(20)]
        public string Cidade { get; set; }

        [StringLength(2)]
        [Display(Name = "Estado")]
        public string Uf { get; set; }

    }
}
