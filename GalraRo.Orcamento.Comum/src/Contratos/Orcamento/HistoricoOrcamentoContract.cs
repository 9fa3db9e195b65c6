/*
 * Holds one entry of a budget's history: when, where, by whom and with which sale and check
 * status.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class HistoricoOrcamentoContract
   {
      public string CodigoSenha { get; set; }

      /// <summary>
      /// The conference status comes as an int code plus text in SituacaoConferencia, while the
      /// sale status pairs a string code with SituacaoVenda.
      /// </summary>
      public int CodigoSituacaoConferencia { get; set; }

      public string CodigoSituacaoVenda { get; set; } 

      public DateTime Data { get; set; }

      public string Filial { get; set; } 

      public string Historico { get; set; }

      public string NumeroCupomFiscal { get; set; }

      public string SerieCupomFiscal { get; set; } 

      public string SituacaoConferencia { get; set; }

      public string SituacaoVenda { get; set; }

      public string Usuario { get; set; }

      /// <summary>
      /// Kept separate from Usuario, so the person who released can differ from the one who acted.
      /// </summary>
      public string UsuarioLiberacao { get; set; } 
   }
}
