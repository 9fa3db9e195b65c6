/*
 * Plain pair of a login name and its password.
 */
namespace GalraRo.Instalador.Entities
{
    public class User
    {
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
