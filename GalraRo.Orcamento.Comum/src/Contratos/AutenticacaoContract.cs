/*
 * Pairs a UserCredential with a ConfiguracaoFilialContract and derives from no base class.
 */
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AutenticacaoContract
    {
        public UserCredential Credential { get; set; }
        public ConfiguracaoFilialContract ConfiguracaoFilial { get; set; }
    }
}
