/*
 * Holds an address classification's integer code and name, with no base class.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ClassificacaoEnderecoContract
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
