/*
 * Request contract for sending an e-mail, with sender, subject, message, recipients and
 * attachments. Copy and blind copy each exist twice: as a single string (Copia, CopiaOculta) and
 * as a list (ListaCopia, ListaCopiaOculta). Every list property is null until it is set.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class EnviarEmailContract : ContractBase
    {
        public IList<AnexoEmailContract> Anexos { get; set; }
        public string Assunto { get; set; }
        public string Copia { get; set; }
        public string CopiaOculta { get; set; }
        public IList<string> Destinatarios { get; set; }
        public IList<string> ListaCopia { get; set; }
        public IList<string> ListaCopiaOculta { get; set; }
        public string Mensagem { get; set; }
        public string Remetente { get; set; }
    }
}
