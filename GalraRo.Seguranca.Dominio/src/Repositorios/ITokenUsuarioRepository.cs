namespace GalraRo.Seguranca.Dominio.Repositorios
{
	using GalraRo.Core;
	using GalraRo.Seguranca.Dominio.Entidades;
	using GalraRo.Data;

	/// <summary>
	/// Registered as "TokenUsuarioRepository", the object name used to resolve this repository.
	/// </summary>
	[ObjectMap("TokenUsuarioRepository")]
	public interface ITokenUsuarioRepository : IRepositoryBase<TokenUsuario>
	{
		/// <summary>
		/// Obtém o token do usuário dado o hash
		/// </summary>
		/// <param name="hash">Hash</param>
		/// <returns>Token do usuário</returns>
		TokenUsuario ObterPorHash(string hash);
	}
}
