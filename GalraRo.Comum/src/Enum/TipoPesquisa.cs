/*
 * Search kinds start at 1, so the default 0 names no member.
 */
namespace GalraRo.Comum.Enum
{
    public enum TipoPesquisa
    {
        Produto = 1,

        Cliente = 2,
    }
}
