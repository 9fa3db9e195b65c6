using System;

using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Security.Credentials;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Servicos
{
   /// <summary>
   /// Thin facade over the Usuario repository and rules; it holds no state.
   /// </summary>
   [Serializable]
    public class UsuarioService : IUsuarioService
    {
        public UsuarioContract Obter()
        {
            return TransformHelper.Transform<UsuarioContract>(DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter());
        }

        /// <summary>
        /// The logoff logic lives in the rules. This only forwards the caller's credential.
        /// </summary>
        public void FazerLogoffUsuario(UserCredential credential)
        {
            DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Rules.FazerLogoffUsuario(credential);
        }
    }
}
