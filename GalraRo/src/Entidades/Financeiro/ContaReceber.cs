/*
 * A DocumentoOrigem with one extra link, to a BorderoAReceber; every other field is inherited.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Financeiro
{
    public class ContaReceber : DocumentoOrigem
    {
        #region Propriedades

        public virtual BorderoAReceber BorderoAReceber { get; set; }

        #endregion
    }
}
