/*
 * Maps two person categories to fixed, non-consecutive numeric codes.
 */
namespace GalraRo.Comum
{
    public enum CategoriaPessoa
    {
        Fornecedor = 2125,
        Cliente = 2121,
    }
}
