/*
 * Pairs a ConfiguracaoFilialContract with a UserCredential, without the ContractBase parent that
 * most contracts here use.
 */
using GalraRo.Core.Security.Credentials;
using GalraRo.Empresa.Contratos;

namespace GalraRo.Seguranca.Contratos
{
    public class AutenticacaoContract
    {
        public ConfiguracaoFilialContract ConfiguracaoFilial { get; set; }

        public UserCredential Credential { get; set; }
    }
}
