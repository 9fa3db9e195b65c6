// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarContaAReceber": the open documents (accounts receivable) of a client, from the
// database's "contasAReceber", with the days overdue ("atraso") counted from the due date to today.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassConsultarContaAReceber : ObjetoNegocio
    {
        public int nIDCliente { get; set; }

        /// <summary>Kind of query asked by the caller; every open document of the client is answered.</summary>
        public string cTipoConsulta { get; set; }

        public string ConsultarContaReceberEmAberto(int nOpcao = 0)
        {
            return Listar(Dados.Linhas("contasAReceber")
                .Where(d => (int)d["cliente"] == nIDCliente)
                .Select(d =>
                {
                    var documento = (JObject)d.DeepClone();
                    var vencimento = Data(d["dtvenc"]);
                    documento["atraso"] = Math.Max(0, (DateTime.Today - vencimento).Days);
                    return documento;
                }));
        }
    }
}
