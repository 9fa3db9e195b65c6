/*
 * Holds login form input (user and password, both required by data annotations), plus a
 * credential, a return URL and an encrypted local data payload. The payload is decrypted when
 * assigned and parsed lazily as JSON.
 */
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Security.Cryptography;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace GalraRo.Security
{
    public class AutenticacaoContract
    {
        #region Campos e Propriedades


        [Display(Description = "Senha")]
        [Required(ErrorMessage = "O campo \"senha\" é de preenchimento obrigatório.")]
        [DataType(DataType.Password)]
        public string Senha { get; set; }

        [Display(Name = "Usuário", Description = "Usuário")]
        [Required(ErrorMessage = "O campo \"usuário\" é de preenchimento obrigatório.")]
        public string Usuario { get; set; }


        #endregion

        private string _localData;
        private object _localDataObject;
        public UserCredential Credential { get; set; }
        public string LocalData
        {
            get
            {
                return _localData;
            }
            set
            {
                // Null or empty input is ignored, so the previous value stays. Otherwise the value
                // is decrypted with the licenciamentoKey app setting.
                if (!string.IsNullOrEmpty(value))
                    _localData = AESCryptor.Decrypt(value, System.Configuration.ConfigurationManager.AppSettings["licenciamentoKey"]);
            }
        }
        public object LocalDataObject
        {
            get
            {
                // A non-null parse result is cached, so later LocalData changes no longer affect
                // it.
                return _localDataObject ?? (_localDataObject = !string.IsNullOrEmpty(LocalData) ? JsonConvert.DeserializeObject(LocalData) : null);
            }
        }

        public string ReturnUrl { get; set; }



    }
}
