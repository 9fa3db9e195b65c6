// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultarSistemaTintometrico": a query by type; type "3" lists the tint systems
// ("sistemasTintometricos"), the only type the code asks for.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassConsultarSistemaTintometrico : ObjetoNegocio
    {
        public string cTipoConsulta { get; set; }

        public string Consultar()
        {
            return Listar(cTipoConsulta == "3" ? Dados.Linhas("sistemasTintometricos") : Enumerable.Empty<JObject>());
        }
    }
}
