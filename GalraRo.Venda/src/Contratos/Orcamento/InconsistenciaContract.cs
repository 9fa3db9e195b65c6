/*
 * Describes one inconsistency found on a quote: its code, type, display colour, module, and
 * messages for the user and for release. It also holds flags for authorisation, answer and whether
 * a reason is required.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class InconsistenciaContract : ContractBase
    {
        public bool Autorizado { get; set; }
        public String Codigo { get; set; }
        public String Cor { get; set; }
        public String DescricaoTipo { get; set; }
        public String MensagemLiberacao { get; set; }
        public String MensagemUsuario { get; set; }
        public String Modulo { get; set; }
        public bool MotivoObrigatorio { get; set; }
        public bool Resposta { get; set; }
        public TipoInconsistenciaOrcamento Tipo { get; set; }
    }
}
