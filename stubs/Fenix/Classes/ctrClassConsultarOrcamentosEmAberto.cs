// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarOrcamentosEmAberto": the open quotes of a client in a branch and a period, from
// "orcamentosEmAberto" of the database, where each quote's date is given by its age in days
// ("dias"), so that the seed stays inside the period the program asks for (the last 90 days).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassConsultarOrcamentosEmAberto : ObjetoNegocio
    {
        public string cFiltroFilial { get; set; }
        public DateTime dFiltroDataInicial { get; set; }
        public DateTime dFiltroDataFinal { get; set; }
        public int nFIltroIdCliente { get; set; }

        /// <summary>Resale quotes; the database holds no resale quotes apart, so every open quote is answered.</summary>
        public bool lRevenda { get; set; }

        public string Consultar()
        {
            return Listar(Dados.Linhas("orcamentosEmAberto")
                .Select(o =>
                {
                    var orcamento = (JObject)o.DeepClone();
                    orcamento["cdtpedido"] = DateTime.Today.AddDays(-(int)o["dias"]).ToString("dd/MM/yyyy");
                    return orcamento;
                })
                .Where(o => (int)o["cliente"] == nFIltroIdCliente
                    && (string.IsNullOrEmpty(cFiltroFilial) || (string)o["filial"] == cFiltroFilial)
                    && DateTime.Today.AddDays(-(int)o["dias"]) >= dFiltroDataInicial.Date
                    && DateTime.Today.AddDays(-(int)o["dias"]) <= dFiltroDataFinal));
        }
    }
}
