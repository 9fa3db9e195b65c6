/*
 * Product with its per-branch stock list, held as EstoqueFilialBasicoContract entries in Estoques.
 * It is marked Serializable, and Descricao is tagged DescricaoLonga.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Produto.Contratos.Estoque;
using System;
using System.Collections.Generic;

namespace GalraRo.Produto.Contratos
{
  [Serializable]
  public class ProdutoFiliaisContract : ContractBase
  {
    public string Codigo { get; set; }
    public string CodigoProduto { get; set; }

    [Map("DescricaoLonga")]
    public string Descricao { get; set; }

    public IList<EstoqueFilialBasicoContract> Estoques { get; set; }
  }
}
