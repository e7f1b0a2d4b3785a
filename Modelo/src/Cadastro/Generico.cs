namespace Modelo.Cadastro {
    /// <summary>
    /// Esta classe possui todos os códigos padrões do sistema... Cliente, Fornecedor, Comprador, Vendedor, Equipe de venda, Carteira, Conta Corrente, Condição de Pagamento, Variação de Texto, Variação de Produto, Espécie de Título, Natureza de Operação de Vendas, Natureza de Operação de Compras, Categoria de Produto, Grupo de Impostos, Código de Tributação, Tipo de Documento, Modelo de Nota Fiscal a ser usado.
    /// </summary>
    public class Generico {
        /// <summary>
        /// Tabela de Clientes.
        /// </summary>
        public static string Cliente { get; set; }
        /// <summary>
        /// Tabela de Fornecedores.
        /// </summary>
        public static string Fornecedor { get; set; }
        /// <summary>
        /// Tabela de Vendedores.
        /// </summary>
        public static string Vendedor { get; set; }
        /// <summary>
        /// Tabela de Compradores.
        /// </summary>
        public static string Comprador { get; set; }
        /// <summary>
        /// Tabela de Equipes de Venda.
        /// </summary>
        public static string Equipe { get; set; }
        /// <summary>
        /// Tabela de Transportadoras.
        /// </summary>
        public static string Transportadora { get; set; }
        /// <summary>
        /// Tabela de Carteiras.
        /// </summary>
        public static string Carteira { get; set; }
        /// <summary>
        /// Tabela de Centros de Custo.
        /// </summary>
        public static string CCusto { get; set; }
        /// <summary>
        /// Tabela de Contas Correntes.
        /// </summary>
        public static string Conta { get; set; }
        /// <summary>
        /// Tabela de Condições de Pagamento.
        /// </summary>
        public static string CPG { get; set; }
        /// <summary>
        /// Tabela de Texto.
        /// </summary>
        public static string Texto { get; set; }
        /// <summary>
        /// Tabela de Espécie de Titulo.
        /// </summary>
        public static string Especie { get; set; }
        /// <summary>
        /// Tabela de Natureza de Operações.
        /// </summary>
        public static string Natureza { get; set; }
        /// <summary>
        /// Natureza de Operações Padrão de Entrada.
        /// </summary>
        public static string NaturezaEntrada { get; set; }
        /// <summary>
        /// Natureza de Operações Padrão de Saída.
        /// </summary>
        public static string NaturezaSaida { get; set; }
        /// <summary>
        /// Tabela de Categoria de Produto.
        /// </summary>
        public static string CategoriaProduto { get; set; }
        /// <summary>
        /// Tabela de Grupo de Imposto.
        /// </summary>
        public static string GrupoImpostos { get; set; }
        /// <summary>
        /// Tabela de Código de Tributação.
        /// </summary>
        public static string CodTributacao { get; set; }
        /// <summary>
        /// Tabela de Grupo de Preços.
        /// </summary>
        public static string GrupoPrecos { get; set; }
        /// <summary>
        /// Tabela de Tipo de Documento (Para notas fiscais).
        /// </summary>
        public static string TipoDoc { get; set; }
        /// <summary>
        /// Tabela de Território.
        /// </summary>
        public static string Territorio { get; set; }
        /// <summary>
        /// Tabela de Tipo de Liberação.
        /// </summary>
        public static string Liberacao { get; set; }
        /// <summary>
        /// Tabela de Operação.
        /// </summary>
        public static string Operacao { get; set; }
        /// <summary>
        /// Operacao Padrão de Entrada.
        /// </summary>
        public static string OperacaoEntrada { get; set; }
        /// <summary>
        /// Operacao Padrão de Saída.
        /// </summary>
        public static string OperacaoSaida { get; set; }
        /// <summary>
        /// Tabela de Plano de Contas.
        /// </summary>
        public static string Plano { get; set; }
        /// <summary>
        /// Tabela de Lote.
        /// </summary>
        public static string Lote { get; set; }
        /// <summary>
        /// Tabela de Unidade
        /// </summary>
        public static string Unidade { get; set; }
        /// <summary>
        /// Prazo Padrão de Entrega em Pedidos.
        /// </summary>
        public static decimal PrazoEntrega { get; set; }
        /// <summary>
        /// Código do Modelo de Pedido de Nota Fiscal a ser Utilizado.
        /// </summary>
        public static string ModeloNota { get; set; }
        /// <summary>
        /// Código do Modelo de Pedido de Nota Fiscal de Serviço a ser Utilizado.
        /// </summary>
        public static string ModeloNotaServico { get; set; }
        /// <summary>
        /// Código do Modelo de Pedido de Comprovante de Recebimento Utilizado.
        /// </summary>
        public static string ModeloBoleto { get; set; }
        /// <summary>
        /// Código do Modelo de Pedido de Comprovante de Pedido de Venda a ser Utilizado.
        /// </summary>
        public static string ModeloPedido { get; set; }
        /// <summary>
        /// Nome do Fundo de Tela Utilizado.
        /// </summary>
        public static string FundoDeTela { get; set; }
        /// <summary>
        /// Juros do Dia.
        /// </summary>
        public static decimal JurosAoDia { get; set; }
        /// <summary>
        /// Dias de Permanência.
        /// </summary>
        public static decimal DiasDePermanencia { get; set; }
        /// <summary>
        /// Série da NFe.
        /// </summary>
        public static string SerieNFe { get; set; }
        /// <summary>
        /// Série dos Controles Internos.
        /// </summary>
        public static string SerieInterna { get; set; }
        /// <summary>
        /// Série da NFCe.
        /// </summary>
        public static string SerieNFCe { get; set; }
        /// <summary>
        /// Espécie da Nota Padrão.
        /// </summary>
        public static string EspecieNota { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Solicitação do Cliente.
        /// </summary>
        public static string TicSC { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Efetivação da Solicitação do Cliente.
        /// </summary>
        public static string TicEF { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Solicitação Interna.
        /// </summary>
        public static string TicSI { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Solicitação de Terceiros.
        /// </summary>
        public static string TicST { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Solicitação de Pagamento.
        /// </summary>
        public static string TicRC { get; set; }
        /// <summary>
        /// Código de Tipo de Chamado Padrão - Problemas de Hardware.
        /// </summary>
        public static string TicPG { get; set; }
        /// <summary>
        /// Código Padrão da Tabela de Marca.
        /// </summary>
        public static string Marca { get; set; }
        /// <summary>
        /// Código Padrão da Tabela de Editor
        /// </summary>
        public static string Editor { get; set; }
        /// <summary>
        /// Código do Tipo de Liberação de O.S..
        /// </summary>
        public static string LiberacaoOS { get; set; }
        /// <summary>
        /// Conta Corrente do Caixa.
        /// </summary>
        public static string ContaCaixa { get; set; } = "01";
        /// <summary>
        /// Categoria de Crédito
        /// </summary>
        public static string CatCredito { get; set; } = "010";
        /// <summary>
        /// Código de CFop Padrão de entrada para Operações dentro do estado
        /// </summary>
        public static string CfopEntDentro { get; set; } = "1102";
        /// <summary>
        /// Código de CFop Padrão de entrada para Operações fora do estado
        /// </summary>
        public static string CfopEntFora { get; set; } = "2102";
        /// <summary>
        /// Código de CFop Padrão de Saída para Operações dentro do estado
        /// </summary>
        public static string CfopSaiDentro { get; set; } = "5102";
        /// <summary>
        /// Código de CFop Padrão de Saída para Operações fora do estado
        /// </summary>
        public static string CfopSaiFora { get; set; } = "6102";
        /// <summary>
        /// Código de CFop Padrão de Saída para Operações de ST dentro do estado
        /// </summary>
        public static string CfopSTFDentro { get; set; } = "5152";
        /// <summary>
        /// Código de CFop Padrão de Saída para Operações de ST fora do estado
        /// </summary>
        public static string CfopSTFFora { get; set; } = "6152";
        /// <summary>
        /// Código de CFop Padrão de entrada para Operações de ST dentro do estado
        /// </summary>
        public static string CfopETFDentro { get; set; } = "1152";
        /// <summary>
        /// Código de CFop Padrão de entrada para Operações de ST fora do estado
        /// </summary>
        public static string CfopETFFora { get; set; } = "2152";
        /// <summary>
        /// Código padrão para Posição de Pedido - ND
        /// </summary>
        public static string PosicaoPedido { get; set; } = "ND";
        /// <summary>
        /// Código padrão para Solicitação de Transações Liberadas - P
        /// </summary>
        public static string SolicitLiberacao { get; set; } = "P";
        // Códido do Tipo de Pedido
        public static string TipoPedido { get; set; }
        /// <summary>
        /// CEST Genérico
        /// </summary>
        public static string Cest { get; set; }
        /// <summary>
        /// NCM Genérico
        /// </summary>
        public static string NCM { get; set; }
        /// <summary>
        /// Código da Tabela de Centro de Custo Utilizado no Controle de Qualidade.
        /// </summary>
        public static string CCustoCQ { get; set; }
        /// <summary>
        /// The properties are static but this constructor is an instance one, so every "new
        /// Generico()" resets all shared defaults below; any value changed at runtime is lost the
        /// next time an instance is created. Members with initializers (ContaCaixa, CatCredito, the
        /// CFOP codes, PosicaoPedido, SolicitLiberacao) are not reset here and keep whatever was
        /// last assigned.
        /// </summary>
        public Generico() {
            Cliente = "0000";
            Fornecedor = "0000";
            Vendedor = "0000";
            Comprador = "0000";
            Equipe = "01";
            Transportadora = "0000";
            Carteira = "000";
            CCusto = "101";
            // Conta is set to "1" while ContaCaixa defaults to "01"; they are separate properties
            // and compare unequal as strings.
            Conta = "1";
            CPG = "AVDIN";
            Texto = "01";
            Especie = "01";
            // Natureza and NaturezaSaida start equal, but they are independent properties, so
            // changing one does not update the other.
            Natureza = "5101";
            NaturezaEntrada = "1701";
            NaturezaSaida = "5101";
            CategoriaProduto = "SEMCATEG";
            GrupoImpostos = "0000";
            CodTributacao = "SEMCOD";
            GrupoPrecos = "PADRAO";
            TipoDoc = "CI";
            Territorio = "INTERNO";
            Liberacao = "S";
            // Operacao and OperacaoSaida likewise start with the same value and must be kept in
            // step by hand if that matters to callers.
            Operacao = "VendaUso";
            OperacaoEntrada = "CompraRev";
            OperacaoSaida = "VendaUso";
            Plano = "01";
            Lote = "001";
            Unidade = "UNID";
            // PrazoEntrega is a decimal number of days, not a date; 30 means thirty days after the
            // order.
            PrazoEntrega = 30;
            ModeloNota = "NF";
            ModeloNotaServico = "NF";
            ModeloBoleto = "FATURADUASVIASCOMPLETO";
            ModeloPedido = "PEDIDO";
            // An empty FundoDeTela means no background name is configured.
            FundoDeTela = "";
            // Both values start at zero, so no daily interest or stay days apply until they are
            // configured.
            JurosAoDia = 0;
            DiasDePermanencia = 0;
            // The three series differ ("1", "10", "100") so NFe, NFCe and internal documents draw
            // on separate numbering.
            SerieNFe = "1";
            SerieNFCe = "10";
            SerieInterna = "100";
            EspecieNota = "NFE";
            // The ticket type defaults are empty strings, meaning no default type until one is
            // assigned.
            TicSC = "";
            TicEF = "";
            TicSI = "";
            TicST = "";
            TicRC = "";
            TicPG = "";
            Marca = "SEMMARCA";
            Editor = "";
            LiberacaoOS = "";
            TipoPedido = "N";
            // Cest and NCM are kept as strings so leading zeros survive.
            Cest = "0000000";
            NCM = "27101249";
        }
    }
}
