/*
 * Domain error for a lookup that found no record, with a fixed message.
 */
namespace GalraRo.Core.Exceptions
{
    public class RegisterNotFoundException : DomainLayerException
    {
        public RegisterNotFoundException()
            : base("Nenhum registro encontrado.")
        {

        }
    }
}
