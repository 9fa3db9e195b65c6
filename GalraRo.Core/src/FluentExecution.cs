/*
 * Runs a delegate that produces data and converts the result to T, or to a list of T, through a
 * TransformBuilder that is also published on Context.Current. Execute, List and SetTransform each
 * create a FluentExecution and hand it to a FluentExecutionMethods. That object invokes the
 * delegate, transforms the value and stores it in Result. Only the static Execute then asks the
 * context to throw any pending domain exceptions for the result.
 */
using GalraRo.Core.Contexts;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraRo.Core
{
    public class FluentExecution<T>
    {
        private TransformBuilder<T> _transformer;
        public bool IsList { get; set; }
        public T Result { get; set; }
        public TransformBuilder<T> Transformer
        {
            // Without an explicit transformer, each read builds a new one from the current IsList
            // value. A read taken before IsList changes therefore differs from one taken after.
            get { return _transformer ?? CreateTransformer(); }
            set { this._transformer = value; }
        }

        private TransformBuilder<T> CreateTransformer()
        {
            if (IsList)
            {
                Func<IList, IList<T>> action = (l) => l.TransformList<T>();
                return new TransformBuilder<T>(action);
            }
            else
            {
                Func<object, T> action = (l) => l.Transform<T>();
                return new TransformBuilder<T>(action);
            }
        }

        private FluentExecution() { }

        public static T Execute(Func<object> action)
        {
            var exec = new FluentExecution<T>();
            // Context.Current is dereferenced here, so a current context must exist before
            // calling.
            Context.Current.TransformBuilder = exec.Transformer;
            var methods = new FluentExecutionMethods<T>(exec);
            var result = methods.Execute(action);
            if (Context.Current != null)
                Context.Current.ThrowDomainExceptionsIfExists(result);
            return result;
        }

        public static IList<T> List<T>(Func<object> action)
        {
            var exec = new FluentExecution<T>();
            Context.Current.TransformBuilder = exec.Transformer;
            var methods = new FluentExecutionMethods<T>(exec);
            return methods.List(action);
        }

        public static FluentExecutionMethods<T> SetTransform(Func<object, T> action)
        {
            var exec = new FluentExecution<T>
            {
                Transformer = new TransformBuilder<T>(action)
            };
            Context.Current.TransformBuilder = exec.Transformer;
            return new FluentExecutionMethods<T>(exec);
        }

        public static T Transform(object instance) =>
            instance.Transform<T>();

        public static IList<T> TransformList(IList list) =>
            list.TransformList<T>();

    }

    public class FluentExecutionMethods<T>
    {
        public FluentExecutionMethods(FluentExecution<T> fluent)
        {
            this.Fluent = fluent;
        }

        public FluentExecution<T> Fluent { get; set; }

        public T Execute(Func<object> action)
        {
            var result = action.Invoke();
            return Fluent.Result = Fluent.Transformer.Transform(result);
        }

        public IList<T> List(Func<object> action)
        {
            // IsList is set before Transformer is read, so the lazily built transformer is the
            // list-based one.
            Fluent.IsList = true;
            var list = action.Invoke() as IList;

            // A result that is not an IList yields null, not an empty list.
            return list != null ? Fluent.Transformer.TransformList(list) : null;
        }
    }
}
