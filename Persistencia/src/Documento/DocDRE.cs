/*
 * Supplies a fixed Portuguese explanation of the financial income-statement (DRE) report. GetDoc
 * wraps a constant title and the static text below into a new Modelo.Configuracao.Doc. Nothing is
 * computed here: the text only describes how each report line and index is formed, so a change to
 * those formulas means editing this text by hand to keep the two in agreement.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    public class DocDRE
    {
        /// <summary>
        /// Builds a new Doc on every call, so each caller gets its own instance, and sets only
        /// Titulo and Texto.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "DRE - Financeira";
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The verbatim literal keeps its line breaks and leading spaces as part of the text. By
        /// its formulas, sales of 1000, cost of 600, taxes of 100 and non-operating revenue of 50
        /// give a gross profit of 1000 - 600 - 100 + 50 = 350.
        /// </summary>
        private static string texto =

        @"
 DRE Finceira - Demonstrativo de Resultado do Exercício
   
   Venda em Mercadoria: Valor das saídas com operações do tipo 'VENDAREV', 'VENDAIND' ou 'VENDAUSO'.
   
   Venda em Serviço: Valor das saídas com operações do tipo 'VENDASERV' ou 'VENDASERVIND'.
   
   Devoluções de Vendas: Valor das entradas com operações do tipo 'VENDADEV'.
   
   Custo da Mercadoria Vendida: Valor calculado pelo custo das saídas com operações 
   do tipo 'VENDAREV', 'VENDAIND' ou 'VENDAUSO'.
   
   Impostos (+Deb -Créd): Diferença entre os valores de impostos a débito e os impostos a crédito
   inclusive serviços.

   Receita Não Operacional: Valor dos lançamentos de caixa com naturezas do tipo 'RNO', ou seja, 
   receitas não operacionais.

   Lucro Bruto: Vendas - Custo - Impostos + Receitas Nao Operacionais.

   Despesas Não Operacionais - valores dos lançamentos de caixa com naturezas do tipo 'DNO', 
   ou seja, despesas não operacionais. 
   Para cada natureza é apresentado seu total. 
   Estes lançamentos aparecem de forma analítica no quadro à direita.


   Índices

       Estoque (E): Somatório de (Saldo X Custo Atual) dos produtos.
   
       A Receber Vencido (R): somatório dos títulos a receber vencidos nesta data.
       
       A Receber a Vencer (R): somatório dos títulos a receber em aberto.
       
       Em Caixa (C): somatório dos saldos nas contas caixa.
       
       A Pagar (P): somatório dos títulos a pagar em aberto nesta data.
       
       (E + R + C - P): Estoque + A Receber + Valor em Caixa - A Pagar.

";
    }
}
