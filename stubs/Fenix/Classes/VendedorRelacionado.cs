// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "VendedorRelacionado": the salespeople that may be related to clients (marked "relacionado").
using System.Linq;

namespace fenix
{
    public class VendedorRelacionado : ObjetoNegocio
    {
        public string BuscarLista() => Listar(Dados.Linhas("vendedores").Where(v => (bool?)v["relacionado"] == true).Select(Vendedor.Linha));
    }
}
