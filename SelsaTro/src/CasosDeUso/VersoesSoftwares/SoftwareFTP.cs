/*
 * Identifies which software item a version check concerns, numbered from zero.
 */
namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public enum SoftwareFTP
    {
        INSTALADOR = 0,
        ATUALIZADOR = 1,
        SCRIPTS_IMPLANTACAO = 2
    }
}
