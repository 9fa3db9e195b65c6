/*
 * Contract for uploading bytes under a folder and key, and getting URLs.
 */
namespace GalraRo.Core.Gateways
{
    [ObjectMapAttribute("StorageGateway")]
    public interface IStorageGateway
    {
        string GetUrl(string folder, string key);
        string Upload(string folder, string key, byte[] buffer);
    }
}
