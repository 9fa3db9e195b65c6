/*
 * For each program name, scans the PATH directories in order and reports the first one holding
 * that name as given, or with ".exe" or ".cmd" added. Check returns one result per input, in the
 * same order.
 */
using System;
using System.IO;
using System.Linq;
namespace GalraRo.Instalador.UseCases.PosInstallationChecks
{
    public class CheckProgramsInPathResult
    {
        public string ProgramName { get; set; }
        public string Path {get; set;}
    }
    public class CheckProgramsInPath
    {
        // Verifica se os programas estao no path.
        // Retorna um resultado por programa da entrada; Path fica nulo para os nao achados
        public CheckProgramsInPathResult[] Check(string[] programs) => 
            programs.Select(programName => new CheckProgramsInPathResult(){
                ProgramName = programName,
                Path = _PathOfProgram(programName)
            }).ToArray();

        public string _PathOfProgram(string programName)
        {
            string pathsString = Environment.GetEnvironmentVariable("PATH");
            // The first matching directory in PATH order is returned, following PATH's search
            // order. If none matches, the result is null.
            return pathsString.Split(Path.PathSeparator).FirstOrDefault(path => _PathContainsFile(path, programName));
        }

        /// <summary>
        /// Three candidates are tried: the bare name, name.exe and name.cmd.
        /// </summary>
        public bool _PathContainsFile(string path, string programName) => 
            new[]
            {
                Path.Combine(path, programName),
                Path.Combine(path, programName + ".exe"),
                Path.Combine(path, programName + ".cmd")
            }.Any(System.IO.File.Exists);
    }

}
