namespace GalraRo.Web.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Web.Mvc;
    using GalraRo.Core;

    /// <summary>
    /// Class resposible by actions filter for parameters when route values is forced by string query.
    /// </summary>
    public class NumberParameterFilter : FilterAttribute, IActionFilter
    {
        #region Public Methods and Operators

        /// <summary>Called after the action method executes.</summary>
        /// <param name="filterContext">The filter context.</param>
        public void OnActionExecuted(ActionExecutedContext filterContext)
        {
        }

        /// <summary>Called before the action method executes.</summary>
        /// <param name="filterContext">The filter context.</param>
        public void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Only a reflected descriptor exposes the MethodInfo whose parameter list is read
            // below; with any other descriptor type the parameters stay as bound.
            var controllerActionDescriptor = filterContext.ActionDescriptor as ReflectedActionDescriptor;
            if (controllerActionDescriptor == null)
            {
                return;
            }

            ParameterInfo[] methodParameters = controllerActionDescriptor.MethodInfo.GetParameters();

            // The query is deferred, so it is evaluated once by Any and again by the loop, and
            // GetPostData is called each time.
            IEnumerable<ParameterTuple<string, Type, string>> parameters = (from p in
                                                                  methodParameters.Where(
                                                                      p =>
                                                                      p.ParameterType == typeof(double) ||
                                                                      p.ParameterType == typeof(double?) ||
                                                                      p.ParameterType == typeof(decimal) ||
                                                                      p.ParameterType == typeof(decimal?))
                                                              select
                                                                  new ParameterTuple<string, Type, string>(
                                                                  p.Name,
                                                                  p.ParameterType,
                                                                  WebHelper.GetPostData(filterContext.HttpContext, p.Name)))
                                                              .Where(p => p.Value != null);

            if (!parameters.Any())
            {
                return;
            }

            foreach (ParameterTuple<string, Type, string> parameter in parameters)
            {
                // A non-null entry means binding already produced a value, and that value is kept.
                if (filterContext.ActionParameters[parameter.Name] != null)
                {
                    continue;
                }

                if (parameter.ParameterType == typeof(double) || parameter.ParameterType == typeof(double?))
                {
                    filterContext.ActionParameters[parameter.Name] = parameter.Value.Replace(".", string.Empty).ToDouble();
                }
                else if (parameter.ParameterType == typeof(decimal) || parameter.ParameterType == typeof(decimal?))
                {
                    // The same stripping applies here, so a posted 2.000 reaches ToDecimal as
                    // 2000.
                    filterContext.ActionParameters[parameter.Name] = parameter.Value.Replace(".", string.Empty).ToDecimal();
                }
            }
        }

        #endregion
    }
}
