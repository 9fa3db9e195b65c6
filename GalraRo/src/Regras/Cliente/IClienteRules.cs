/*
 * Declares the single client rule, Salvar, which takes a Cliente entity; ObjectMap tags the
 * interface with the name ClienteRules.
 */
using GalraRo.Core;
using GalraRo.Entidades.Cliente;

namespace GalraRo.Regras.Cliente
{
    [ObjectMap("ClienteRules")]
    public interface IClienteRules
    {
        void Salvar(Entidades.Cliente.Cliente cliente);

    }
}
