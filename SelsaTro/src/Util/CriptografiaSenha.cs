/*
 * Reversibly transforms a password by prefixing the marker {NOVA} and shifting every character
 * code up by one. Descriptografar shifts each character back down and strips the marker.
 */
using System.Linq;

namespace SelsaTro.Util
{
    public class CriptografiaSenha {
        
        public static string Criptografar(string senha)
        {
            // For example, "ab" becomes "{NOVA}ab" and then "|OPWB~bc".
            return $"{{NOVA}}{senha}".ToCharArray()
                .Aggregate(
                    "", 
                    (acc, cur) => acc + (char)(cur + 1)
                );
        }

        public static string Descriptografar(string senhaCriptografada)
        {
            return senhaCriptografada
                .ToCharArray()
                .Aggregate(
                    "", 
                    (acc, cur) => acc + (char)(cur - 1)
                )
                .Replace("{NOVA}", "");
        }
    }
}
