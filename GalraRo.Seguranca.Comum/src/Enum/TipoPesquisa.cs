/*
 * Two search targets, product and client, numbered from 1, so zero has no name.
 */
using System;

namespace GalraRo.Seguranca.Comum.Enum
{
    public enum TipoPesquisa
    {
        Produto = 1,
        Cliente = 2
    }
}
