/*
 * Builds a logging function bound to one file path. Each call stamps the message with the time at
 * once, appends it on a new thread, and returns that thread so the caller may Join it. A static
 * lock serialises appends across all returned functions.
 */
using System;
using System.IO;
using System.Threading;
namespace SelsaTro {
    public class LogHelper {
        private static Object LogToFileLock = new Object();

        public static Func<string, Thread> GetLogToFileFn(string filePath) {
            return (message) => {

                var textToWrite = string.Format("{0} {1}\n", DateTime.Now, message);

                var thread = new Thread(() => {
                    lock(LogToFileLock) {
                        File.AppendAllText(filePath, textToWrite);
                    }
                });

                thread.Start();
                return thread;
            };
        }
    }
}
