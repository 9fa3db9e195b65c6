/*
 * Describes one entry with a string Codigo, Cor and two message texts, a Modulo, three flags and a
 * TipoInconsistenciaOrcamento with its DescricaoTipo.
 */
using GalraRo.Orcamento.Comum.Enum;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class InconsistenciaContract : GalraRo.Core.ContractBase
    {
        public string Codigo { get; set; }
        public bool Autorizado { get; set; }
        public string Cor { get; set; }
        public string MensagemLiberacao { get; set; }
        public string MensagemUsuario { get; set; }
        public string Modulo { get; set; }
        public bool MotivoObrigatorio { get; set; }
        /// <summary>
        /// Not nullable, so an unset Tipo holds the enum's default value.
        /// </summary>
        public TipoInconsistenciaOrcamento Tipo { get; set; }
        public string DescricaoTipo { get; set; }
        public bool Resposta { get; set; }
    }
}
