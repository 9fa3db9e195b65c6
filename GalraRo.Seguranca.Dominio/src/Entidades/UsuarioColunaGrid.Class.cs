namespace GalraRo.Seguranca.Dominio.Entidades
{
	using GalraRo.Core.Validation;
	using GalraRo.Comum.Exception;
	using GalraRo.Spring.Data;
	using GalraRo.Seguranca.Dominio.Repositorios;

	/// <summary>
	/// Coluna de grid do usuário
	/// </summary>
	public class UsuarioColunaGrid : DomainBaseRepository<UsuarioColunaGrid, IUsuarioColunaGridRepository>
	{

		#region Construtores

		/// <summary>
		/// Construtor padrão protegido - somente Spring pode utilizar
		/// </summary>
		protected UsuarioColunaGrid() { }
		
		/// <summary>
		/// Nova instância da <see cref="UsuarioColunaGrid"/>
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário</param>
		/// <param name="coluna">Coluna</param>
		public UsuarioColunaGrid(int codigoUsuario, ColunaGrid coluna)
		{
			// The pair of user code and column is looked up by ObterColuna, so one row is expected
			// per user and column.
			this.CodigoUsuario = codigoUsuario;
			// The full column entity is kept, so its Codigo is taken from the stored reference.
			this.Coluna = coluna;
		}
		#endregion

		#region Propriedades

		/// <summary>
		/// Código do usuário
		/// </summary>
		public virtual int CodigoUsuario { get; set; }

		/// <summary>
		/// Coluna de grid
		/// </summary>
		public virtual ColunaGrid Coluna { get; set; }
		#endregion
	}
}
