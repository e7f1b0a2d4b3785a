/*
 * Returns the fixed Portuguese description of how sales-order release works, packaged by GetDoc as
 * a titled Modelo.Configuracao.Doc built from the static text below.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    public class DocLiberacaoPedido
    {
        /// <summary>
        /// Creates a fresh Doc per call and fills only its title and body, and the body is the same
        /// static field each time.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "Liberação de Pedido";
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The text pairs a release flag (S, P, N) with a reason code (L, P, C, +). For example, an
        /// order held both for a price below the minimum and for overdue payment shows flag P with
        /// reason +. The verbatim literal keeps its indentation as content.
        /// </summary>
        private static string texto =

        @"
Em cada pedido, há duas informações relacionadas com a liberação:

   1. Liberação: pode ter os seguintes valores:
      S  se o pedido está liberado
      P  se o pedido está pendente de liberação antes de ser faturado
      N  se o pedido foi recusado e está bloqueado para faturamento
 
   2. Motivo da Liberação: pode ter um dos seguintes valores:
      L  se o pedido está liberado ou recusado.
      P  se o pedido está pendente por motivo de preço abaixo do mínimo.
      C  se o pedido está pendente por motivo de atraso.
      +  se o pedido está pendente por motivo de preço (P) e também de atraso(C).

Quando o pedido é criado ou alterado, o sistema obedece ao definido na Regras 
de Negócio de código 'PedidoVendaLiberacao'. Esta regra pode receber um dos valoes:

  S: O pedido de venda nasce sempre liberado.
  P: O pedido de venda nasce sempre pendente de liberação.
  C: O pedido de venda nasce liberado ou pendente de acordo
     com o atraso ou o preço praticado.

O atraso máximo permitido é estipulado na Categoria de Crédito em 
  'Atraso com bloqueio'. Neste caso, o motivo do bloqueio será 'Atraso'.
  
Na Regra de Preço, o 'Fator de Desconto com Bloqueio' define o valor a 
  partir do qual se dará o bloqueio.
  ";
    }
}
