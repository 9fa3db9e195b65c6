/*
 * Maps ClassificacaoFiscal onto table CLAFISCCAD, one column per property, for the NHibernate
 * queries in ClassificacaoFiscalRepository. Codigo is the identifier; CodigoExibicao is a separate
 * column, and it is the one the repository filters by NCM. PIS, COFINS and import rates and tax
 * situation codes appear twice: once in the plain columns and once in columns ending in _LP for
 * the Lucro Presumido regime.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Fiscal;

namespace GalraRo.Fiscal.Repositorios.Mapeamentos
{
    public class ClassificacaoFiscalMap : ClassMap<ClassificacaoFiscal>
    {
        public ClassificacaoFiscalMap()
        {
            this.Table("CLAFISCCAD");

            // Codigo is the primary key stored in CF; equality on Codigo in queries is a key
            // lookup.
            Id(m => m.Codigo, "CF");
            Map(m => m.CodigoExibicao, "CLASFISCAL");
            Map(m => m.Descricao, "DESCRICAO");
            Map(m => m.PercentualIPI, "PERCIPI");
            Map(m => m.CodigoMensagem, "CM");
            Map(m => m.IsentoOutras, "ISENOUTR");
            Map(m => m.SubstituicaoTributaria, "SUBSTRIB");
            Map(m => m.CodigoImpressao, "CODIGOIMPRESSAO");
            Map(m => m.TipoIsencaoPisCofins, "TIPOISENCAOPISCOFINS");
            // The two maximum exemption values are stored in separate columns; the names keep the
            // suffixes 23 and 4.
            Map(m => m.ValorMaximoIsencao23, "VALISENCAOPISCOFINS23");
            Map(m => m.ValorMaximoIsencao4, "VALISENCAOPISCOFINS4");
            Map(m => m.CstPisSaida, "CSTPIS_SAIDA");
            Map(m => m.CstCofinsSaida, "CSTCOFINS_SAIDA");
            Map(m => m.CstPisEntrada, "CSTPIS_ENTRADA");
            Map(m => m.CstCofinsEntrada, "CSTCOFINS_ENTRADA");
            Map(m => m.AliquotaPis, "ALIQUOTA_PIS");
            Map(m => m.AliquotaCofins, "ALIQUOTA_COFINS");
            Map(m => m.AliquotaCofinsImportacao, "ALIQCOFINSIMPORTACAO");
            Map(m => m.AliquotaImpostoImportacao, "ALIQUOTAII");
            // From here on each property has a Lucro Presumido counterpart of a column mapped
            // above, so a change to one set usually needs the same change to the other.
            Map(m => m.CstPisSaidaLucroPresumido, "CSTPIS_SAIDA_LP");
            Map(m => m.CstCofinsSaidaLucroPresumido, "CSTCOFINS_SAIDA_LP");
            Map(m => m.CstPisEntradaLucroPresumido, "CSTPIS_ENTRADA_LP");
            Map(m => m.CstCofinsEntradaLucroPresumido, "CSTCOFINS_ENTRADA_LP");
            Map(m => m.AliquotaPisLucroPresumido, "ALIQUOTA_PIS_LP");
            Map(m => m.AliquotaCofinsLucroPresumido, "ALIQUOTA_COFINS_LP");
            Map(m => m.AliquotaCofinsImportacaoLucroPresumido, "ALIQCOFINSIMPORTACAO_LP");
        }
    }
}
