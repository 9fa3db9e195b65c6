/*
 * Runs the tool named by the first command-line argument and returns its result as the process
 * exit code, or -1 when no tool matches.
 */
namespace GalraRo.Instalador.Tools
{
    public class Program
    {
        public static int Main(string[] args)
        {
            TaskTool tool = TaskTool.Create(args);

            return tool != null ? tool.Execute() : -1;
        }
    }
}
