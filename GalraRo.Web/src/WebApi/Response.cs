/*
 * Attribute that records an interface type and method name and uses reflection to store that
 * method's return type in Type. Errors during construction are logged rather than thrown, which
 * leaves Type null.
 */
using System;
using Common.Logging;

namespace GalraRo.Web.WebApi
{
    public class Response : Attribute
    {
        private ILog _logger;

        public Response(Type interfaceType, string methodName, Type[] arguments = null)
        {
            try
            {
                InterfaceType = interfaceType;
                MethodName = methodName;
                // Argument types pick one overload; without them an overloaded name makes
                // GetMethod throw, and a missing method gives null.
                Type = arguments != null ? interfaceType.GetMethod(MethodName, arguments)?.ReturnType : interfaceType.GetMethod(MethodName)?.ReturnType;
            }
            catch (Exception ex)
            {
                Logger.Error($"InterfaceType: {interfaceType.FullName} - MethodName: {methodName}");
                Logger.Error(ex);
            }
        }

        public Type InterfaceType { get; }
        public string MethodName { get; }
        public Type Type { get; }

        private ILog Logger => _logger ?? (_logger = LogManager.GetLogger<Response>());
    }
}
