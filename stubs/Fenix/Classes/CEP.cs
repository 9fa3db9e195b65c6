// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class "CEP": the
// postal codes of the database (section "ceps": cep in digits, tipoLogradouro, logradouro, bairro,
// oidCidade); the object is positioned on one code (DefinirValor) and read, the city and its state
// from the section "cidades".
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CEP : ObjetoNegocio
    {
        private JObject _cep;
        private JObject _cidade;

        public bool DefinirValor(string cep)
        {
            _cep = Dados.Linhas("ceps").FirstOrDefault(c => (string)c["cep"] == cep);
            _cidade = _cep == null ? null : Dados.Linhas("cidades").FirstOrDefault(c => (int)c["oid"] == (int)_cep["oidCidade"]);
            return _cep != null || Recusar(string.Format("CEP {0} não encontrado.", cep));
        }

        public string ObterTipoLogradouro() => (string)_cep?["tipoLogradouro"];
        public string ObterLogradouro() => (string)_cep?["logradouro"];
        public string ObterBairro() => (string)_cep?["bairro"];
        public int ObterOIDCidade() => (int?)_cidade?["oid"] ?? 0;
        public string ObterCidade() => (string)_cidade?["nome"];
        public int ObterOIDUF() => (int?)_cidade?["oidEstado"] ?? 0;
        public string ObterUF() => (string)_cidade?["uf"];
    }
}
