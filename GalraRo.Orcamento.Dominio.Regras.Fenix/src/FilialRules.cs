/*
 * Provides an IFilialRules implementation that declares nothing beyond an empty parameterless
 * constructor.
 */
using GalraRo.Orcamento.Dominio;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public class FilialRules : IFilialRules
    {
        public FilialRules()
        {
        }
    }
}
