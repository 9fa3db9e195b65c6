using System;
using GalraRo.Empresa.Servicos;
using GalraRo.Spring.Services;

namespace GalraRo.Servicos.Exemplo
{
    /// <summary>
    /// A camada de serviços em processo: o serviço vem do Spring de App.config por ServiceContext.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var contexto = new ServiceContext<IFilialService>();

            foreach (var filial in contexto.Service.ListarFiliais())
                Console.WriteLine("{0} {1} ({2})", filial.Codigo, filial.Nome, filial.Identificador);
        }
    }
}
