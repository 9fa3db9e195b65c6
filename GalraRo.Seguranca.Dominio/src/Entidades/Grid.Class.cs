namespace GalraRo.Seguranca.Dominio.Entidades
{
	using System.Linq;
	using System.Collections.Generic;
	using GalraRo.Spring.Data;
	using GalraRo.Seguranca.Dominio.Repositorios;
	using GalraRo.Seguranca.Comum.Contratos;

	/// <summary>
	/// Grid.
	/// 0..* -- 1..* Coluna de grid
	/// reesponsável por manter as colunas da grid do sistema
	/// </summary>
	public class Grid : DomainBaseRepository<Grid, IGridRepository>
	{

		#region Construtores

		/// <summary>
		/// Construtor padrão protegido - somente Spring pode utilizar
		/// </summary>
		protected Grid() {}

		/// <summary>
		/// Nova instância da <see cref="Grid"/>
		/// </summary>
		/// <param name="modulo">Módulo</param>
		/// <param name="nome">Nome</param>
		public Grid(string modulo, string nome)
		{
			this.Modulo = modulo;
			this.Nome = nome;
		}
		#endregion

		#region Propriedades

		/// <summary>
		/// Identificador único da grid
		/// </summary>
		public virtual int Codigo { get; set; }

		/// <summary>
		/// Nome da grid
		/// </summary>
		public virtual string Nome { get; set; }

		/// <summary>
		/// Módulo
		/// </summary>
		public virtual string Modulo { get; set; }

		/// <summary>
		/// Colunas de grid
		/// </summary>
		public virtual IList<ColunaGrid> Colunas { get; set; }
		#endregion

		#region Métodos de domínio

		/// <summary>
		/// Atualiza a coluna no repositório
		/// </summary>
		/// <param name="colunas">Colunas a serem atualizadas</param>
		public virtual void AtualizarColunas(IList<ColunaGridContract> colunas)
		{
			// Null or empty input returns before anything else, so no save is issued and Colunas
			// is not created.
			if ((colunas == null) || (!colunas.Any()))
			{
				return;
			}
			// Colunas may still be null on an instance that was never loaded; an empty list lets
			// the lookup and Add below run.
			this.Colunas = this.Colunas ?? new List<ColunaGrid>();
			foreach (var colunaContract in colunas)
			{
				// Columns match by exact Nome (case-sensitive string equality); an existing match
				// is left untouched, so this only adds and never removes or renames.
				var coluna = this.Colunas.FirstOrDefault(c => c.Nome == colunaContract.Nome);
				if (coluna == null)
				{
					coluna = new ColunaGrid(this, colunaContract.Nome);
					this.Colunas.Add(coluna);
				}
			}
			// A single save follows the loop, so new columns are persisted together with the grid,
			// and it runs even when nothing new was added.
			this.SaveOrUpdate();
		}

		/// <summary>
		/// Atualiza colunas do usuário
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário</param>
		/// <param name="colunas">Colunas do usuário</param>
		public virtual void AtualizarColunasUsuario(int codigoUsuario, IList<ColunaGridContract> colunas)
		{
			if ((colunas == null) || (!colunas.Any()))
			{
				return;
			}
			foreach (var colunaContract in colunas)
			{
				// Unlike AtualizarColunas, Colunas is not defaulted here, so a grid with null
				// Colunas throws; contract names with no matching column are skipped.
				var coluna = this.Colunas.FirstOrDefault(c => c.Nome == colunaContract.Nome);
				if (coluna != null)
				{
					var colunaUsuario = UsuarioColunaGrid.Repository.ObterColuna(codigoUsuario, coluna.Codigo);
					// A new row is created only when selected and absent, so repeated calls do not
					// duplicate a user's column; selected-and-present and unselected-and-absent do
					// nothing.
					if (colunaContract.Selecionada && colunaUsuario == null)
					{
						colunaUsuario = new UsuarioColunaGrid(codigoUsuario, coluna);
						colunaUsuario.SaveOrUpdate();
					}
					else if (!colunaContract.Selecionada && colunaUsuario != null)
					{
						colunaUsuario.Delete();
					}
				}
			}
		}
		#endregion
	}
}
