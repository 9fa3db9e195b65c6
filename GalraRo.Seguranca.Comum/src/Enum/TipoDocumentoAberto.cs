/*
 * Three open-document kinds numbered from 1, so the default zero has no name.
 */
using System;

namespace GalraRo.Seguranca.Comum.Enum
{
    public enum TipoDocumentoAberto
    {
        ApenasAberto = 1,
        EmProtesto = 2,
        TituloVencido = 3
    }
}
