/*
 * Exercises the common service's lookups (states, cities, neighbourhoods, address kinds, postal
 * codes, parameters, items, units and reasons) and its e-mail sending against seeded data. Every
 * call goes through a fresh service built by ServiceContext. The e-mail test runs a minimal SMTP
 * responder on the loopback interface in a background task, lets the service connect to it, and
 * checks the DATA text it captured. The listener must start before the send and is stopped in
 * finally, so the port is free for the next run.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Servicos;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Dominio.Servicos ComumService through ServiceContext (see UsuarioServiceTests): places, units, reasons,
    /// items and parameters of the seed (GalraRo.Dominio.Repositorios), neighbourhoods, address kinds and postal codes of the
    /// Fenix stand-in (GalraRo.Dominio.Repositorios.Fenix), and e-mail sent to the SMTP server the seed's parameters name.
    /// </summary>
    public class ComumServiceTests
    {
        /// <summary>
        /// Each read of this property builds a new ServiceContext, so every call in a test gets its
        /// own service instance instead of sharing one.
        /// </summary>
        private static IComumService Servico => new ServiceContext<IComumService>().Service;

        [Fact]
        public void EnderecosDoBancoEDoFenix()
        {
            Assert.Contains("SP", Servico.ListarEstados().Select(e => e.Sigla));
            // The filter keeps only the two expected names, so other cities in the result don't
            // matter, but Assert.Equal still checks their order as the service returns them.
            Assert.Equal(new[] { "CAMPINAS", "SAO PAULO" }, Servico.ListarCidades(35).Select(c => c.Nome).Where(n => n == "CAMPINAS" || n == "SAO PAULO"));
            // The term is lower case while the names come back in upper case, so the search
            // ignores case; the exact array also fixes the order and allows no other match.
            Assert.Equal(new[] { "JARDIM EUROPA", "JARDIM PAULISTA" }, Servico.ListarBairrosPreCadastrados("jardim").Select(b => b.Nome));
            Assert.Contains("Entrega", Servico.ListarClassificacoesEndereco().Select(c => c.Nome));

            var endereco = Servico.ObterEnderecoPorCep("01001-000");
            Assert.Equal("PRACA DA SE", endereco.Logradouro);
            Assert.Equal("SAO PAULO", endereco.NomeCidade);
            Assert.Equal("SP", endereco.SiglaUf);
        }

        [Fact]
        public void ParametrosItensUnidadesEMotivos()
        {
            Assert.Equal("S", Servico.ObterParametro("OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP"));
            // The stored value is "S" and the argument is "s", so true here means ParametroIgual
            // ignores case.
            Assert.True(Servico.ParametroIgual("OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP", "s"));
            // An unknown name still gives an entry, in the same position as requested, with a null
            // value instead of being dropped.
            Assert.Equal(new[] { "127.0.0.1", null }, Servico.ObterParametros(new[] { "EMAIL_ORC_SERVIDOR_SMTP", "PARAMETRO_INEXISTENTE" }).Select(p => p.Valor));
            Assert.Equal("Tinta acrílica", Servico.ObterItemPorCodigoItem("ITEM-TA").Nome);
            Assert.Contains("GALAO", Servico.ListarUnidadesMedida().Select(u => u.Nome));
            Assert.Contains("PRAZO DE ENTREGA", Servico.ListarMotivos().Select(m => m.Nome));
            // Single fails if the name search finds no reason or more than one.
            Assert.Equal("01", Servico.ListarMotivosPorNome("PRECO").Single().Codigo);
        }

        [Fact]
        public void EnviarEmailEntregaAoServidorDosParametros()
        {
            // The seed's EMAIL_ORC_SERVIDOR_SMTP and PORTA_COMUNICACAO_ENVIO_EMAIL: 127.0.0.1, 2525.
            var servidor = new TcpListener(IPAddress.Loopback, 2525);
            // Started before the send, otherwise the service's connection would be refused.
            servidor.Start();
            try
            {
                // AcceptTcpClient blocks until the service connects, which only happens on the
                // next line, so the server side has to run on the thread pool.
                var recebido = Task.Run(() => ReceberUmaMensagem(servidor));

                Servico.EnviarEmail(new EnviarEmailContract { Destinatarios = new[] { "maria.silva@example.com" }, Assunto = "Orcamento 15101", Mensagem = "<p>Segue o orcamento.</p>" });

                // Wait gives false after ten seconds instead of hanging when no message arrives,
                // and Result is read only after the task has finished.
                Assert.True(recebido.Wait(10000));
                Assert.Contains("From: orcamentos@galraro.example.com", recebido.Result);
                Assert.Contains("To: maria.silva@example.com", recebido.Result);
                Assert.Contains("Segue o orcamento.", recebido.Result);
            }
            finally
            {
                // Stopping frees the port even when an assertion fails, and makes a still-blocked
                // AcceptTcpClient fail instead of waiting forever.
                servidor.Stop();
            }
        }

        [Fact]
        public void EmailSemAssuntoNaoEEnviado()
        {
            // Assert.Throws requires exactly DomainLayerException, not a subclass, and returns it
            // so that its Message can be checked.
            Assert.Contains("Informe o assunto", Assert.Throws<DomainLayerException>(() => Servico.EnviarEmail(new EnviarEmailContract { Destinatarios = new[] { "maria.silva@example.com" }, Mensagem = "x" })).Message);
        }

        /// <summary>The SMTP server's side of one message: what the client sent as DATA.</summary>
        private static string ReceberUmaMensagem(TcpListener servidor)
        {
            // Only one client is accepted, so the helper serves a single SMTP session and returns
            // when it ends.
            using (var cliente = servidor.AcceptTcpClient())
            using (var leitor = new StreamReader(cliente.GetStream(), Encoding.ASCII))
            using (var escritor = new StreamWriter(cliente.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                var mensagem = new StringBuilder();
                // The 220 greeting has to come first, because the client sends nothing until it
                // has read it.
                escritor.WriteLine("220 localhost");
                // Every command line other than DATA and QUIT gets a plain 250. The loop ends at
                // QUIT, or when the client closes the stream and ReadLine returns null.
                for (var linha = leitor.ReadLine(); linha != null && !linha.StartsWith("QUIT"); linha = leitor.ReadLine())
                {
                    if (linha.StartsWith("DATA"))
                    {
                        escritor.WriteLine("354 fim com .");
                        // Lines are collected until the lone dot that ends DATA. Headers and body
                        // arrive together, which is why the test finds the From and To lines in
                        // the result.
                        for (linha = leitor.ReadLine(); linha != "."; linha = leitor.ReadLine())
                            mensagem.AppendLine(linha);
                    }
                    // After DATA this 250 acknowledges the finished message, so each command gets
                    // exactly one reply.
                    escritor.WriteLine("250 ok");
                }
                // 221 answers QUIT before the connection is disposed.
                escritor.WriteLine("221 fim");
                return mensagem.ToString();
            }
        }
    }
}
