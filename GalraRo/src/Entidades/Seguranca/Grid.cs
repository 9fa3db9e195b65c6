/*
 * Screen grid whose columns are registered once and then shown per user, with visibility narrowed
 * along a chain of superior users. AtualizarColunas registers columns by name,
 * AtualizarColunasUsuario stores each user's selections, and ListarColunasUsuario combines the set
 * permitted by the hierarchy with the user's own selections.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Seguranca.Contratos;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class Grid : DomainBaseRepository<Grid, IGridRepository>
    {
        #region Construtores

        protected Grid()
        {
        }

        public Grid(string modulo, string nome)
        {
            Modulo = modulo;
            Nome = nome;
        }

        #endregion

        #region Colunas BD

        public virtual int Codigo { get; set; }

        public virtual IList<ColunaGrid> Colunas { get; set; }

        public virtual string Modulo { get; set; }

        public virtual string Nome { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Adds only names not yet present and never removes columns; the grid is saved once, after
        /// the loop.
        /// </summary>
        public virtual void AtualizarColunas(IList<ColunaGridContract> colunas)
        {
            if (colunas == null || !colunas.Any())
                return;

            Colunas = Colunas ?? new List<ColunaGrid>();
            foreach (var colunaContract in colunas)
            {
                var coluna = Colunas.FirstOrDefault(c => c.Nome == colunaContract.Nome);
                if (coluna != null)
                    continue;

                coluna = new ColunaGrid(this, colunaContract.Nome);
                Colunas.Add(coluna);
            }
            SaveOrUpdate();
        }

        /// <summary>
        /// Names not yet registered are skipped, so AtualizarColunas must run first for new
        /// columns. An existing user row is updated; otherwise a new one is created, then saved.
        /// </summary>
        public virtual void AtualizarColunasUsuario(int codigoUsuario, IList<ColunaGridContract> colunas)
        {
            if (colunas == null || !colunas.Any())
                return;

            foreach (var colunaContract in colunas)
            {
                var coluna = Colunas.FirstOrDefault(c => c.Nome == colunaContract.Nome);
                if (coluna == null)
                    continue;

                var usuarioColuna = UsuarioColunaGrid.Repository.ObterColuna(codigoUsuario, coluna.Codigo) ??
                                       new UsuarioColunaGrid(codigoUsuario, coluna);
                usuarioColuna.Selecionada = colunaContract.Selecionada;
                usuarioColuna.SaveOrUpdate();
            }
        }

        /// <summary>
        /// Returns null for an unknown user or when no column is permitted.
        /// </summary>
        public virtual IList<UsuarioColunaGrid> ListarColunasUsuario(int codigoUsuario)
        {
            var usuario = Usuario.Repository.Get(codigoUsuario);
            if (usuario == null)
                return null;
            // A user without a superior may see every column. Otherwise the permitted set is what
            // survives the superior's chain.
            var colunas = !usuario.PossuiUsuarioSuperior ? Colunas : ObterColunasHierarquiaUsuario(usuario.UsuarioSuperior.Codigo);
            if (colunas == null || !colunas.Any())
                return null;

            var colunasUsuario = UsuarioColunaGrid.Repository.ListarColunas(codigoUsuario, Codigo);

            // Every grid column is returned. Permitido marks whether the column is in the
            // permitted set, and Selecionada is false when the user has no saved row for it.
            return Colunas.Select(c => new UsuarioColunaGrid(codigoUsuario, c)
                                            {
                                                Permitido = colunas.Any(col => col.Codigo == c.Codigo), 
                                                Selecionada = colunasUsuario.FirstOrDefault(col => col.Coluna.Codigo == c.Codigo)?.Selecionada ?? false
                                            }).ToList();
        }

        /// <summary>
        /// Recursively narrows the candidate list up the hierarchy. Each user with saved rows for
        /// this grid removes the columns they lack or have not selected; a user with no rows leaves
        /// the list unchanged. Example: columns A,B,C, a superior selecting A and B, and that
        /// superior's superior selecting B leaves only B. The first call copies Colunas, so the
        /// grid's own list is not changed.
        /// </summary>
        public virtual List<ColunaGrid> ObterColunasHierarquiaUsuario(int codigoUsuario, List<ColunaGrid> colunas = null)
        {
            if (colunas == null)
            {
                colunas = new List<ColunaGrid>();
                colunas.AddRange(Colunas);
            }

			var usuario = Usuario.Repository.Get(codigoUsuario);
            if (usuario == null)
                return colunas;

            var colunasUsuario = UsuarioColunaGrid.Repository.ListarColunas(codigoUsuario, Codigo);
            if (colunasUsuario == null || !colunasUsuario.Any())
            {
                if (usuario.PossuiUsuarioSuperior)
                    colunas = ObterColunasHierarquiaUsuario(usuario.UsuarioSuperior.Codigo, colunas);
                return colunas;
            }

            // Iterates backwards so that removing an item does not skip the next one.
            for (var i = colunas.Count - 1; i >= 0 ; i--)
            {
                var coluna = colunas[i];
                if (colunasUsuario != null && colunasUsuario.All(c => c.Coluna.Codigo != coluna.Codigo) ||
                    !colunasUsuario.FirstOrDefault(c => c.Coluna.Codigo == coluna.Codigo)?.Selecionada == true)
                    colunas.Remove(coluna);
            }

            if (usuario.PossuiUsuarioSuperior)
                colunas = ObterColunasHierarquiaUsuario(usuario.UsuarioSuperior.Codigo, colunas);

            return colunas;
        }

        #endregion
    }
}
