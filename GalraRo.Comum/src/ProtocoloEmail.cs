/*
 * Secure mail protocol choices with fixed codes, where zero means none chosen.
 */
namespace GalraRo.Comum
{
    public enum ProtocoloEmail
    {
        NaoDefinido = 0,
        SSL = 38082,
        TLS = 38083
    }
}
