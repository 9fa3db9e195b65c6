// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ProfissionalLista": the professionals (architects, painters...) of the database who may be related
// to a quote (section "profissionais": oid, profissional (the name), externo).
using System.Linq;

namespace fenix
{
    public class ProfissionalLista : ObjetoNegocio
    {
        /// <summary>The professionals whose name has the text given (all when none is).</summary>
        public string ObterListaDeProfissionais(string nome)
        {
            return Listar(Dados.Linhas("profissionais").Where(p => Contem((string)p["profissional"], nome)));
        }
    }
}
