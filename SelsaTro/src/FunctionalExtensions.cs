/*
 * Lets any value be passed into a function or action in call-chain style, returning the function's
 * result.
 */
using System;

namespace SelsaTro {
    public static class FunctionalExtensions {
        public static R Pipe<A,R>(this A value, Func<A, R> fn) {
            return fn(value);
        }
        public static void Pipe<A>(this A value, Action<A> action) {
            action(value);
        }
    }
}
