namespace GalraRo.Seguranca.Dominio.Repositorios
{
	using System.Collections.Generic;
	using GalraRo.Core;
	using GalraRo.Data;
	using GalraRo.Seguranca.Dominio.Entidades;

	/// <summary>
	/// Repositório de coluna de grid do usuário
	/// </summary>
	[ObjectMap("UsuarioColunaGridRepository")]
	public interface IUsuarioColunaGridRepository : IRepositoryBase<UsuarioColunaGrid>
	{
		/// <summary>
		/// Lista as colunas do usuário
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário</param>
		/// <param name="codigoGrid">Código da grid</param>
		/// <returns>Colunas do usuário</returns>
		IList<UsuarioColunaGrid> ListarColunas(int codigoUsuario, int codigoGrid);

		/// <summary>
		/// Obtém a coluna do usuário
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário</param>
		/// <param name="codigoColuna">Código da coluna</param>
		/// <returns>Coluna do usuário</returns>
		UsuarioColunaGrid ObterColuna(int codigoUsuario, int codigoColuna);
	}
}
