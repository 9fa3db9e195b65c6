/*
 * Gets the DLL version from the current Fenix session.
 */
using GalraRo.Integracao.Fenix;

namespace GalraRo.Dominio.Repositorios
{
    public class SistemaRepository : GalraRo.Repositorios.Comum.ISistemaRepository
    {
        public string ObterVersaoDll()
        {
            var contexto = FenixSession.GetCurrent(false);

            // Without a current session the result is null.
            return contexto == null ? null : contexto.ObterVersaoDll();
        }
    }
}
