using GalraRo.Core.Contexts;
using System.Collections;
using System.Collections.Generic;

namespace GalraRo.Core
{
    public static class TransformHelper
    {
        /* Método de extensão para executar a transformação do objeto origem para o objeto 
         * T destino, baseado nos mapas obtidos a partir dos atributos de mapeamento.
         * 
         * Caso tenha a intenção de fazer apenas uma transformação estrutural, sem considerar os mapas,
         * deve utilizar o método de extensão Transform(this object source, bool usarMapAtributos).
         * 
         * Exemplo de uso:
         * TUsuario usuario = autenticacao.Transform<TUsuario>();
         * 
         * Equivale a:
         * 
         * var transformContext = new TransformContext<TUsuario>(autenticacao);
         * TUsuario usuario = transformContext.Transform();
         */
        public static T Transform<T>(this object source)
        {
            var transformContext = new TransformContext<T>(source);
            return transformContext.Transform();
        }

        /* Método de extensão para executar a transformação do objeto origem para o objeto destino, onde o valor de
         * usarMapAtributos indica se usará ou não as instruções de transformação contidas nos atributos.
         * Por padrão, os outros métodos de extensão para transformação do objeto usarão os atributos de mapas;
         * para não usá-los, deve ser informado false no parametro usarMapAtributos.
         * 
         * ----------------------
         * Exemplo para execução:
         * 
         * TUsuario usuario = autenticacao.Transform<TUsuario>(false);
         * 
         * Desta forma não utilizará os atributos de mapeamento contidos na classe TUsuario.
         * 
         * ----------------------
         * Exemplo:
         * 
         * TUsuario usuario = autenticacao.Transform<TUsuario>(true);
         * 
         * Neste caso a transform fará analise dos maps contidos nos atributos.
         */
        public static T Transform<T>(this object source, bool usarMapAtributos)
        {
            var transformContext = new TransformContext<T>(source);
            transformContext.UseMapAttribute = usarMapAtributos;
            return transformContext.Transform();
        }

        /* Método de extensão para executar a transformação do objeto origem para o objeto destino existente, baseado nos
         * mapas definidos através dos atributos de mapeamento.
         * 
         * Exemplo de Implementação:
         * autenticacao.Transform<TUsuario>(usuario);
         * 
         * O tipo genérico informado deve corresponder ao tipo do objeto destino passado em seu segundo parametro do método.
         */
        public static T Transform<T>(this object source, object target)
        {
            var transformContext = new TransformContext<T>(source, target);
            return transformContext.Transform();
        }

        /// <summary>
        /// Returns the instance unchanged when the current context has no TransformBuilder.
        /// </summary>
        public static object TransformIfExistsContextTransformation(this object instance)
        {
            var transformBuilder = Context.Current.TransformBuilder;
            return (transformBuilder != null) ? transformBuilder.Transform(instance) : instance;
        }

        /// <summary>
        /// Always uses map attributes and no noMapValue.
        /// </summary>
        public static IList<T> TransformList<T>(this IEnumerable sourceList)
        {
            var transformContext = new TransformContext<T>(sourceList);
            return transformContext.TransformList();
        }
    }
}
