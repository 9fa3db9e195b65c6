// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultaDisponibilidade": the purchase availabilities of products ("disponibilidades").
namespace fenix
{
    public class ctrClassConsultaDisponibilidade : ObjetoNegocio
    {
        public string Consultar() => Listar(Dados.Linhas("disponibilidades"));
    }
}
