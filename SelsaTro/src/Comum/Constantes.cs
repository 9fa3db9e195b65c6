/*
 * Holds two fixed short string identifiers, one for a certificate and one for a key, shared as
 * static readonly fields.
 */
namespace SelsaTro.Comum
{
    public static class Constantes
    {
        public static readonly string nomeCertificadoItau = "5a58ff";
        public static readonly string nomeChaveItau = "ff589b";
    }
}
