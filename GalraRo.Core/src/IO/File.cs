/*
 * File-system helpers that move whole files between disk, byte arrays and in-memory streams. The
 * credentialed overloads differ when impersonation fails: Read returns null and Delete does
 * nothing, while FileToByteArray and both credentialed Write overloads throw. Stream inputs are
 * read in one call into a buffer sized from Length, so the stream needs a known length and is read
 * from its current position.
 */
using System.IO;
using GalraRo.Core.IO;
using GalraRo.Core.Security;

namespace GalraRo.Core.IO
{
    /// <summary>
    /// Static file helpers. The overloads taking domain, user and password call Impersonation.Impersonate
    /// first and Impersonation.Undo afterwards.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// Path.GetTempFileName creates the empty file, which is why it is opened with
        /// FileMode.Open. The caller owns the returned path and must delete it.
        /// </summary>
        public static string CreateTemporaryFile(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);

            string tmpFile = Path.GetTempFileName();
            using (FileStream fileStream = new FileStream(tmpFile, FileMode.Open, FileAccess.ReadWrite))
                fileStream.Write(buffer, 0, buffer.Length);

            return tmpFile;
        }

        /// <summary>
        /// A missing file is ignored rather than reported.
        /// </summary>
        public static void Delete(string path, string filename)
        {
            path = Path.Combine(path, filename);
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }

        public static void Delete(string impersonationDomain, string impersonationUser, string impersonationPassword, string path, string filename)
        {
            if (Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword))
            {
                Delete(path, filename);
                Impersonation.Undo();
            }
        }

        public static byte[] FileToByteArray(string filePath, string domain, string user, string password)
        {
            byte[] arquivoEmBytes = null;
            
            if (Impersonation.Impersonate(domain, user, password))
            {
                arquivoEmBytes = FileToByteArray(filePath);
                Impersonation.Undo();
            }
            else
            {
                // The message names the domain, user and path but not the password.
                throw new System.Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", domain, user, filePath));
            }
            
            return arquivoEmBytes;
        }

        public static byte[] FileToByteArray(string filePath)
        {
            byte[] arquivoEmBytes = null;
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var reader = new BinaryReader(fs))
                {
                    // The length comes from FileInfo and is cast to int, so the whole file is read
                    // in a single ReadBytes call.
                    var lengthDoArquivo = new FileInfo(filePath).Length;
                    arquivoEmBytes = reader.ReadBytes((int)lengthDoArquivo);
                    reader.Close();
                }
            }

            return arquivoEmBytes;
        }

        /// <summary>
        /// Copies from the stream's current position into a new MemoryStream over that buffer,
        /// positioned at 0.
        /// </summary>
        public static MemoryStream GetMemoryStream(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);

            return new MemoryStream(buffer);
        }

        public static Stream Read(string path, string filename)
        {
            Stream stream = null;

            path = Path.Combine(path, filename);
            if (System.IO.File.Exists(path))
            {
                // The file is copied into memory so its handle is closed before the stream is
                // returned; the caller owns the MemoryStream.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    var buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);

                    stream = new MemoryStream(buffer);
                }
            }
            else
            {
                // Raised without a message or file name when path plus filename does not exist.
                throw new FileNotFoundException();
            }

            return stream;
        }

        public static Stream Read(string impersonationDomain, string impersonationUser, string impersonationPassword, string path, string filename)
        {
            Stream stream = null;

            if (Impersonation.Impersonate(impersonationDomain, impersonationUser, impersonationPassword))
            {
                // The finally block makes Undo run even when the read throws, for example
                // FileNotFoundException for a missing file.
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
                // Unlike the credentialed Read, a failed impersonation here throws, with the
                // domain, user and path in the message.
                throw new System.Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", impersonationDomain, impersonationUser, path));
            }
        }

        /// <summary>
        /// Buffers the stream, then hands the bytes to the byte-array overload.
        /// </summary>
        public static void Write(string path, string filename, Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);

            Write(path, filename, buffer);
        }

        public static void Write(string path, string filename, byte[] buffer)
        {
            // CreateDirectory also creates any missing parent directories.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            path = Path.Combine(path, filename);
            // FileMode.Create truncates an existing file, so each write replaces the content
            // rather than appending to it.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                fs.Write(buffer, 0, buffer.Length);
        }

        public static void Write(string impersonationDomain, string impersonationUser, string impersonationPassword, string path, string filename, string fileContent)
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
                throw new System.Exception(string.Format("Could not impersonate with user: {0}\\{1} for path: {2}", impersonationDomain, impersonationUser, path));
            }
        }

        public static void Write(string path, string filename, string fileContent)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            path = Path.Combine(path, filename);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                // Encoding.UTF8 makes StreamWriter write a byte order mark at the start of the
                // file.
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.Write(fileContent);
                }
            }
        }
    }
}
