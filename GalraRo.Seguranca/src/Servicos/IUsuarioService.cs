/*
 * WCF contract for authentication, logoff, user and group maintenance, permission checks and
 * per-user grid layouts. Autenticar returns a UserCredential from a login, a password, a
 * workstation and an ip. AutenticarGerarToken returns a token contract instead. ValidarToken takes
 * a token string and an ip and returns a UserCredential, and ObterUsuarioPorToken takes a token
 * string and returns a user. Every operation declares GenericFaultException as its fault contract.
 */
using GalraRo.Core;
using GalraRo.Core.Security;
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Services;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Seguranca.Contratos;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Seguranca.Servicos
{
    [ServiceContract]
    [ObjectMap("UsuarioService")]
    public interface IUsuarioService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        GridContract AtualizarGridUsuario(Int32 codigoUsuario, String modulo, String nomeGrid,
            IList<ColunaGridContract> colunas);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UserCredential Autenticar(String usuario, String senha, String estacao, String ip);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TokenUsuarioContract AutenticarGerarToken(AutenticarContract autenticar, String ip);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void FazerLogoffUsuario(UserCredential credential);

        /// <summary>
        /// Paged: pagina and tamanhoPagina pick the slice, and the result comes wrapped in a
        /// PageMessage rather than a plain list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<UsuarioContract> Listar(String nome, Int32 pagina, Int32 tamanhoPagina);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<UsuarioContract> ListarGruposPrincipais();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<UsuarioContract> ListarGruposUsuario(Int32 codigoUsuario);

        /// <summary>
        /// Returns a concrete List, unlike the IList results of every other list operation in both
        /// service contracts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        List<PermissaoContract> ListarPermissoes(String modulo, Int32 codigoUsuario);

        /// <summary>
        /// Takes no user code, so the user it returns is not chosen by any parameter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UsuarioAutenticadoContract Obter();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UsuarioEdicaoContract ObterEdicao(Int32 codigoUsuario);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        GridContract ObterGridUsuario(Int32 codigoUsuario, String modulo, String nomeGrid);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UsuarioContract ObterUsuarioPorToken(String token);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UsuarioEdicaoContract Salvar(UsuarioEdicaoContract usuarioContract);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Boolean? UsuarioPermitidoFuncionalidadeAcao(Int32 codigoUsuario,
            String siglaFuncionalidade, String siglaAcao, Boolean validarAncestral = true);

        /// <summary>
        /// Checks a login and password pair and returns only a Boolean, with no credential.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Boolean ValidarSenhaUsuario(String login, String senha);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        UserCredential ValidarToken(string token, string ip);
    }
}
