/*
 * Describes one external step a package runs: executable, arguments, whether it goes through
 * cmd.exe, an optional platform filter and a working directory, and renders it as text for logs.
 */
using System;

namespace GalraRo.Instalador.Entities
{
    public class Command
    {
        public string Exec { get; set; }
        public string Arguments { get; set; }
        public Boolean Cmd { get; set; }
        public Platform? TargetPlatform { get; set; }
        public WorkingDirectory WorkingDirectory { get; set; }

        public override string ToString()
        {
            var details = string.IsNullOrEmpty(Arguments) ? Exec : Exec + ' ' + Arguments;
            return Cmd ? ($"cmd.exe /c {details}") : details;
        }
    }
}
