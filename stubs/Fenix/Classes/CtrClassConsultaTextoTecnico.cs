// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaTextoTecnico": a product's technical text, in ten slices ("textosTecnicos").
using System.Linq;

namespace fenix
{
    public class CtrClassConsultaTextoTecnico : ObjetoNegocio
    {
        public string ConsultaTextoTecnico(string codigoProduto)
        {
            return Listar(Dados.Linhas("textosTecnicos").Where(t => (string)t["codpro"] == codigoProduto));
        }
    }
}
