/*
 * Thin wrapper that sends messages to named loggers obtained from Common.Logging's LogManager,
 * with one method per level, all of which funnel into Log. Before logging, Log copies any supplied
 * properties into log4net's ThreadContext so that layouts can print them. These values stay on the
 * current thread for later calls until they are overwritten.
 */
using log4net;
using log4net.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Core.Logging
{
    public static class LogHelper
    {
        public static void Debug(string logger, string message, Dictionary<string, object> properties)
        {
            Log("debug", logger, message, null, properties);
        }

        /// <summary>
        /// Uses the short type name as the logger name; for example, Error&lt;OrderService&gt; logs
        /// to "OrderService".
        /// </summary>
        public static void Error<T>(string message, Exception ex = null, Dictionary<string, object> properties = null)
        {
            Error(typeof(T).Name, message, ex, properties);
        }

        public static void Error(string logger, string message, Exception ex = null, Dictionary<string, object> properties = null)
        {
            Log("error", logger, message, ex, properties);
        }

        public static void Info(string logger, string message, Dictionary<string, object> properties)
        {
            Log("info", logger, message, null, properties);
        }

        public static void Log(string type, string logger, string message, Exception ex = null, Dictionary<string, object> properties = null)
        {
            if (properties != null && properties.Any())
            {
                foreach (var property in properties) ThreadContext.Properties[property.Key] = property.Value;
            }

            // The level name is matched case-insensitively; any other string, such as "trace",
            // logs nothing.
            switch (type.ToLower())
            {
                case "debug":
                    Common.Logging.LogManager.GetLogger(logger).Debug(message, ex);
                    break;

                case "warn":
                    Common.Logging.LogManager.GetLogger(logger).Warn(message, ex);
                    break;

                case "info":
                    Common.Logging.LogManager.GetLogger(logger).Info(message, ex);
                    break;

                case "error":
                    Common.Logging.LogManager.GetLogger(logger).Error(message, ex);
                    break;

                case "fatal":
                    Common.Logging.LogManager.GetLogger(logger).Fatal(message, ex);
                    break;
            }
        }

        public static void LogExecutionTime(string message, TimeSpan diff)
        {
            // Logs at debug level under the fixed logger "ExecutionTimeLog" and exposes the
            // elapsed time as the "diff" thread property.
            Debug("ExecutionTimeLog", message, new Dictionary<string, object>{{"diff", diff}});
        }

        public static void Warn(string logger, string message, Dictionary<string, object> properties)
        {
            Log("warn", logger, message, null, properties);
        }
    }
}
