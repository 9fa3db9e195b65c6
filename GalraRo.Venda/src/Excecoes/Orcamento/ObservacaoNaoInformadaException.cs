/*
 * Domain error saying some marked products have no note; its fixed message starts with a space.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ObservacaoNaoInformadaException : DomainLayerException
    {
        public ObservacaoNaoInformadaException() : base(" A observação não foi informada para algum(ns) produto(s) marcado(s).")
        {
        }
    }
}
