/*
 * Two-state operation result, where zero means success and one means error.
 */
namespace SelsaTro.Comum
{
    public enum StatusOperacao
    {
        SUCESSO = 0,
        ERRO = 1
    }
}
