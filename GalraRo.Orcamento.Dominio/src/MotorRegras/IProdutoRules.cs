using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Regras de Produto; as entidades de produto a nomeiam como tipo de regras e não chamam nenhum membro.
    /// </summary>
    [ObjectMap("ProdutoRules")]
    public interface IProdutoRules
    {
    }
}
