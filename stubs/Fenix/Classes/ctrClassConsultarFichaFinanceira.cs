// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarFichaFinanceira": a client's financial summary and credit limit, one row each,
// from the client's row of "fichasFinanceiras" in the database.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassConsultarFichaFinanceira : ObjetoNegocio
    {
        public int nIDCliente { get; set; }

        /// <summary>Reference date of the credit limit; the limit of the database holds for any date.</summary>
        public DateTime dDataReferencia { get; set; }

        public string ConsultarFichaResumida() => Listar(Ficha());

        public string ObterLimiteCredito()
        {
            return Listar(Ficha().Select(f => new JObject
            {
                ["limitedecredito"] = f["limitedecredito"],
                ["Descr_TipoCredito"] = f["Descr_TipoCredito"],
                ["limitemensal"] = f["limitemensal"]
            }));
        }

        private JObject[] Ficha() => Dados.Linhas("fichasFinanceiras").Where(f => (int)f["cliente"] == nIDCliente).ToArray();
    }
}
