using GalraRo.Core;

namespace GalraRo.Regras.Comum
{
    /// <summary>
    /// Rules of Endereco; the entities name it as their rules type and call no member of it.
    /// </summary>
    [ObjectMap("EnderecoRules")]
    public interface IEnderecoRules
    {
    }
}
