// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix" that the code
// drives through COM (namespace fenix). These are the members every Fenix object has: the logs the
// caller reads after each call and the exception object of a failed call.
using System;
using System.IO;

namespace fenix
{
    public abstract class ObjetoFenix
    {
        /// <summary>Message for the user left by the last call (a refusal, not a fault).</summary>
        public string LogUsuario { get; set; }

        public string LogAviso { get; set; }

        /// <summary>Internal error left by the last call.</summary>
        public string Log { get; set; }

        /// <summary>Null, or the ExcecaoFenix of the last call that failed.</summary>
        public object oExcecao { get; set; }

        protected string PastaLog { get; set; }

        // Every method answers a value, as the ERP's do: callers use the result of any call.
        public bool LimparLogErro()
        {
            LogUsuario = null;
            LogAviso = null;
            Log = null;
            oExcecao = null;
            return true;
        }

        /// <summary>
        /// A refusal the user must read: the message goes to LogUsuario and the call answers false.
        /// </summary>
        protected bool Recusar(string mensagem)
        {
            LogUsuario = mensagem;
            return false;
        }

        /// <summary>
        /// A fault: the exception object is filled (type 6000, an internal error), the error is
        /// written to the log folder when one is set, and the returned exception is thrown by the
        /// caller, as a COM call that fails.
        /// </summary>
        protected Exception Falha(string mensagem, string metodo)
        {
            Log = mensagem;
            oExcecao = new ExcecaoFenix { nTipoExcecao = 6000, cMensagem = mensagem, cMetodo = metodo, cListaChamadas = GetType().Name + "." + metodo };

            if (!string.IsNullOrEmpty(PastaLog))
                File.AppendAllText(Path.Combine(PastaLog, "fenix.log"), string.Format("{0:dd/MM/yyyy HH:mm:ss} {1}.{2}: {3}{4}", DateTime.Now, GetType().Name, metodo, mensagem, Environment.NewLine));

            return new InvalidOperationException(mensagem);
        }
    }

    /// <summary>The exception object of a failed call (oExcecao).</summary>
    public class ExcecaoFenix
    {
        public double nTipoExcecao { get; set; }
        public string cMensagem { get; set; }
        public string cListaChamadas { get; set; }
        public double nNumeroLinha { get; set; }
        public string cComando { get; set; }
        public string cMetodo { get; set; }
    }
}
