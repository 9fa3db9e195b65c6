/*
 * Takes every field and the repository base from DocumentoOrigem and adds nothing of its own.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Financeiro
{
    public class ContaPagar : DocumentoOrigem
    {
        #region Propriedades

        #endregion
    }
}
