/*
 * Maps one object to another; Context holds one such builder.
 */
namespace GalraRo.Core
{
    public interface ITransformBuilder
    {
        object Transform(object instance);
    }
}
