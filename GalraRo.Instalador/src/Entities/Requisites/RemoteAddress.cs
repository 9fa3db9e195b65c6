/*
 * Plain data pair of a host address and a port number.
 */
namespace GalraRo.Instalador.Entities.Requisites
{
    public class RemoteAddress
    {
        public string Address { get; set; }
        public int Port { get; set; }
    }
}
