/*
 * Base of every install step: Execute does the work, and Package links the step to the package it
 * belongs to.
 */
namespace GalraRo.Instalador.Entities.Actions
{
    public abstract class PackageAction
    {
        public abstract void Execute();

        public bool CanRunWithoutInstall { get; set; }

        public Package Package { get; set; }

    }
}
