/*
 * Formats leveled, tagged and timestamped log lines and writes them to a daily file under c:\temp
 * without blocking callers. Each instance formats and enqueues lines into a single static queue
 * shared by all instances, and a single background thread, started by the static constructor,
 * drains the queue in order and appends each line to the file. Instances hold only formatting
 * options, so many loggers with different tags can coexist.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace GalraRo.Core.Logging
{
    public class LogMU
    {
        public string[] Tags { get; set; }
        public bool IsJobLog { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// The queue is shared by every instance; Take on it blocks the writer thread while it is
        /// empty.
        /// </summary>
        private static BlockingCollection<LogData> MessageQueue { get; set; } = new BlockingCollection<LogData>();

        static LogMU ()
        {
            if (!Directory.Exists(@"c:\temp"))
            {
                Directory.CreateDirectory(@"c:\temp");
            }
                
            // Started once per type initialization; as a background thread it does not keep the
            // process alive at exit.
            new Thread(() =>
            {
                while (true)
                {
                    var logData = MessageQueue.Take();
                    var sucesso = false;
                    var tentativas = 20;
                    var segs = 1000;
                    var tentativa = 0;
                    // With tentativa starting at 0 and the test <= 20, a line gets up to 21
                    // attempts one second apart, then it is skipped and the next line is taken.
                    while (!sucesso && tentativa <= tentativas)
                    {
                        try {
                            _WriteToFile(logData);
                           sucesso = true;
                        }
                        catch(Exception ex )
                        {
                            sucesso = false;
                            tentativa++;
                            Thread.Sleep(segs);
                        }
                    }

                }
            }) { IsBackground = true }.Start();
        }

        public static void _WriteToFile(LogData log)
        {
            // The date is read at write time, so a line queued just before midnight but written
            // after it lands in the next day's file.
            File.AppendAllText($@"c:\temp\MuInstalador-{DateTime.Now.ToString("yyyy-MM-dd")}.log", log.Message);
        }

        public LogMU(string[] tags = null, bool isJobLog = false, bool enabled = true)
        {
            Tags = tags ?? new string[0];
            IsJobLog = isJobLog;
            Enabled = enabled;
        }

        public void Debug(string message)
        {
            EnqueueLog(message, "DEBUG");
        }

        public void Error(string message)
        {
            EnqueueLog(message, "ERROR");
        }

        public void Warn(string message)
        {
            EnqueueLog(message, "WARN");
        }

        public void Info(string message)
        {
            EnqueueLog(message, "INFO");
        }

        /// <summary>
        /// The Tap overloads log a value at DEBUG level and return it unchanged, so a logging call
        /// can wrap an expression inline.
        /// </summary>
        public T Tap<T>(Func<T> fn)
        {
            var result = fn();
            Debug($"{result}");

            return result;
        }

        public T Tap<T>(string message, Func<T> fn)
        {
            var result = fn();
            Debug($"{message} {result}");

            return result;
        }

        public T Tap<T>(T value)
        {
            Debug($"{value}");

            return value;
        }

        public T Tap<T>(string message, T value)
        {
            Debug($"{message} {value}");

            return value;
        }

        public void Performance(string message)
        {
            EnqueueLog(message, "PERFORMANCE");
        }

        private void EnqueueLog(string message, string logType = "DEBUG")
        {
            // Joins tags with spaces inside brackets: ["a","b"] aggregates to " a b", Substring(1)
            // drops the leading space, giving "[a b]"; no tags give "[]".
            var buildTags = new Func<string[], string>(tags_ =>
            {
                return (tags_ ?? new string[0]).Length > 0
                    ? "[" + tags_.Aggregate("", (acc, cur) => $"{ acc} {cur}").Substring(1) + "]"
                    : "[]";
            });

            // Enabled is checked when a message is enqueued, so lines queued before it is turned
            // off are still written.
            if (Enabled)
                MessageQueue.Add(new LogData { Message = $"{logType} {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")} {buildTags(Tags)} {message}\n" });
        }
    }
}
