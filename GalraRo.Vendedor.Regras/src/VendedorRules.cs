/*
 * Authenticates a seller by password through a Fenix invocation context on the "Vendedor" class,
 * clearing its properties before calling the login. On a non-null login result, it builds a seller
 * entity from values read on that same context plus the supplied password; otherwise it returns
 * null.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Vendedor;
using GalraRo.Vendedor.Contratos;

namespace GalraRo.Vendedor.Regras
{
    public class VendedorRules : IVendedorRules
    {
        private const string VendedorClasse = "Vendedor";

        public Entidades.Vendedor.Vendedor Autenticar(VendedorContract vendedor)
        {
            // The context is disposed when this block ends, so every read must happen inside it.
            using (var invokeContext = new InvokeContext(FenixSession.GetCurrent(true), VendedorClasse, false))
            {
                invokeContext.Call(i => i.LimparPropriedades(), true, false, null, true);

                var retorno = invokeContext.Call(i => i.EfetuarLogin(vendedor.SenhaVendedor), true, false, null, true);

                // A null login result ends with null and no getters are read.
                if (retorno != null)
                {
                    return new Entidades.Vendedor.Vendedor
                    {
                        Codigo = invokeContext.Read(i => i.ObterCodigo()),
                        CodigoFilial = invokeContext.Read(i => i.ObterFilial()),
                        Nome = invokeContext.Read(i => i.ObterNome()),
                        UltimoPedido = invokeContext.Read(i => i.ObterUltimoPedido()),
                        FilialUltimoPedido = invokeContext.Read(i => i.ObterFilialUltimoPedido()),
                        SenhaVendedor = vendedor.SenhaVendedor,
                        GerenciaOutrosVendedores = invokeContext.Read(i => i.ObterVendedorGerente())
                    };
                }

                return null;
            }
        }
    }
}
