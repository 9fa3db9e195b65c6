/*
 * Transport protocols valued by their IP protocol numbers; Unknown is -1.
 */
namespace GalraRo.Core.Net
{
    public enum Protocol
    {
        TCP = 6,
        UDP = 17,
        Unknown = -1
    }

}
