using System.Collections;
using System.Collections.Generic;
using GalraRo.Core.Contexts;
using GalraRo.Core.Reflection;

namespace GalraRo.Core
{
    /// <summary>
    /// Each call builds a new context, so property graphs cached by one call are not reused by the
    /// next.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Transforma o objeto reference em um objeto do destino
        /// </summary>
        /// <typeparam name="T">tipo final do objeto do retorno</typeparam>
        /// <param name="source">objeto que será transformado</param>
        /// <returns>objeto transformado</returns>
        public static T Transform<T>(this object source)
        {
            TransformContext<T> context = new TransformContext<T>(source);

            return context.Transform();
        }

        /// <summary>
        /// With usarMapAtributos false, Map and NoMap attributes are ignored and properties match
        /// by name only.
        /// </summary>
        public static T Transform<T>(this object source, bool usarMapAtributos)
        {
            TransformContext<T> context = new TransformContext<T>(source)
                                              {
                                                  UseMapAttribute = usarMapAtributos
                                              };
            return context.Transform();
        }

        /// <summary>
        /// Transforma o objeto reference em um objeto do destino
        /// </summary>
        /// <typeparam name="T">tipo final do objeto do retorno</typeparam>
        /// <param name="source">objeto que será transformado</param>
        /// <returns>objeto transformado</returns>
        public static T Transform<T>(this object source, object target)
        {            
            // The target is filled in place and the same object is returned.
            TransformContext<T> context = new TransformContext<T>(source, target);

            return context.Transform();
        }

        /// <summary>
        /// Uses the transform builder of the current ambient context; without one, the instance is
        /// returned unchanged.
        /// </summary>
        public static object TransformIfExistsContextTransformation(this object instance)
        {
            ITransformBuilder transform = Context.Current.TransformBuilder;

            if (transform == null)
                return instance;

            return transform.Transform(instance);
        }

        /// <summary>
        /// Transforma o objeto reference em um objeto do destino
        /// </summary>
        /// <param name="sourceList">objeto que será transformado</param>
        /// <returns>objeto transformado</returns>
        public static IList<T> TransformList<T>(this IEnumerable sourceList)
        {
            // The list is enumerated directly, so a null list is not accepted.
            TransformContext<T> context = new TransformContext<T>(sourceList);

            return context.TransformList();
        }
    }
}
