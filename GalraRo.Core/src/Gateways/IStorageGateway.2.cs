/*
 * Uploads bytes under a folder and key and resolves their URL.
 */
namespace GalraRo.Core.Gateways
{
    [ObjectMap("StorageGateway")]
    public interface IStorageGateway
    {
        string GetUrl(string folder, string key);
        string Upload(string folder, string key, byte[] buffer);
    }
}
