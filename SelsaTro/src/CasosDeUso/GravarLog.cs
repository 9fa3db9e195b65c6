/*
 * Appends timestamped lines to a daily log file under c:\temp. Each write runs on a newly started
 * thread, so the caller does not wait for the disk.
 */
using System;
using System.IO;
using System.Threading;

namespace SelsaTro.CasosDeUso
{
    public class GravarLog
    {
        /// <summary>
        /// A single static lock serializes all writer threads in the process, so two appends never
        /// run on the file at the same time.
        /// </summary>
        private static object LogToFileLock = new Object();

        public static Thread LogToFile(string message)
        {
            // The path and the timestamp are fixed when LogToFile is called. A line written later
            // still carries its call time and goes to that day's file.
            string filePath = "c:\\temp\\SelsaTro." +
                DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            string textToWrite = String.Format("{0} {1}\n", DateTime.Now, message);
            var thread2 = new Thread(() =>
            {
                lock (LogToFileLock) //locking here
                {
                    try
                    {
                        File.AppendAllText(filePath, textToWrite);
                    }
                    catch (Exception)
                    {
                        // log write failed; ignore so the process keeps running
                    }
                }
                return;
            });
            thread2.Start();
            // Returning the thread lets a caller Join it when the line must be on disk before
            // continuing.
            return thread2;
        }
    }
}
