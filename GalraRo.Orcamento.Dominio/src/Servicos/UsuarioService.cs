/*
 * Service for the current user that delegates to the Usuario repository and rules and maps the
 * results to contracts. Authentication also attaches the configuration of the credential's branch,
 * fetched from the branch service.
 */
using System;

using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Security.Credentials;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring;

namespace GalraRo.Orcamento.Dominio.Servicos
{
   [Serializable]
    public class UsuarioService : IUsuarioService
    {
        public UsuarioContract Obter()
        {
            // Passes any result from the repository, including null, straight to TransformHelper.
            return TransformHelper.Transform<UsuarioContract>(DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter());
        }

        /// <summary>
        /// Login no Fenix pelas regras de Usuario; a credencial volta com a configuração (cor, logo) da filial do usuário.
        /// </summary>
        public AutenticacaoContract Autenticar(string usuario, string senha)
        {
            // The branch configuration lookup depends on the credential returned here, so
            // authentication must come first. IFilialService is fetched from the object factory on
            // each call.
            var credential = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.Autenticar(usuario, senha);

            return new AutenticacaoContract
            {
                Credential = credential,
                ConfiguracaoFilial = ObjectFactory.GetObject<IFilialService>().ObterConfiguracao(credential.CodigoFilial)
            };
        }

        /// <summary>
        /// O nome interno é o de um Enums.Parametros.
        /// </summary>
        public string ObterParametro(string nomeInterno)
        {
            // Enum.Parse is case-sensitive here. It throws for a null name or an unknown name
            // before the repository is reached, and it also accepts a numeric string, casting it
            // even when no member has that value.
            return DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterParametro((Enums.Parametros)System.Enum.Parse(typeof(Enums.Parametros), nomeInterno));
        }

        public void FazerLogoffUsuario(UserCredential credential)
        {
            // Logoff is left entirely to the Usuario rules.
            DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.FazerLogoffUsuario(credential);
        }
    }
}
