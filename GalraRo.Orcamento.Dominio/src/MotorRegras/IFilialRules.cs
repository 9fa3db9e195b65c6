using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Regras de Filial (GalraRo.Orcamento.Dominio.Regras.Fenix FilialRules); a entidade Filial a nomeia e não chama nenhum membro.
    /// </summary>
    [ObjectMap("FilialRules")]
    public interface IFilialRules
    {
    }
}
