// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class "Endereco":
// the neighbourhoods registered in the database (section "bairros": oid, bairro), all of them or those
// whose name holds the text asked.
using System;
using System.Linq;

namespace fenix
{
    public class Endereco : ObjetoNegocio
    {
        public string ObterListaBairros(string bairro)
        {
            return Listar(Dados.Linhas("bairros")
                .Where(b => Contem((string)b["bairro"], bairro)));
        }
    }
}
