// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "Vendedor": the salespeople of the database; EfetuarLogin finds the one of the password given (or
// DefinirValor the one of a code, as the quote's oVendedor) and the object is read; BuscarLista lists
// them by the filters added (AdicionarFiltro with a field of Enum_CodigoVendedor, Enum_NomeVendedor,
// Enum_CodigoFilial, Enum_CodigoVendedorGerente).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Vendedor : ObjetoNegocio
    {
        private JObject _vendedor;
        private readonly Dictionary<int, string> _filtros = new Dictionary<int, string>();

        /// <summary>The row key of each field code.</summary>
        private static readonly Dictionary<int, string> _campos = new Dictionary<int, string>
        {
            [1] = "codigo", [2] = "nome", [3] = "filial", [4] = "codigoGerente"
        };

        public bool LimparPropriedades()
        {
            _vendedor = null;
            return true;
        }

        public bool EfetuarLogin(string senha)
        {
            _vendedor = Dados.Linhas("vendedores").FirstOrDefault(v => (string)v["senha"] == senha);
            return _vendedor != null || Recusar("Senha do vendedor inválida.");
        }

        public bool DefinirValor(string codigo)
        {
            _vendedor = Dados.Linhas("vendedores").FirstOrDefault(v => (string)v["codigo"] == codigo);
            return _vendedor != null || Recusar(string.Format("Vendedor {0} não encontrado.", codigo));
        }

        public string ObterCodigo() => (string)_vendedor?["codigo"];

        /// <summary>Code of the salesperson's branch.</summary>
        public string ObterFilial() => (string)_vendedor?["filial"];

        public string ObterNome() => (string)_vendedor?["nome"];

        public int? ObterUltimoPedido() => (int?)_vendedor?["ultimoPedido"];

        public string ObterFilialUltimoPedido() => (string)_vendedor?["filialUltimoPedido"];

        /// <summary>Whether other salespeople have this one as their manager.</summary>
        public bool ObterVendedorGerente() => _vendedor != null && Dados.Linhas("vendedores").Any(v => (string)v["codigoGerente"] == ObterCodigo());

        public CampoVendedor Enum_CodigoVendedor => new CampoVendedor(1);

        public CampoVendedor Enum_NomeVendedor => new CampoVendedor(2);

        public CampoVendedor Enum_CodigoFilial => new CampoVendedor(3);

        public CampoVendedor Enum_CodigoVendedorGerente => new CampoVendedor(4);

        public bool LimparFiltro()
        {
            _filtros.Clear();
            return true;
        }

        public bool AdicionarFiltro(int campo, object valor)
        {
            if (!_campos.ContainsKey(campo))
                throw Falha(string.Format("Filtro {0} desconhecido.", campo), "AdicionarFiltro");

            _filtros[campo] = Convert.ToString(valor);
            return true;
        }

        public string BuscarLista()
        {
            var vendedores = Dados.Linhas("vendedores").AsEnumerable();
            foreach (var filtro in _filtros)
            {
                var chave = _campos[filtro.Key];
                vendedores = filtro.Key == 2
                    ? vendedores.Where(v => ((string)v[chave])?.IndexOf(filtro.Value, StringComparison.OrdinalIgnoreCase) >= 0)
                    : vendedores.Where(v => (string)v[chave] == filtro.Value);
            }

            return Listar(vendedores.Select(Linha));
        }

        /// <summary>A salesperson as the lists answer it.</summary>
        internal static JObject Linha(JObject vendedor)
        {
            return new JObject
            {
                ["codigo"] = vendedor["codigo"],
                ["codigovendedor"] = vendedor["codigo"],
                ["nome"] = vendedor["nome"],
                ["codigofilial"] = vendedor["filial"],
                ["ultimopedido"] = vendedor["ultimoPedido"],
                ["filialultimopedido"] = vendedor["filialUltimoPedido"]
            };
        }
    }

    /// <summary>A field the salespeople are filtered by (oEnum is its code).</summary>
    public class CampoVendedor
    {
        public CampoVendedor(int codigo)
        {
            oEnum = codigo;
        }

        public int oEnum { get; }
    }
}
