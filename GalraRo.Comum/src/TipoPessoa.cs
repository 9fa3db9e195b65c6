/*
 * Two person kinds without attributes: Fisica as 0 and Juridica as 1.
 */
namespace GalraRo.Comum
{
    public enum TipoPessoa
    {
        Fisica = 0,
        Juridica = 1
    }
}
