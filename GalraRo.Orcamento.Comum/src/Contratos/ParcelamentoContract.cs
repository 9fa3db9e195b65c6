/*
 * Declares an empty class with no members or base type.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ParcelamentoContract
    {
    }
}
