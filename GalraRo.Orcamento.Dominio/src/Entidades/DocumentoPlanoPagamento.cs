/*
 * Serializable code-and-name entity tied to IOrcamentoRepository. It has no JSON attributes, so
 * its property names serve as JSON keys.
 */
using System;
using GalraRo.Dominio.Regras;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Entidades
{
   [Serializable]
    public class DocumentoPlanoPagamento : DomainBaseNoRules<DocumentoPlanoPagamento, IOrcamentoRepository>
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

    }
}
