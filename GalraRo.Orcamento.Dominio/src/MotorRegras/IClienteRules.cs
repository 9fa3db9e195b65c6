using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Regras para Cliente
    /// </summary>
    [ObjectMap("ClienteRules")]
    public interface IClienteRules
    {
        /// <summary>
        /// Regras para cadastro de cliente
        /// </summary>
        RegrasClienteContract ObterRegrasCadastroCliente(string parametroEmail, string parametroTelefone);

        /// <summary>Salvars the specified cliente.</summary>
        void Salvar(Entidades.Clientes.Cliente cliente);
    }
}
