// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarCreditosCliente": the credits of a client ("creditosCliente" of the database).
using System.Linq;

namespace fenix
{
    public class ctrClassConsultarCreditosCliente : ObjetoNegocio
    {
        public int nOidCliente { get; set; }

        public string Consultar() => Listar(Dados.Linhas("creditosCliente").Where(c => (int)c["cliente"] == nOidCliente));
    }
}
