/*
 * Tagged logger whose instances only format lines and push them onto one static queue. A single
 * background thread, started by the static constructor, drains the queue and appends each line to
 * a daily file under c:\temp. Because all instances share that queue and writer, lines keep their
 * enqueue order and file writes never overlap. The consumer is a background thread, so lines still
 * queued when the process exits are not written.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace GalraRo.Core.Logging
{
    public class LogMU
    {
        public string[] Tags { get; set; }
        public bool IsJobLog { get; set; }
        public bool Enabled { get; set; }

        private static BlockingCollection<LogData> MessageQueue { get; set; }

        static LogMU()
        {
            MessageQueue = new BlockingCollection<LogData>();
            if (!Directory.Exists(@"c:\temp"))
            {
                Directory.CreateDirectory(@"c:\temp");
            }
            new Thread(() =>
            {
                while (true)
                {
                    // Take blocks until an item arrives, so the thread waits idle instead of
                    // spinning.
                    var logItem = MessageQueue.Take();

                    bool sucesso = false;
                    int maxTentativasDeEnvio = 20;

                    //tempo entre envios (em milisegundos)
                    int timeWait = 1000;

                    int tentativas = 0;
                    // The <= test allows 21 attempts, one second apart. After the last failure the
                    // line is dropped and the thread moves on to the next one.
                    while (!sucesso && tentativas <= maxTentativasDeEnvio)
                    {
                        try
                        {
                            _WriteToFile(logItem);
                            sucesso = true;  //interrompe loop
                        }
                        catch (Exception)
                        {
                            sucesso = false;  //prossegue loop
                            tentativas++;
                            Thread.Sleep(timeWait);
                        }
                    }

                }
            }) { IsBackground = true }.Start();
        }

        public static void _WriteToFile(LogData log)
        {
            // The date comes from the time of writing, not of logging, so a line queued just
            // before midnight can land in the next day's file.
            File.AppendAllText(@"c:\temp\MuInstalador-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log", log.Message);
        }

        public LogMU(string[] tags = null, bool isJobLog = false, bool enabled = true)
        {
            Tags = tags ?? new string[] { };
            IsJobLog = isJobLog;
            Enabled = enabled;
        }

        public void Debug(string message) => EnqueueLog(message, "DEBUG");
        public void Error(string message) => EnqueueLog(message, "ERROR");
        public void Warn(string message) => EnqueueLog(message, "WARN");
        public void Info(string message) => EnqueueLog(message, "INFO");
        /// <summary>
        /// The Tap overloads log a value at DEBUG and return it unchanged; the delegate forms still
        /// run fn when Enabled is false.
        /// </summary>
        public T Tap<T>(Func<T> fn)
        {
            var res = fn.Invoke();
            Debug($"{res}");
            return res;
        }
        public T Tap<T>(string message, Func<T> fn)
        {
            var res = fn.Invoke();
            Debug($"{message} {res}");
            return res;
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
        public void Performance(string message) => EnqueueLog(message, "PERFORMANCE");

        private void EnqueueLog(string message, string logType = "DEBUG")
        {
            // Tags ["a", "b"] aggregate to " a b", and Substring(1) drops the leading space to
            // give [a b]; with no tags the result is [].
            Func<string[], string> transformTag = tags_ => (tags_ ?? new string[] { }).Length <= 0 ? "[]" : "[" + tags_.Aggregate("", (acc, cur) => $"{acc} {cur}").Substring(1) + "]";
            if (Enabled)
            {
                MessageQueue.Add(new LogData() { Message = $"{logType} {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {transformTag(Tags)} {message}" + "\n" });
            }

        }
    }
}
