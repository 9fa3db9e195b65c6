/*
 * Wraps a transformation to T behind the non-generic ITransformBuilder interface, holding either a
 * per-object delegate or a per-list delegate depending on the constructor used. Transform and
 * TransformList call their delegate when it is set and otherwise fall back to the generic
 * Transform and TransformList extensions, so a builder made with only one kind of delegate still
 * serves both operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraRo.Core
{
    /// <summary>
    /// Clase concreta de ITransformBuilder.
    /// </summary>
    /// <typeparam name="T">Tipo de dato a transformar</typeparam>
    public class TransformBuilder<T> : ITransformBuilder
    {
        #region Propiedades

        /// <summary>
        /// Accion para transformar un objecto
        /// </summary>
        public Func<object, T> Action { get; set; }

        /// <summary>
        /// Acción para transformar una lista de objetos.
        /// </summary>
        public Func<IList, IList<T>> ActionList { get; set; }

        /// <summary>
        /// Instancia asociada a la configuración del mapa.
        /// </summary>
        public object Instance { get; set; }

        #endregion

        #region Constructores

        /// <summary>
        /// Constructor de la clase.
        /// </summary>
        /// <param name="action">Accion que se ejecuta para la transformación.</param>
        public TransformBuilder(Func<object, T> action)
        {
            // ActionList stays null, so TransformList on this builder uses the extension fallback.
            Action = action;
        }

        /// <summary>
        /// Constructor de la clase.
        /// </summary>
        /// <param name="action">Accion que se ejecuta para la transformación.</param>
        public TransformBuilder(Func<IList, IList<T>> action)
        {
            // Action stays null, so Transform on this builder uses the extension fallback.
            ActionList = action;
        }

        /// <summary>
        /// Ejecutar transformación del objeto enviado como parametro.
        /// </summary>
        /// <param name="instance">Entidad.</param>
        /// <returns>Retorna un modelo.</returns>
        object ITransformBuilder.Transform(object instance)
        {
            // Lets callers holding only ITransformBuilder reach the typed Transform; a value-type
            // result is boxed.
            return Transform(instance);
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Ejecutar transformación del objeto enviado como parametro.
        /// </summary>
        /// <param name="instance">Entidad.</param>
        /// <returns>Retorna un modelo.</returns>
        public T Transform(object instance)
        {
            // Action is checked on every call, so a delegate assigned through the setter after
            // construction takes effect on the next call.
            return Action != null ? Action.Invoke(instance) : instance.Transform<T>();
        }

        /// <summary>
        /// Transforma una lista de entidades según el mapa.
        /// </summary>
        /// <param name="list">Lista de entidades que se desen transformar.</param>
        /// <returns>Lista transformados.</returns>
        public IList<T> TransformList(IList list)
        {
            // The whole list goes to the delegate in one call, so ActionList controls the order
            // and size of the returned list.
            return ActionList != null ? ActionList.Invoke(list) : list.TransformList<T>();
        }

        #endregion
    }
}
