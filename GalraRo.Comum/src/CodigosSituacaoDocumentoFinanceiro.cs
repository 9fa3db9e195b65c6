/*
 * Fixed numeric codes for three financial document situations, held as enum values.
 */
namespace GalraRo.Comum
{
    public enum CodigosSituacaoDocumentoFinanceiro
    {
        Pago = 2346,
        AVista = 1159,
        Entrada = 1160
    }
}
