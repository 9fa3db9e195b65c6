/*
 * Holds a client's name and secret as two settable string properties.
 */
namespace GalraRo.Web.Security
{
    public class AuthClient
    {
        public string Name { get; set; }
        public string Secret { get; set; }
    }
}
