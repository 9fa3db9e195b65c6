/*
 * Gives static access to named parameters through the repository, returning the raw string, a
 * converted value, or the value for a given oid. Igual is the flag test that Endereco and
 * TipoOperacao use.
 */
using GalraRo.Core;
using GalraRo.Regras.Comum;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace GalraRo.Entidades.Comum
{
    public class Parametro : DomainBase<Parametro, IParametroRepository, IParametroRules>
    {
        public static string Obter(string nome)
        {
            return Repository.ObterParametro(nome);
        }

        /// <summary>
        /// Converts the string from ObterParametro with the Cast&lt;T&gt; extension.
        /// </summary>
        public static T Obter<T>(string nome)
        {
            return Repository.ObterParametro(nome).Cast<T>();
        }

        public static string Obter(string nome, int oid)
        {
            return Repository.ObterParametro(nome, oid);
        }

        /// <summary>
        /// Returns true in three cases: both values null or empty (null and empty count as the
        /// same), exact equality, or, unless caseSensitive is set, equality after ToUpper on two
        /// non-empty values. Example: a stored "s" and a valor of "S" give true by default and
        /// false with caseSensitive set.
        /// </summary>
        public static bool Igual(string nomeInterno, string valor, bool caseSensitive = false)
        {
            var valorParametro = Obter(nomeInterno);
            return string.IsNullOrEmpty(valorParametro) && string.IsNullOrEmpty(valor)
                || valorParametro == valor
                || !caseSensitive
                    && !string.IsNullOrEmpty(valorParametro)
                    && !string.IsNullOrEmpty(valor)
                    && valorParametro.ToUpper() == valor.ToUpper();
        }
    }
}
