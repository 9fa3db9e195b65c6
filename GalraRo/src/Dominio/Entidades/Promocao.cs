/*
 * Represents a promotion with optional start and end dates and its list of product entries. The
 * base class gives repository access, which Produto uses through Promocao.Repository to decide
 * offers.
 */
using System;
using System.Collections.Generic;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades
{
    public class Promocao : DomainBaseRepository<Promocao, IPromocaoRepository>
    {
        #region Propriedades Public 

        public virtual int Codigo { get; set; }

        public virtual DateTime? Inicio { get; set; }

        public virtual DateTime? Termino { get; set; }

        public virtual IList<ProdutoPromocao> Produtos { get; set; }

        #endregion
    }
}
