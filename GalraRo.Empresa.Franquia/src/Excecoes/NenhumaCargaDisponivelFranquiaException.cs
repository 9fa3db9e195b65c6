/*
 * Domain-layer exception for when no load is available; its only constructor passes a fixed
 * Portuguese message to the base.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Empresa.Franquia.Excecoes
{
    public class NenhumaCargaDisponivelFranquiaException : DomainLayerException
    {
        public NenhumaCargaDisponivelFranquiaException()
            : base("Nenhuma carga disponível")
        {
        }
    }
}
