/*
 * Contract for one e-mail attachment that can carry the file bytes, a path and a download address,
 * together with its name and two flags.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class AnexoEmailContract : ContractBase
    {
        public bool Anexado { get; set; }
        public byte[] Arquivo { get; set; }
        public string Caminho { get; set; }
        public string NomeArquivo { get; set; }
        public bool Principal { get; set; }
        public string UrlDownload { get; set; }
    }
}
