/*
 * Static helpers that move whole files between disk, byte arrays and streams, each reading or
 * writing the full content in one call. Most operations come in pairs. The overload that takes a
 * domain, user and password wraps the plain overload between Impersonation.Impersonate and
 * Impersonation.Undo, so the file access runs under that account. Stream inputs are copied into a
 * byte array sized by stream.Length before being written. Reads return a MemoryStream over an
 * in-memory copy, so the file handle is closed before the method returns.
 */
using System;
using System.IO;
using GalraRo.Core.Security;

namespace GalraRo.Core.IO
{
    public static class File
    {
        /// <summary>
        /// Copies the stream into a new temporary file and returns its path; removing the file
        /// afterwards is left to the caller, for example through Delete.
        /// </summary>
        public static string CreateTemporaryFile(Stream stream)
        {
            // Converter stream em array de bytes
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);

            // Gerar o arquivo temporário
            string tempFile = Path.GetTempFileName();
            // Path.GetTempFileName has already created an empty file at this path, which is why
            // FileMode.Open succeeds here.
            using (var fs = new FileStream(tempFile, FileMode.Open, FileAccess.ReadWrite))
            {
                fs.Write(bytes, 0, bytes.Length);
            }

            return tempFile;
        }

        public static void Delete(string path, string filename)
        {
            // Folder and file name are combined, and the file is deleted only if it exists, so a
            // missing file is not an error.
            path = Path.Combine(path, filename);

            if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
        }

        public static void Delete(string impersonationDomain, string impersonationUser, string impersonationPassword, string path, string filename)
        {
            // If impersonation fails, the method returns without deleting and without raising an
            // error.
            if (!Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword)) return;

            Delete(path, filename);

            Impersonation.Undo();
        }

        /// <summary>
        /// Unlike the impersonating Delete, a failed impersonation here throws, with domain, user
        /// and path in the message.
        /// </summary>
        public static byte[] FileToByteArray(string filePath, string domain, string user, string password)
        {
            byte[] returnByte = null;

            if (Impersonation.Impersonate(domain, user, password))
            {
                returnByte = FileToByteArray(filePath);

                Impersonation.Undo();
            }
            else
            {
                throw new Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", domain, user, filePath));
            }

            return returnByte;
        }

        public static byte[] FileToByteArray(string filePath)
        {
            byte[] returnByte = null;

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var binaryReader = new BinaryReader(fs))
                {
                    // The length comes from FileInfo on the same path and is passed to ReadBytes,
                    // so the whole file is returned as one array.
                    long numBytes = new FileInfo(filePath).Length;
                    returnByte = binaryReader.ReadBytes((int)numBytes);
                    binaryReader.Close();
                }
            }

            return returnByte;
        }

        /// <summary>
        /// Copies the stream into a new array sized by its Length, so the returned MemoryStream is
        /// independent of the source and starts at position 0.
        /// </summary>
        public static MemoryStream GetMemoryStream(Stream stream)
        {
            // Converter stream em array de bytes
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);

            // Return Memory Stream
            return new MemoryStream(bytes);
        }

        public static Stream Read(string path, string filename)
        {
            Stream ret = null;
            // Throws FileNotFoundException when the combined path does not exist; otherwise the
            // file is loaded fully into memory and the FileStream is closed before the
            // MemoryStream is returned.
            path = Path.Combine(path, filename);

            if (System.IO.File.Exists(path))
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // Converter stream em array de bytes
                    var bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    ret = new MemoryStream(bytes);
                }
            }
            else throw new FileNotFoundException();

            return ret;
        }

        public static Stream Read(string impersonationDomain,
                                  string impersonationUser,
                                  string impersonationPassword,
                                  string path,
                                  string filename)
        {
            // Stays null when impersonation fails, whereas the impersonating Write overloads
            // throw; the finally block reverts impersonation even when Read throws.
            Stream stream = null;

            if (Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword))
            {
                try
                {
                    stream = Read(path, filename);
                }
                finally
                {
                    Impersonation.Undo();
                }
            }

            return stream;
        }

        public static void Write(string impersonationDomain, string impersonationUser, string impersonationPassword, string path, string filename, Stream stream)
        {
            if (Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword))
            {
                try
                {
                    Write(path, filename, stream);
                }
                finally
                {
                    Impersonation.Undo();
                }
            }
            else
            {
                throw new Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", impersonationDomain, impersonationUser, path));
            }
        }

        /// <summary>
        /// Reads Length bytes from the stream and hands them to the byte-array overload, which
        /// creates the folder and the file.
        /// </summary>
        public static void Write(string path, string filename, Stream stream)
        {
            // Converter stream em array de bytes
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);

            Write(path, filename, bytes);
        }

        public static void Write(string path, string filename, byte[] buffer)
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            path = Path.Combine(path, filename);

            // FileMode.Create overwrites an existing file, truncating it to the new content.
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                fs.Write(buffer, 0, buffer.Length);
            }
        }

        public static void Write(string impersonationDomain,
                                 string impersonationUser,
                                 string impersonationPassword,
                                 string path,
                                 string filename,
                                 string fileContent)
        {
            if (Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword))
            {
                try
                {
                    Write(path, filename, fileContent);
                }
                finally
                {
                    Impersonation.Undo();
                }
            }
            else
            {
                throw new Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", impersonationDomain, impersonationUser, path));
            }
        }

        public static void Write(string path, string filename, string fileContent)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            path = Path.Combine(path, filename);

            using (var fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                // With Encoding.UTF8 the StreamWriter writes a byte order mark before the text;
                // disposing the writer flushes it before the FileStream closes.
                using (var sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.Write(fileContent);
                }
            }
        }
    }
}
