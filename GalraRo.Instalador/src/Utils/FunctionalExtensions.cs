using System;

namespace GalraRo.Instalador.Utils
{
    /// <summary>
    /// Chains a call onto a value, as value.Pipe(fn) instead of fn(value).
    /// </summary>
    public static class FunctionalExtensions
    {
        public static R Pipe<A, R>(this A value, Func<A, R> fn) => fn(value);
    }
}
