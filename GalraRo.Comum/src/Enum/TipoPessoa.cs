/*
 * Implicit values: Fisica is 0 and Juridica is 1.
 */
namespace GalraRo.Comum.Enum
{
    public enum TipoPessoa
    {
        Fisica,
        Juridica
    }
}
