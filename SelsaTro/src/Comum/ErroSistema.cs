/*
 * Pairs an error code with a message. ToString joins them as code, " - ", message, for example
 * "E000A - campo vazio".
 */
namespace SelsaTro.Comum
{
    public class ErroSistema
    {
        public string CodigoErro { get; set; }
        public string Mensagem { get; set; }

        public override string ToString()
        {
            return CodigoErro + " - " + Mensagem;
        }
    }
}
