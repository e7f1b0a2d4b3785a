/*
 * Provides the fixed Portuguese explanation of the purchasing and supply map, returned by GetDoc
 * as a new Modelo.Configuracao.Doc whose title and body come from constants in this class.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    public class DocMapaCompras
    {
        /// <summary>
        /// Each call yields a separate Doc instance, and no part of the map is calculated here.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "Mapa de Compras e Abastecimento";
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The column formulas in the text chain together: a balance of 50 plus 20 incoming minus
        /// 10 outgoing gives 60 available. With a minimum of 100 and a 10% safety margin, the
        /// suggested purchase is (100 - 60) × 1.1 = 44, and nothing is suggested when the
        /// difference is not positive. Line breaks and spacing in this verbatim literal are kept in
        /// the stored text.
        /// </summary>
        private static string texto =

        @"    
   Opções para a escolha do Estoque Mínimo a ser usado:
   
     1: O maior entre as opções 2 e 3.
     2: A quantidade calculada pelo giro do estoque no período.
     3: A soma dos mínimos estabelecidos para cada filial no cadastro do produto.
     4: A soma das quantidades a atender dos pedidos em abertos.


   Opções para o Prazo de Compra a ser usado:
     A quantidade a ser comprada de um produto é altamente dependente do prazo de 
     compra. Ele pode ser informado 
     (1) no cadastro para cada produto individualmente ou 
     (2) de forma genérica para todos os produtos.

   Opção 'Agrupar Similares': 
     Se marcada, os saldos, giros, a chegar e a sair dos produtos similares fiscais
     serão agrupados.

   Margens de Segurança:
     De acordo com a classificação dada ao produto pela curva ABC de seu cadastro, pode-se
     informar um fator de segurança que incidirá sobre a quantidade a repor.

   Colunas:
     - Saldo: saldo atual do produto.
     - A Chegar: soma da quantidade em pedido de compra já autorizados e ainda não recebidos.
     - A Sair: soma em pedidos de vendas pendentes de entrega.
     - Disponível: saldo + quantidade a chegar - quantidade a sair.
     - Giro Período: giro diário no período definido.
     - Giro Prazo: giro médio diário no período do prazo de compra.
     - A Repor: quantidade sugerida para compra calculada pela fórmula:
        (Minimo - Disponível) X (1 + (Margem de Segurança / 100)), se positivo. 
     - Excesso: quantidade desnecessária do estoque considerando o giro e o prazo de compra.
     - Mínimo: calculado como (Giro X Prazo de Compra) ou a quantidade mímina estabelecida
       no cadastro do produto, se esta for maior.
     - C Médio: custo médio do produto.
     - Prazo: número de dias (lead time) usado como prazo de compra para cálculo da quantidade 
       a comprar e o excesso.
";
    }
}
