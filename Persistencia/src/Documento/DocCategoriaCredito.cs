/*
 * Supplies help content for credit categories. It is a fixed Portuguese text covering credit
 * limit, tolerated delay, delay with pending, days without purchases and status, with a worked
 * example of the delay thresholds and the order release rule. The text is returned inside a
 * Modelo.Configuracao.Doc with a title.
 */
namespace Persistencia.Documento
{
    public class DocCategoriaCredito
    {
        /// <summary>
        /// Verbatim literal, so its line breaks and leading spaces reach Texto unchanged, including
        /// the newline right after the opening quote. The example inside sets the thresholds to 3
        /// and 10: a delay of up to 3 days passes, 4 to 10 creates a pending order, and above 10 is
        /// refused.
        /// </summary>
        private static string texto = @"
   Limite de Crédito - Valor máximo aceitável de débito em aberto.

   Desconsiderar atraso - Número máximo de dias de atraso a serem desconsiderados na análise de crédito.

   Atraso com pendência - Número de dias de atraso a partir do qual os pedidos serão recusados.

   Dias Sem Compras - Número máximo de dias sem compras a partir do qual o cliente estará bloqueado.

   Status - pode ter os seguintes valores:
         A  Ativa
         I  Inativa
         B  Bloqueada

   Exemplo:
   Se a empresa optar pela seguinte política de crédito:
      - Até 3 dias de atraso, o pedido é liberado.
      - Entre 4 e 10 dias de atraso, o pedido é aceito mas fica pendente até sua liberação, 
        ou seja, nasce pendente de liberação.
      - Acima de 10 dias, o pedido é recusado
   Então, na categoria de crédito ficará:
      - Desconsiderar atraso:  3
      - Atraso com pendência: 10

   No faturamento:
      - Se estiver atendendo um pedido, o pedido tem que estar liberado.
      - Se não estiver atendendo pedido, o faturamento será possível se:
        - o número de dias de atraso for inferior ao número de dias de atraso com pendência da categoria 
          de crédito do cliente e
        - o débito em aberto for menor que o limite de crédito mais o valor da nota.

   Observação:
   Os pedidos não serão aceitos se:
     - o atraso for superior ao do atraso com pendência ou 
     - o débito em aberto for maior que o limite de crédito.
   
   A Regra de Negócios 'PedidoVendaLiberacao' determina a forma de análise de crédito.
   - Se a opção for 'S', os pedidos sempre nascerão liberado.
   - Se a opção for 'P', os pedidos sempre nascerão pendente de liberação.
   - Se a opção for 'C', o sistema fará a análise de crédito e, de acordo com o atraso e o débito,
     escolherá a forma de liberação do pedido.
";

        /// <summary>
        /// Builds a new Doc on every call, so a caller may change Titulo or Texto without affecting
        /// later calls; only the immutable text string is shared.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc doc = new Modelo.Configuracao.Doc();
            doc.Titulo = "Categoria de Crédito";
            doc.Texto = texto;
            return doc;
        }
    }
}
