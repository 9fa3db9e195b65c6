namespace GalraRo.Atualizador.Comum
{
    /// <summary>
    /// A plugin of the updater: PluginsJob loads the *.plugin.dll files of the package
    /// GalraRo.Atualizador.Plugins and runs their plugins in ascending Priority.
    /// </summary>
    public interface IPlugin
    {
        int Priority { get; }

        void Execute();
    }
}
