/*
 * Values of a requisite action's type property, mapped to classes by RequisiteActionJsonConverter.
 */
namespace GalraRo.Instalador.Entities
{
    public enum RequisiteActionType
    {
        VerifyConnection,
        RegistryKeyCheckInstall
    }
}
