/*
 * Maps an ASCII string to capital letters, one per byte plus a final letter from the running
 * total, mixing each byte with the sum of all bytes, its position from the end and tipo.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System.Text;

    public static class MUCryptor
    {
        public static string Crypt(string param, int tipo)
        {
            int iRes = 0;
            int iResTot = 0;
            int iAux = 0;

            string sParam = param;

            byte[] asciiBytes = Encoding.ASCII.GetBytes(param);

            string valCriptografado = "";

            foreach (byte vari in asciiBytes)
            {
                iRes += vari;
            }


            int i = asciiBytes.Length; ;

            foreach (byte vari in asciiBytes)
            {
                // Example: "A" with tipo 1 gives (65*19 + 65 + 0 - 7) = 1293, and 1293 % 26 + 65 =
                // 84, so the result is "TT".
                iAux = (((vari * 19) + iRes + (i - 1)) - 7) * tipo;
                iResTot = iResTot + iAux;
                iAux = (iAux % 26) + 65;

                valCriptografado = valCriptografado + ((char)iAux).ToString();
                i -= 1;
            }

            iResTot = (iResTot % 26) + 65;

            valCriptografado = valCriptografado + ((char)iResTot).ToString();

            return valCriptografado;

        }
    }
}
