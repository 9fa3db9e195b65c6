using GalraRo.Core;

namespace GalraRo.Dominio.Regras
{
    /// <summary>
    /// Rules of Endereco; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMapAttribute("EnderecoRules")]
    public interface IEnderecoRules
    {
    }
}
