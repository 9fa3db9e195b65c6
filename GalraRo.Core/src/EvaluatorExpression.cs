/*
 * Holds one extra expression for an Evaluator, which fills MethodName, Method and Instance when it
 * compiles. Execute invokes the bound method and rethrows failures as InvalidOperationException
 * naming the expression.
 */
using System;
using System.Reflection;

namespace GalraRo.Core
{
    public class EvaluatorExpression
    {
        public EvaluatorExpression(string expression) =>
            this.Expression = expression;

        #region propriedades
        public string Expression { get; set; }
        public object Instance { get; set; }
        public MethodInfo Method { get; set; }
        public string MethodName { get; set; }
        #endregion
        public object Execute()
        {
            try
            {
                // Returns null while no method is bound, that is, before the owning Evaluator has
                // run.
                return this.Method?.Invoke(this.Instance, new object[] { });
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Expressão: {this.Expression}, Falha: {(ex.InnerException?.Message ?? ex.Message)}", ex.InnerException ?? ex);
            }
        }

        public T Execute<T>() =>
            (T)this.Execute();
    }
}
