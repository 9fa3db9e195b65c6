using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;
using GalraRo.Spring.Linq;

namespace GalraRo.Entidades.Financeiro
{
    /// <summary>
    /// Payable; every field comes from DocumentoOrigem.
    /// </summary>
    public class ContaPagar : DocumentoOrigem
    {
        #region Propriedades

        #endregion
    }
}
