/*
 * Gives every controller in this site typed access to two session entries: the logged-in seller
 * under "vendedor" and the branch settings under "ConfiguracaoFilial". It also derives the
 * seller's branch code and name from the seller entry. These sit on top of the inherited base
 * controller, which supplies UsuarioLogado and the result helpers the derived controllers call.
 */
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Web
{
    public class ControllerBase : GalraRo.Web.ControllerBase
    {

        public VendedorContract VendedorLogado
        {
            get
            {
                // The type test returns null instead of throwing when the key is absent or holds
                // another type.
                if (Session["vendedor"] is VendedorContract)
                    return Session["vendedor"] as VendedorContract;

                return null;
            }
            set
            {
                Session["vendedor"] = value;

                // Logging the seller out also clears the SessaoVendedorExpirada flag, so
                // VendedorAuthorizeAttribute sends its JSON notice again after the next login
                // expires.
                if (value == null)
                {
                    Session["SessaoVendedorExpirada"] = null;
                }
            }
        }

        public ConfiguracaoFilialContract ConfiguracaoFilial
        {
            get
            {
                if (Session["ConfiguracaoFilial"] is ConfiguracaoFilialContract)
                    return Session["ConfiguracaoFilial"] as ConfiguracaoFilialContract;

                return null;
            }
            set
            {
                Session["ConfiguracaoFilial"] = value;
            }
        }

        /// <summary>
        /// Returns the text "Não Informada" when no seller is in session.
        /// ClienteController._OrcamentoAberto sends this value to the service as a branch code.
        /// </summary>
        public string CodigoFilialVendedor
        {
            get
            {
                if (VendedorLogado != null)
                {
                    return VendedorLogado.CodigoFilial;
                }

                return "Não Informada";

            }
        }

        public string NomeFilialVendedor
        {
            get
            {
                if (VendedorLogado != null)
                {
                    return VendedorLogado.Filial;
                }

                return "Não Informada";
            }
        }
    }
}
