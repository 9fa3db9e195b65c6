/*
 * Wraps an error object received as dynamic by copying its fields into typed properties when
 * constructed. The string properties then read only those copies. MensagemExcecao joins every
 * field into a diagnostic text. MensagemUsuario and MensagemErro pick the message by the numeric
 * range of Tipo.
 */
using GalraRo.Comum;
using System.Text;

namespace GalraRo.Integracao.Fenix
{
    public class FenixException
    {
        public object Excecao { get; set; }
        /// <summary>
        /// Members are resolved by name at runtime, so each one read here must exist on the
        /// argument and convert to its property's type.
        /// </summary>
        public FenixException(dynamic excecao)
        {
            Excecao = excecao;
            Tipo = excecao.nTipoExcecao;
            Mensagem = excecao.cMensagem;
            ListaChamadas = excecao.cListaChamadas;
            NumeroLinha = excecao.nNumeroLinha;
            Comando = excecao.cComando;
            Metodo = excecao.cMetodo;
        }

        public double? Tipo { get; set; }

        public string Mensagem { get; set; }

        public string ListaChamadas { get; set; }

        public double? NumeroLinha { get; set; }

        public string Comando { get; set; }

        public string Metodo { get; set; }

        public string MensagemExcecao
        {
            get
            {
                StringBuilder lcStr = new StringBuilder();
                // Each line is "label: value"; a null property leaves only the label.
                lcStr.AppendLine(string.Format("Versão dll: {0}", FenixConfig.VersaoDll));
                lcStr.AppendLine(string.Format("Mensagem: {0}", this.Mensagem));
                lcStr.AppendLine(string.Format("Tipo: {0}", this.Tipo));
                lcStr.AppendLine(string.Format("Metodo: {0}", this.Metodo));
                lcStr.AppendLine(string.Format("Comando: {0}", this.Comando));
                lcStr.AppendLine(string.Format("NumeroLinha: {0}", this.NumeroLinha));
                lcStr.AppendLine(string.Format("ListaChamadas: {0}", this.ListaChamadas));

                return lcStr.ToString();
            }
        }

        public string MensagemUsuario
        {
            get
            {
                // Bounds are inclusive. A null Tipo fails both comparisons, so the result is null.
                if (this.Tipo >= 4000 && this.Tipo <= 5000)
                    return this.Mensagem;

                return null;
            }
        }

        public bool PossuiMensagemUsuario => !string.IsNullOrEmpty(this.MensagemUsuario);

        public string MensagemErro
        {
            get
            {
                // Tipo 5500 falls between the two ranges, so both MensagemUsuario and MensagemErro
                // return null.
                if (this.Tipo >= 6000 && this.Tipo <= 7000)
                    return this.Mensagem;

                return null;
            }
        }

        public bool PossuiMensagemErro => !string.IsNullOrEmpty(this.MensagemErro);
    }
}
