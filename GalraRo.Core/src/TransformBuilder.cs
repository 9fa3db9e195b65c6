/*
 * Wraps an optional caller-supplied conversion to T, for one object or for a whole list, and
 * exposes it through the non-generic ITransformBuilder interface. Each constructor sets only one
 * of the two delegates. The side that is left null falls back to the generic TransformExtensions
 * methods, so either call still works whichever constructor was used.
 */
using System;
using System.Collections.Generic;

namespace GalraRo.Core
{
    public class TransformBuilder<T> : ITransformBuilder
    {
        public TransformBuilder(Func<object, T> action)
        {
            Action = action;
        }

        public TransformBuilder(Func<System.Collections.IList, IList<T>> action)
        {
            ActionList = action;
        }

        public Func<object, T> Action { get; set; }

        public Func<System.Collections.IList, IList<T>> ActionList { get; set; }

        public object Instance { get; set; }

        /// <summary>
        /// Explicit implementation so callers holding only ITransformBuilder reach the typed
        /// Transform, with the result boxed as object.
        /// </summary>
        object ITransformBuilder.Transform(object instance)
        {
            return Transform(instance);
        }

        public T Transform(object instance)
        {
            // With no single-item delegate, for example when built through the list constructor,
            // the shared TransformExtensions conversion is used.
            if (Action == null)
            {
                return TransformExtensions.Transform<T>(instance);
            }

            return Action(instance);
        }

        public IList<T> TransformList(System.Collections.IList list)
        {
            // Likewise, a builder created with the single-item constructor has no list delegate
            // and uses TransformExtensions.TransformList.
            if (ActionList == null)
            {
                return TransformExtensions.TransformList<T>(list);
            }

            return ActionList(list);
        }
    }
}
