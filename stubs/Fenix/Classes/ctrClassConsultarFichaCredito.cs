// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarFichaCredito": the lines of a client's credit record ("fichasCredito" of the
// database), of the person type asked ("F" or "J") and of the client, when these are set.
using System.Linq;

namespace fenix
{
    public class ctrClassConsultarFichaCredito : ObjetoNegocio
    {
        public string cTipoPessoa { get; set; }
        public int nOidCliente { get; set; }

        public string Consultar(int nOpcao = 0)
        {
            return Listar(Dados.Linhas("fichasCredito")
                .Where(f => (string.IsNullOrEmpty(cTipoPessoa) || (string)f["tipoPessoa"] == cTipoPessoa)
                    && (nOidCliente == 0 || (int)f["cliente"] == nOidCliente)));
        }
    }
}
