/*
 * Contract mapping one object to another; each Context can hold one.
 */
namespace GalraRo.Core
{
    public interface ITransformBuilder
    {
        object Transform(object instance);
    }
}
