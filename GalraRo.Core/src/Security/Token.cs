/*
 * Joins Usuario, Senha and Ip with "§" and encrypts the result with AESCryptor under the
 * chaveTokenRest app setting; the string constructor decrypts and splits it back. ToString caches
 * the encrypted text, so changing Senha afterwards does not change the token string.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using GalraRo.Core.Security.Cryptography;

namespace GalraRo.Core.Security
{
    public class Token
    {
        private string _token { get; set; }
        private string _chave = ConfigurationManager.AppSettings["chaveTokenRest"];

        public Token(string usuario, string senha, string ip)
        {
            Usuario = usuario; 
            Senha = senha;
            Ip = ip;
        }

        public Token(string token)
        {
            _token = token;

            // decodifcando a string
            var decryptToken = AESCryptor.Decrypt(token, _chave);

            // separando o token em suas partes
            var split = decryptToken.Split('§');
            // Fewer than three "§"-separated parts throw IndexOutOfRangeException, and a "§"
            // inside a value shifts the fields.
            Usuario = split[0];
            Senha = split[1];
            Ip = split[2];
        }

        public string Ip { get; private set; }

        public string Senha { get; set; }

        public string Usuario { get; private set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(_token))
                return _token;
            var token = string.Format("{0}§{1}§{2}", Usuario, Senha, Ip);
            _token = AESCryptor.Encrypt(token, _chave);
            return _token;
        }
    }
}
