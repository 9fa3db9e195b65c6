namespace GalraRo.Seguranca.Dominio.Entidades
{
	using System;
	using GalraRo.Comum.Exception;
	using GalraRo.Comum.Metadata;
	using GalraRo.Comum.Util;
	using GalraRo.Core.Validation;
	using GalraRo.Spring.Data;
	using GalraRo.Security;
	using GalraRo.Seguranca.Comum;
	using GalraRo.Seguranca.Comum.Contratos;
	using GalraRo.Seguranca.Dominio.Repositorios;

	/// <summary>
	/// Representa um token de usuário para controle de sessão
	/// </summary>
	public class TokenUsuario : DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>
	{

#region Construtores

		/// <summary>
		/// Construtor padrão protegido - somente Spring pode utilizar
		/// </summary>
		protected TokenUsuario() { }
		
		/// <summary>
		/// Nova instância da classe.
		/// </summary>
		/// <param name="usuario">Usuário</param>
		/// <param name="data">Data de validade</param>
		/// <param name="hashToken">Hash token</param>
		public TokenUsuario(string usuario, DateTime data, string hashToken)
		{
			// All three values are stored as given; no check is made on the hash, user or expiry
			// date.
			this.HashToken = hashToken;
			this.Usuario = usuario;
			// DataValidade is the expiry moment for this token; nothing in this class compares it
			// with the current time.
			this.DataValidade = data;
		}

#endregion

#region Propriedades

		/// <summary>
		/// Identificador único do token
		/// </summary>
		public virtual int Codigo { get; set; }
		
		/// <summary>
		/// Hash do token
		/// </summary>
		public virtual string HashToken { get; set; }

		/// <summary>
		/// Usuário a qual o token pertence
		/// </summary>
		public virtual string Usuario { get; set; }

		/// <summary>
		/// Data de validade do token do usuário
		/// </summary>
		public virtual DateTime DataValidade { get; set; }
		

#endregion
	}
}
