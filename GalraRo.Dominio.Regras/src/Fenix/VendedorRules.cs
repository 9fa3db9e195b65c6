/*
 * Authenticates a Vendedor against the current FenixSession context by invoking the class named in
 * VendedorClasse. It clears properties, calls EfetuarLogin with the contract's password, then
 * throws any errors or user messages. When the login result is not null, the entity's fields are
 * read back from the same invocation context before it is disposed.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Regras.Fenix
{
    public class VendedorRules : IVendedorRules
    {
        #region Constantes

        private const string VendedorClasse = "Vendedor";

        #endregion
        
        #region Métodos

        public Entidades.Vendedor Autenticar(VendedorContract vendedor) {
            // Here throwErrorIfExists is false, so errors are checked only after both calls,
            // through the two Throw methods below.
            using (var context = new InvokeContext(FenixSession.GetCurrent(), VendedorClasse, throwErrorIfExists: false)) {
                context.Call(i => i.LimparPropriedades());
                // The contract's SenhaVendedor is the only value sent to the login, and the same
                // value is copied onto the returned entity.
                var result = context.Call(i => i.EfetuarLogin(vendedor.SenhaVendedor));
                context.ThrowErrorsIfExists();
                context.ThrowUserMessageIfExists();
                // A null login result yields null without any reads. Otherwise every Read must run
                // here, inside the using block, while the context is still open.
                return result == null ? null : new Entidades.Vendedor
                                                   {
                                                       Codigo = (string) context.Read(i => i.ObterCodigo()),
                                                       CodigoFilial = (string)context.Read(i => i.ObterFilial()),
                                                       Nome = (string) context.Read(i => i.ObterNome()),
                                                       UltimoPedido = (int?) context.Read(i => i.ObterUltimoPedido()),
                                                       FilialUltimoPedido = (string)context.Read(i => i.ObterFilialUltimoPedido()),
                                                       SenhaVendedor = vendedor.SenhaVendedor
                                                   };
            }
        }

        #endregion
    
    }
}
