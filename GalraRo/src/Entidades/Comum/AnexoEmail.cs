/*
 * Carries one e-mail attachment with raw bytes, a file name, a download URL and two flags; it is a
 * plain holder with no behaviour.
 */
using GalraRo.Comum;
using GalraRo.Entidades.Fiscal.NotaFiscal;

namespace GalraRo.Entidades.Comum
{
    public class AnexoEmail
    {
        #region Propriedades
        public bool Anexado { get; set; }
        public byte[] Arquivo { get; set; }
        public string NomeArquivo { get; set; }
        public bool Principal { get; set; }
        public string UrlDownload { get; set; }
        #endregion

        #region Construtor

        public AnexoEmail() { }

        #endregion
    }
}
