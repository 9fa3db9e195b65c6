// A small working replacement of NVelocity's ExtendedProperties, written for GalraRo: the engine's settings.
using System.Collections;

namespace Commons.Collections
{
    public class ExtendedProperties : Hashtable
    {
    }
}
