/*
 * Provides the longest of these fixed Portuguese documents, covering lot control for products.
 * GetDoc returns a new Modelo.Configuracao.Doc whose title is a constant and whose body is the
 * static text below. The text describes the lot record, the events that change a lot, the
 * automatic lot for branches without lot control, and quality-control reports. No lot data is read
 * or checked here, and the balance rules in the text are prose that this class does not enforce.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    /// <summary>
    /// Exposes its document through the static GetDoc, so callers need no instance and can call
    /// DocProdutosLotes.GetDoc() directly.
    /// </summary>
    public class DocProdutosLotes
    {
        /// <summary>
        /// Each call allocates a new Doc and assigns the constant title and the shared static text,
        /// so callers get a separate object every time while the body stays the same.
        /// </summary>
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "Lotes de Produtos";
            // The body is the verbatim literal below, so its line breaks, indentation and
            // typographic dashes and quotes are all part of the stored text, and edits to spacing
            // change what is shown.
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The balance rules in the text can be traced with numbers. A lot with entries of 100,
        /// split into 70 released, 10 blocked and 20 in quarantine, and with exits of 30, has a
        /// balance of 100 - 30 = 70 and an available quantity of 70 - 30 = 40. Exits above the
        /// released 70 would break the rule that released quantity is at least the exits. Because
        /// all lot balances of a product must add up to its stock balance, branches without lot
        /// control move stock through the AUTOMATICO lot.
        /// </summary>
        private static string texto =

        @"Controle de Lotes – Como Usar

Para se ter um controle de lote eficiente, temos que construir uma ficha para cada lote de cada produto de uso crítico. Nesta ficha teremos as seguintes informações:
  * Código e nome do produto.
  * Código do lote.
  * Data de validade.
  * Dados do fornecedor como razão social, endereço, telefones e contatos. 
    Em caso de produto próprio, acabado ou semiacabado, os dados do centro de custo 
    interno responsável pela sua fabricação.
  * Cada entrada deste lote com data, número do documento e quantidade. 
    No caso de insumos adquiridos, este documento é a nota fiscal do fornecedor. 
    Para os semiacabados e acabados, é a identificação da OS e da fase da OS usada 
    na sua fabricação inclusive com o centro de custo.
  * Cada saída deste lote com data, número do documento e quantidade. 
    No caso de produtos acabados, este documento é a nota fiscal de emissão 
    própria com o destinatário da mercadoria. 
    Se o produto foi usado como insumo primário ou como semiacabado, o documento 
    é a requisição interna com a OS e a fase da OS.
  * As quantidades liberadas, em quarentena ou bloqueadas. A soma das quantidades 
    liberadas, em quarentena e bloqueadas tem que ser igual ao total entradas. A soma 
    de todos os saldos de todos os lotes de um produto tem que ser igual ao seu saldo
    no controle de estoque.  Para coerência, as seguintes regras devem ser observadas:
       o Saldo = Entradas – Saídas
       o Somatório dos saldos de todos os lotes = Saldo do Produto
       o (Q. Liberada + Q.Bloqueada + Q.em Quarentena) = Entradas
       o Q. Liberada >= Saídas
       o Q. Disponível = Q. Liberada - Saídas
  * Os laudos do controle de qualidade.
  * O apontamento do histórico dos eventos envolvendo o lote.
  * A ordem que deverá ser usada para o consumo dos lotes de um produto.

Adiministração dos Lotes

Para a administração do controle de lotes, usamos uma série de funcionalidades que chamamos genericamente de eventos, ou seja, tudo o que pode acontecer com um lote.
  * Criação, Atualização, Exclusão e Pesquisa – é o preenchimento inicial
    da ficha do lote, sua atualização posterior quando mudar algum dado da ficha, 
    a exclusão da ficha quando o lote não é mais necessário ou a pesquisa dos lotes 
    existentes. A criação da ficha tem que acontecer antes de qualquer outro evento 
    relativo ao lote. Use o caminho: Núcleo > Base > Produtos > +Funções > Lotes.
  * Ajuste – é o processo de correção das quantidades liberadas, em quarentena ou 
    bloqueadas quando é detectada alguma incoerência entre elas e entre a soma delas 
    e o saldo do produto. Estas incoerências podem acontecer quando um lote é implantado 
    após a movimentação de estoque do produto ou quando o próprio saldo do produto é ajustado 
    por um balanço. Use o caminho: Núcleo > Base > Produtos > +Funções > Lotes > Ajustes.
  * Entradas e Saídas - são as compras, as vendas e as devoluções efetuadas com clientes
    e fornecedores. Nestes eventos, a cada item de nota informado, abre-se uma tela auxiliar 
    para preenchimento dos lotes utilizados e suas quantidades. Use o caminho 
    Núcleo > Entrada e Saída > Entrada ou Núcleo > Entrada e Saída > Saída.
  * Consumo e Produção – são o atendimento das requisições de matéria prima e semiacabados 
    e o registro da geração de produtos semiacabados e acabados durante o processo produtivo. 
    Podem ser feitas de forma automática por quem utiliza OS de produção ou manual pelo caminho Núcleo > Entrada e Saída > Saída Interna ou Núcleo > Entrada e Saída > Entrada Interna.
  * Controle de Qualidade – são as operações realizadas no módulo próprio sobre os exames 
    aos quais os foram submetidos. Use o caminho Produção > Controle de Qualidade > Laudos.
  * Administração – controla a mudança de status das quantidades do lote principalmente 
    as liberações. Use o caminho Núcleo > Base > Produto > Lotes > Administração de Lotes.

Lotes Automáticos

Em empresas com mais de um estabelecimento, pode ser necessário um controle híbrido de lote. Ou seja, em um estabelecimento há controle de lote enquanto em outro, ele é desnecessário. É o caso de estabelecimento de varejo acoplado a uma indústria, por exemplo.
No cadastro de filiais, há um campo específico para marcar se o estabelecimento faz ou não controle de lote.
Nos estabelecimentos sem controle de lote, toda movimentação de entrada e de saída se dá pelo lote com o código ‘AUTOMATICO’. Assim, independente do lote real do produto, toda a quantidade entra e sai deste lote automático.
O lote automático não precisa ser criado pois ele é gerado pelo sistema assim que for feita uma primeira movimentação de um produto com controle de lote em um estabelecimento que não necessita deste controle.
Normalmente, os estabelecimentos sem controle de lote estão no fim da linha comercial da empresa. Contudo, algumas vezes, há a necessidade de retorno pois a mercadoria está indo para um estabelecimento com controle de lote. Neste caso, é importante que os lotes sejam ajustados para corresponderem aos seus códigos reais.
A utilização do lote automático é necessária para manter a coerência entre o saldo do produto e os saldos de seus lotes.

Controle de Qualidade

Os lotes passam por um controle de qualidade tanto na entrada de matérias-primas quanto na saída de semiacabados e acabados. Este controle segue normas rígidas definidas pelos órgãos de controle e pelas boas práticas industriais. A montagem de um sistema de controle de qualidade obedece a três etapas:
  * A identificação de todos os possíveis exames que devem ser feitos com suas 
    métricas e padrões.
  * A identificação de quais exames devem ser feitos em cada matéria-prima, 
    semiacabado e acabado.
  * A confecção dos laudos para cada lote dos produtos sujeitos ao controle.
Para cada exame, em Produção > Controle de Qualidade > Exames, definimos:
  * Código    
  * Nome    
  * Descrição da Metodologia    
  * Especificação a serem observadas
Para cada produto com lote, em Produção > Controle de Qualidade> Produtos Exames, definimos quais exames devem ser feitos com:
  * Descrição    
  * Especificação    
  * Limite Inferior    
  * Limite Superior    
  * Natureza do Resultado
O elemento principal de um controle de qualidade é o laudo. Seu caminho é Produção > Controle de Qualidade > Exames. A sua impressão normalmente obedece a critérios oficiais e deve arquivada para fiscalização.  Ele tem um cabeçalho com:
  * Responsável    
  * Analista    
  * Resultado    
  * Data    
  * Descrição
E, para cada exame realizado no laudo:
  * Descrição    
  * Resultado [A Fazer, Aprovado, Reprovado]    
  * Especificação do Resultado Esperado    
  * Dados numéricos e qualitativos";
    }
}
