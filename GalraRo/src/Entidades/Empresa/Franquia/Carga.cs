/*
 * A product load offered to franchises within a sales area. ListarValidas resolves the franchise's
 * area from its CNPJ, fetches the valid loads for that area, and writes one access log entry per
 * load before returning them. An unknown CNPJ and an empty result both end in exceptions, so
 * callers never receive an empty list.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Empresa.Franquia.Excecoes;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Empresa.Franquia;
using GalraRo.Spring.Data;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Entidades.Empresa.Franquia
{
    public class Carga : DomainBaseRepository<Carga, ICargaRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual AreaVenda AreaVenda { get; set; }

        public virtual IList<ProdutoCarga> Produtos { get; set; }

        public virtual bool? Enviar { get; set; }

        public virtual System.DateTime DataLimite { get; set; }

        public virtual string Nome { get; set; }

        public static IList<Carga> ListarValidas(string cnpjFranquia, int codigoUsuario)
        {
            int? codigoAreaVenda = Pessoa.Repository.ObterCodigoAreaVendaFranquia(cnpjFranquia);

            if (!codigoAreaVenda.HasValue)
                throw new DomainLayerException($"Área de venda não encontrada para o CNPJ: {cnpjFranquia}");

            IList<Carga> cargas = Repository.ListarValidas(codigoAreaVenda.Value);

            // A null result is treated like an empty one and throws; each load saves its own log
            // entry, so a failure partway leaves earlier entries written.
            if (cargas != null && cargas.Any())
            {
                foreach (Carga carga in cargas)
                {
                    carga.RegistrarLog(cnpjFranquia, codigoUsuario);
                }
            }
            else
            {
                throw new NenhumaCargaDisponivelFranquiaException();
            }

            return cargas;
        }

        public virtual void RegistrarLog(string cnpjFranquia, int codigoUsuario)
        {
            // Builds a LogCarga tying this load to the franchise CNPJ and user code, then saves it
            // at once.
            LogCarga.Criar(this, cnpjFranquia, codigoUsuario).SaveOrUpdate();
        }
    }
}
