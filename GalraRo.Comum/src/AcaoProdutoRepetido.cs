/*
 * Enum of two choices, each tagged with a StringValue code, "0" or "1", equal to its number, plus
 * a display label.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Comum
{
    public enum AcaoProdutoRepetido
    {
        [StringValue("0", "Inserir Novo")]
        InserirNovo = 0,

        [StringValue("1", "Incrementar Quantidade")]
        IncrementarQuantidade = 1
    }
}
