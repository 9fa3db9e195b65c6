/*
 * Logs a salesperson in through the "OrcamentoVenda" instance taken from the current Fenix
 * session, then reads that salesperson's code, branch, name and last order from it into a new
 * domain entity.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Core.Exceptions;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public class VendedorRules : IVendedorRules
    {
        private const string OrcamentoClasse = "OrcamentoVenda";

        public Entidades.Vendedor Autenticar ( VendedorContract vendedor )
        {
            FenixContext fenixContext = FenixSession.GetCurrent();

            dynamic orcamento = fenixContext.ObterInstancia(OrcamentoClasse);

            orcamento.oVendedor.LimparPropriedades();
            orcamento.oVendedor.LimparLogErro();

            // The dynamic result picks one of three outcomes: null returns null to the caller,
            // false throws with the instance's LogUsuario text, and any other value continues to
            // build the entity.
            var senha = orcamento.oVendedor.EfetuarLogin(vendedor.SenhaVendedor);

            if ( senha == null )
            {
                return null;
            }
            if ( !senha )
            {
                throw new DomainLayerException(orcamento.oVendedor.LogUsuario);
            }

            var retorno = new Entidades.Vendedor
            {
                Codigo              = orcamento.oVendedor.ObterCodigo(),
                CodigoFilial        = orcamento.oVendedor.ObterFilial(),
                NomeVendedor        = orcamento.oVendedor.ObterNome(),
                UltimoPedido        = orcamento.oVendedor.ObterUltimoPedido()
            };

            // The password comes from the incoming contract, not from the Fenix instance.
            retorno.SenhaVendedor = vendedor.SenhaVendedor;

            return retorno;
        }
    }

}
