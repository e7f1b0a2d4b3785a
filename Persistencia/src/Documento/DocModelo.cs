/*
 * Returns the fixed Portuguese explanation of print models and the layouts they derive from,
 * wrapped by GetDoc in a new Modelo.Configuracao.Doc with a constant title.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    public class DocModelo
    {
        /// <summary>
        /// No state is shared between calls apart from the static text, which every returned Doc
        /// receives as its body.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "Modelos";
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The text states that one layout can back many models while each model names one layout
        /// code. It also lists the data sources a layout prints from. As a verbatim literal, its
        /// indentation is content.
        /// </summary>
        private static string texto =

        @"
  Modelo

     Os modelos definem o formato de impressão de formulários e de relatórios.
     Um modelo é derivado de um Layout pré-definido. Ou seja, um modelo é um layout
     personalizado.
   
  Layout
     Um layout é programado antecipadamente pela Bradatro usando ferramentas de 
     desenvolvimento de sistemas.
     A partir de um layout pode-se derivar vários modelos, cada um com seu código 
     e propriedades específicas.

    Cada layout tem:
       - Um código para individualizá-lo.
       - A origem dos dados a serem impressos: 
           . Pedido. 
           . Nota.
           . OS e Fase de Produção.
           . Orçamento.
           . Financeiro (A Receber ou A Pagar) normalmente para boletos.
           . Laudo.
       - Um tipo: Formulário ou Listagem
       - Uma descrição.
       - Sua programação em linguagem específica.

   Cada modelo tem:
     - Um código para individualizá-lo.
     - O código do layout a ser usado.
     - Um nome.
     - Um logotipo opcional que foi previamente inserido no cadastro de imagens.
     - Um título.
     - Uma descrição.
     - Até três textos a serem impressos. Estes textos podem ser editados a cada impressão.
     - Uma relação de colunas a serem listadas.
     - Totalizadores a serem realizados.
";
    }
}
