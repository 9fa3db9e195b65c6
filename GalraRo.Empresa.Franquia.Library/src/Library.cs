/*
 * Declares an empty Library class with only a parameterless constructor.
 */
using GalraRo.Empresa.Franquia.Library.Services;

namespace Galraro.Empresa.Franquia.Library
{
    public class Library
    {
        public Library()
        {

        }
    }
}
