namespace GalraRo.Seguranca.Dominio.Repositorios
{
	using GalraRo.Core;
	using GalraRo.Seguranca.Dominio.Entidades;
	using GalraRo.Data;

	/// <summary>
	/// Repositório de grid
	/// </summary>
	[ObjectMap("GridRepository")]
	public interface IGridRepository : IRepositoryBase<Grid>
	{
		/// <summary>
		/// Obtém a grid dado o módulo e o nome da grid
		/// </summary>
		/// <param name="modulo">Módulo</param>
		/// <param name="nomeGrid">Nome da grid</param>
		/// <returns>Grid</returns>
		Grid Obter(string modulo, string nomeGrid);
	}
}
