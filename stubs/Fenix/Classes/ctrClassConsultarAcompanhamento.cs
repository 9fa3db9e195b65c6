// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarAcompanhamento": the follow-up notes of a client ("acompanhamentos" of the
// database), newest first.
using System;
using System.Linq;

namespace fenix
{
    public class ctrClassConsultarAcompanhamento : ObjetoNegocio
    {
        public int nIdConsultar { get; set; }

        public string Consultar()
        {
            return Listar(Dados.Linhas("acompanhamentos")
                .Where(a => (int)a["cliente"] == nIdConsultar)
                .OrderByDescending(a => Data(a["data"])));
        }
    }
}
