/*
 * Handles user rules in two ways: group, password and save operations are passed to an
 * InvokeContext built around the given user, while login, logoff and password checks go through
 * FenixContext sessions. Authenticar logs in on the current session context or a new one and
 * registers that context in FenixSession. It then builds a UserCredential from the logged-in
 * user's branch and company data and stores it as the current credential. FazerLogoffUsuario finds
 * the context by the credential's SessionId, so it only reaches contexts that FenixSession holds.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Entidades.Seguranca;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Seguranca;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Security;
using GalraRo.Spring.Data;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Regras
{
	public class UsuarioRules : IUsuarioRules
	{
		public void AdicionarGrupo(Usuario usuario, int codigoGrupo)
		{
			// Each mutating method opens one InvokeContext per call and disposes it through using,
			// even when the call throws.
			using (var x = new InvokeContext(usuario))
			{
				x.Call(i => i.AdicionarGrupo(codigoGrupo));
			}
		}
		public UserCredential Autenticar(string usuario, string senha, string estacao)
		{
			FenixContext sessaoAtual = FenixSession.GetCurrent();
			FenixContext fenixContext = sessaoAtual ?? new FenixContext();
			int loginOK = fenixContext.FazerLoginUsuario(usuario, senha, estacao);
			// A zero result means the login was refused, and the context's LogUsuario text becomes
			// the exception message.
			if (loginOK == 0)
			{
				string mensagemOn = fenixContext.LogUsuario;
				// A context opened for this login is disposed before throwing, so a refused login
				// leaves no open session behind; a current session context stays usable.
				if (sessaoAtual == null)
					fenixContext.Dispose();
				throw new DomainLayerException(mensagemOn); 
			}
			FenixSession.Add(fenixContext);

			var novoUsuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();
			// When the repository finds no logged-in user, the method returns null and builds no
			// credential, but the context added above stays registered.
			if (novoUsuario == null)
				return null;

			var usuarioEntity = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Get(novoUsuario.Codigo);

			UserCredential credentialOn = new UserCredential()
			{
				Id = novoUsuario.Codigo,
				SessionId = fenixContext.IdSessao,
				Password = senha,
				Login = usuario,
				Name = usuario,
			};
			credentialOn.AddData("OidUsuario", novoUsuario.Codigo);
			credentialOn.AddData("OidFilial", novoUsuario.Filial.Oid);
			credentialOn.AddData("CodigoFilial", novoUsuario.Filial.Codigo);
			credentialOn.AddData("Filial", novoUsuario.Filial.Nome);
			credentialOn.AddData("OidEmpresa", novoUsuario.Empresa.Oid);
			credentialOn.AddData("NomeEmpresa", novoUsuario.Empresa.Nome);
			credentialOn.AddData("CodigoEmpresa", novoUsuario.Empresa.Codigo);
			credentialOn.AddData("Estacao", estacao);
			// When Get returns null, the null-conditional yields null, which is not equal to true,
			// so the user is recorded as not an administrator.
			credentialOn.AddData("Administrador", usuarioEntity?.Administrador == true);

			UsuarioLogado.SetCredential(credentialOn);

			return credentialOn;
		}
		public void DefinirGrupoPrincipal(Usuario usuario, int codigoGrupo)
		{
			using (var x = new InvokeContext(usuario))
			{
				x.Call(i => i.DefinirGrupoPrincipal(codigoGrupo));
			}
		}
		public void DefinirSenha(Usuario usuario, string senha)
		{
			// A null or empty password returns early, and no call is made.
			if (string.IsNullOrEmpty(senha))
				return;
			using (var x = new InvokeContext(usuario))
			{
				x.Call(i => i.DefinirSenha(senha));
			}
		}
		public void ExcluirGrupo(Usuario usuario, int codigoGrupo)
		{
			using (var x = new InvokeContext(usuario))
			{
				x.Call(i => i.RemoverGrupo(codigoGrupo));
			}
		}
		public void FazerLogoffUsuario(UserCredential credential)
		{
			var fenixContext = FenixSession.Get(credential.SessionId);
			// For an unknown session id, logoff does nothing.
			if (fenixContext == null)
				return;
			fenixContext.FazerLogoffUsuario();
			FenixSession.Remove(fenixContext.IdSessao);
		}
		public void Salvar(Usuario usuario)
		{
			using (var x = new InvokeContext(usuario))
			{
				x.Call(i => i.Gravar());
			}
		}
		public bool ValidarSenha(string login, string senha)
		{
			FenixContext fenixContext = FenixSession.GetCurrent(true) ?? new FenixContext();
			return fenixContext.ValidarSenhaUsuario(login, senha);
		}

	}
}
