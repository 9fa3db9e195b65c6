/*
 * Search target kinds numbered from 1, with no zero member.
 */
namespace GalraRo.Comum
{
    public enum TipoPesquisa
    {
        Produto = 1,
        Cliente = 2
    }
}
