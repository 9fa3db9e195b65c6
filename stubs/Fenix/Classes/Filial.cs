// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class "Filial":
// the branches of the database; the object is positioned on one branch (DefinirValor...) and read.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Filial : ObjetoNegocio
    {
        private JObject _filial;

        public string BuscarLista() => Listar(Dados.Linhas("filiais"));

        public bool DefinirValor(int oid)
        {
            return Posicionar(Dados.Linhas("filiais").FirstOrDefault(f => (int)f["oid"] == oid), oid.ToString());
        }

        public bool DefinirValorPorCodigo(string codigo) => DefinirValorPorCodigo("Codigo", codigo);

        public bool DefinirValorPorCodigo(string campo, string valor)
        {
            if (!string.Equals(campo, "Codigo", StringComparison.OrdinalIgnoreCase))
                throw Falha(string.Format("Campo {0} desconhecido.", campo), "DefinirValorPorCodigo");

            return Posicionar(Dados.Linhas("filiais").FirstOrDefault(f => (string)f["filial"] == valor), valor);
        }

        public int ObterOID() => (int?)_filial?["oid"] ?? 0;

        public int ObterIdObjeto() => ObterOID();

        public string ObterCodigo() => (string)_filial?["filial"];

        public string ObterNome() => (string)_filial?["nome"];

        public string ObterIdentificador() => (string)_filial?["Identificador"];

        private bool Posicionar(JObject filial, string chave)
        {
            _filial = filial;
            return _filial != null || Recusar(string.Format("Filial {0} não encontrada.", chave));
        }
    }
}
