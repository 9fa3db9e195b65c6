/*
 * Pipe passes any value, even null, into a function and returns that function's result, so a call
 * chain can continue from a plain value.
 */
using System;

namespace SelsaTro.Comum
{
    public static class FunctionalExtensions
    {
        public static R Pipe<A, R>(this A value, Func<A, R> fn)
            => fn(value);
    }

}
