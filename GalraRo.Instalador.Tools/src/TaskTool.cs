/*
 * Maps the first command-line argument to a concrete task tool, which keeps the whole argument
 * array and does its work in Execute.
 */
using GalraRo.Instalador.Tools.TaskTools;

namespace GalraRo.Instalador.Tools
{
    public abstract class TaskTool
    {
        public abstract int Execute();

        public string[] Arguments { get; set; }

        protected TaskTool(params string[] arguments)
        {
            // Arguments[0] remains the command name, so subclasses read their own parameters
            // starting at index 1.
            this.Arguments = arguments;
        }

        public static TaskTool Create(params string[] arguments)
        {
            if (arguments.Length == 0)
                return null;

            // Only "checkConnection" is recognised, matched case-sensitively; an empty array or
            // any other name returns null, which Main reports as -1.
            switch (arguments[0])
            {
                case "checkConnection":
                    return new CheckConnectionTaskTool(arguments);
            }

            return null;
        }

    }
}
