/*
 * Plain mapped record holding a code, a message code and an NCM code.
 */
namespace GalraRo.Entidades.Empresa.Franquia
{
    public class RelacionamentoFranquia
    {
        public virtual int Codigo { get; set; }

        public virtual string CodigoMensagem { get; set; }

        public virtual string CodigoNCM { get; set; }
    }
}
