// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ParametroFenix": the system parameters of the database, by name and owner (company or branch oid).
using System;
using System.Linq;

namespace fenix
{
    public class ParametroFenix : ObjetoNegocio
    {
        public string ObterParametro(string nome, int oid)
        {
            var parametro = Dados.Linhas("parametros").FirstOrDefault(p => string.Equals((string)p["nome"], nome, StringComparison.OrdinalIgnoreCase) && (int)p["oid"] == oid);
            if (parametro == null)
            {
                Recusar(string.Format("O parâmetro {0} não está cadastrado.", nome));
                return null;
            }

            return (string)parametro["valor"];
        }
    }
}
