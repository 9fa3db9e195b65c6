/*
 * Writes ERROR and DEBUG lines, each prefixed with the level and a timestamp to the second,
 * synchronously to a dated log file in the user's profile folder.
 */
using System;
using System.IO;

namespace SelsaTro.Comum
{

    public class Log
    {
        public Log(string identificador)
        {
        }
        public void Error(string msg)
        {
            EscreverNoLog("ERROR " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") 
                    + " " + msg);
        }

        public void Debug(string msg)
        {
            EscreverNoLog("DEBUG " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") 
                    + " " + msg);
        }

        /// <summary>
        /// Opens, appends to and closes the file on every call, so an I/O failure propagates to the
        /// caller. A new file starts each calendar day.
        /// </summary>
        public void EscreverNoLog(string msg)
        {
            File.AppendAllText(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), 
                    "RenomearArquivosAudio-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"
                ), $"{msg}\n");
        }
    }
}
