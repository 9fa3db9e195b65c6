/*
 * Copies the fields of a dynamic client object into a Cliente entity, reading each value through
 * an InvokeContext opened on the current Fenix session. CarregarCliente either fills an instance
 * supplied by the caller or creates one from the dynamic object. It sets the scalar and address
 * fields one by one, and sets state, city and segment only when their ids pass a filter. It then
 * hands the same context and entity to ObterEnderecos before returning.
 */
using GalraRo.Entidades.Cliente;
using GalraRo.Repositorios.Cliente;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Cliente.Repositorios
{
    public partial class ClienteRepository : RepositoryBase<GalraRo.Entidades.Cliente.Cliente>, IClienteRepository
    {
        /// <summary>
        /// Realiza o de/para entre o objeto da VDM e NH
        /// </summary>
        /// <param name="clienteDynamic">cliente</param>
        /// <param name="cliente">Instancia a ser gravada os dados encontrados na VDM</param>
        /// <returns>Cliente</returns>
        public GalraRo.Entidades.Cliente.Cliente CarregarCliente(dynamic clienteDynamic, GalraRo.Entidades.Cliente.Cliente cliente = null)
        {
            // The context is disposed when the method returns, so every ctx.Read and the
            // ObterEnderecos call must happen inside this block.
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(true), clienteDynamic))
            {
                // When the caller passes an existing instance, its other properties keep their
                // values and only the fields below are overwritten; otherwise a new entity is
                // built from the dynamic object.
                cliente = cliente ?? new GalraRo.Entidades.Cliente.Cliente(clienteDynamic);
                cliente.Codigo = ctx.Read(i => i.ObterOid(), i => clienteDynamic);
                cliente.Nome = ctx.Read(i => i.ObterNome(), i => clienteDynamic);
                cliente.RazaoSocial = ctx.Read(i => i.cRazaoSocial, i => clienteDynamic);
                cliente.Email = ctx.Read(i => i.cEmailNfe, i => clienteDynamic);
                cliente.DataNascimento = ctx.Read(i => i.dDataNascimento, i => clienteDynamic);
                cliente.CpfCnpj = ctx.Read(i => i.ObterIdentificador(), i => clienteDynamic);
                cliente.Bairro = ctx.Read(i => i.oEndereco.cBairro, i => clienteDynamic);
                cliente.CodigoEndereco = ctx.Read(i => i.oEndereco.ObterOIDEndereco());
                cliente.Endereco = ctx.Read(i => i.oEndereco.cRua, i => clienteDynamic);
                cliente.Logradouro = ctx.Read(i => i.oEndereco.cRua, i => clienteDynamic);
                cliente.NumeroEndereco = ctx.Read(i => i.oEndereco.cNumero, i => clienteDynamic);
                cliente.ComplementoEndereco = ctx.Read(i => i.oEndereco.cComplemento, i => clienteDynamic);
                cliente.Referencia = ctx.Read(i => i.oEndereco.cReferencia, i => clienteDynamic);
                cliente.Contribuinte = ctx.Read(i => i.lContribuinte, i => clienteDynamic);
                cliente.Representante = ctx.Read(i => i.lRepresentante, i => clienteDynamic);
                cliente.Cep = ctx.Read(i => i.oEndereco.cCep, i => clienteDynamic);
                cliente.Telefone = ctx.Read(i => i.cTelefone, i => clienteDynamic);
                cliente.InscricaoEstadual = ctx.Read(i => i.cInscrEstadual, i => clienteDynamic);
                cliente.InscricaoSuframa = ctx.Read(i => i.cInscrSuframa, i => clienteDynamic);
                cliente.CodigoVendedorRelacionado = ctx.Read(i => i.ObterOIDVendedorRelacionado(), i => clienteDynamic);
                cliente.VendedorRelacionado = ctx.Read(i => i.cVendedorRelacionado, i => clienteDynamic);
                cliente.Contato = ctx.Read(i => i.cNomeContato, i => clienteDynamic);
                cliente.Apelido = ctx.Read(i => i.cApelido, i => clienteDynamic);
                cliente.Celular = ctx.Read(i => i.cCelular, i => clienteDynamic);

                // State is set only for ids other than 0 and 7, so an id of 0 leaves the entity's
                // state untouched, and the UF text is read only when SetEstado is called.
                int estadoCliente = ctx.Read(i => i.oEndereco.ObterOidProvincia(), i => clienteDynamic);
                if (estadoCliente != 0 && estadoCliente != 7)
                    cliente.SetEstado(estadoCliente, ctx.Read(i => i.oEndereco.cUF, i => clienteDynamic));

                int CidadeCliente = ctx.Read(i => i.oEndereco.ObterOIDCidade(), i => clienteDynamic);
                if (CidadeCliente != 0 && CidadeCliente != 7)
                    cliente.SetCidade(CidadeCliente, ctx.Read(i => i.oEndereco.cCidade, i => clienteDynamic));

                // The segment id is read into a double, so the checks against 0 and 7 are
                // floating-point comparisons.
                double SegmentoCliente = ctx.Read(i => i.ObterOIDSegmento(), i => clienteDynamic);
                if (SegmentoCliente != 0 && SegmentoCliente != 7)
                    cliente.SetSegmento(SegmentoCliente);

                // Runs after all fields are set and while the context is still open, sharing the
                // same ctx.
                ObterEnderecos(ctx, cliente);
                return cliente;
            }
        }
    }
}
