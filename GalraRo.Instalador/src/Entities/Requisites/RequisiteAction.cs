/*
 * Base of a requisite's tests: Check returns whether the test passes, and FailDescription holds
 * the message Requisite collects when it does not.
 */
namespace GalraRo.Instalador.Entities.Requisites
{
    public abstract class RequisiteAction
    {
        public abstract bool Check();

        public Requisite Requisite { get; set; }

        public string FailDescription { get; set; }
    }
}
