/*
 * Shared enumerations and constant codes for SQL clause operators, text and number formatting,
 * bank-slip (boleto) collection settings, file types, people, images, products and price tables.
 * Several enums set explicit integer values, and others attach a DescriptionAttribute whose text,
 * not the member name, holds a file suffix or a product code. Reading that text takes reflection.
 * In enums without explicit values, reordering members changes their integer values.
 */
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace Modelo._Util.Enums
{
    #region Global

    /// <summary>
    /// Members are numbered from 0 in the order listed, so In is 0 and Equals is 6.
    /// </summary>
    public enum EnumSQLClausulaOperador
    {
        /// <summary>
        /// in
        /// </summary>
        In,

        /// <summary>
        /// not in
        /// </summary>
        NotIn,

        /// <summary>
        /// between
        /// </summary>
        Between,

        /// <summary>
        /// not between
        /// </summary>
        NotBetween,

        /// <summary>
        /// like (wildcard)
        /// </summary>
        Like,

        /// <summary>
        /// not like(wildcard)
        /// </summary>
        NotLike,

        /// <summary>
        /// =
        /// </summary>
        Equals,

        /// <summary>
        /// !=
        /// </summary>
        NotEquals,

        /// <summary>
        /// &gt;
        /// </summary>
        GreaterThan,

        /// <summary>
        /// &lt;
        /// </summary>
        LessThan,

        /// <summary>
        /// &gt;=
        /// </summary>
        GreaterThanOrEqual,

        /// <summary>
        /// &lt;=
        /// </summary>
        LessThanOrEqual,

        /// <summary>
        /// Unlike the members around them, these two have no operator summary.
        /// </summary>
        VerificaClausulaSeparadorValores,

        VerificaClausulaSeparadorValoresLike,

        /// <summary>
        /// like 'valor%' (starts with)
        /// </summary>
        Inicia__,
    }

    public enum EnumFormatacaoString
    {
        TrimmingNone,
        TrimmingWord,
        TrimmingPath,
        WordWrap,
        NewLine
    }

    /// <summary>
    /// The member names match .NET standard numeric format strings, so N2.ToString() gives "N2",
    /// which formats a number with two decimal places.
    /// </summary>
    public enum EnumFormatacaoNumerico
    {
        N0,
        N1,
        N2,
        N3,
        N4,
        N5,
        N6,
        N7,
        N8
    }

    public enum EnumCobrancaOperacaoBoleto
    {
        Inclui,
        Altera,
        Baixa,
        Consulta,
        ConsultaDetalhe,
        PIXCriar,
        PIXCancelar,
        PIXConsultar,
        Auto
    }

    public enum EnumCobrancaLayoutBoleto
    {
        Padrao,
        Carne,
        Fatura,
        PadraoEntrega,
        ReciboTopo,
        PadraoEntrega2,
        FaturaDetal,
        Termica80mm,
        PadraoPix,
        PrestaServ
    }

    public enum EnumCobrancaTipoImpressao
    {
        Carne,
        Padrao
    }

    public enum EnumCobrancaLayoutBanco
    {
        cnab240,
        cnab400
    }

    /// <summary>
    /// Sim is 0, so an unset value of this type reads as Sim.
    /// </summary>
    public enum EnumSimNao
    {
        Sim,
        Nao
    }

    /// <summary>
    /// Inativo is 0, so an unset value reads as Inativo.
    /// </summary>
    public enum EnumStatusAtivoInativo
    {
        Inativo,
        Ativo
    }

    public enum EnumCobrancaResponsavelEmissao
    {
        /// <summary>
        /// Each value is fixed explicitly, so the numbers do not depend on member order.
        /// </summary>
        Cliente = 0,                // Cliente Emite
        BancoEmite = 1,             // Banco Emite E Processa
        BancoReemite = 2,           // Banco Reemite
        BancoNaoReemite = 3         // Banco Não Reemite
    }

    public enum EnumCobrancaCarteiraEnvio
    {
        Cedente = 0,
        Banco = 1,
        BancoEmail = 2
    }

    public enum EnumCobrancaTipoCarteira
    {
        Simples = 0,
        Registrada = 1,
        /// <summary>
        /// The member name contains an accent, so ToString() returns "Eletrônica" with the accent.
        /// </summary>
        Eletrônica = 2
    }

    public enum EnumCobrancaCaracteristicaTitulo
    {
        Simples = 0,                // escritural / eletrônica
        Vinculada = 1,              // escritural / eletrônica
        Caucionada = 2,             // tradicional
        Descontada = 3,             // tradicional
        Vendor = 4,                 // tradicional
        Direta = 5,                 // tradicional
        SimplesRapComReg = 6,       // escritural / eletrônica / rápida
        CaucionadaRapComReg = 7,    // tradicional / rápida
        DiretaEspecial = 8          // tradicional
    }

    public enum EnumCobrancaListaOcorrencias
    {
        /// <summary>
        /// Registrar
        /// </summary>
        RemessaRegistrar = 0,

        /// <summary>
        /// Baixar Nao Descontado 
        /// </summary>
        RemessaBaixar = 1,

        /// <summary>
        /// Debitar De Cliente Que Nao Descontou 
        /// </summary>
        RemessaDebitarEmConta = 2,

        /// <summary>
        /// Conceder Abatimento 
        /// </summary>
        RemessaConcederAbatimento = 3,

        /// <summary>
        /// Cancelar Abatimento 
        /// </summary>
        RemessaCancelarAbatimento = 4,

        /// <summary>
        /// Conceder Desconto 
        /// </summary>
        RemessaConcederDesconto = 5,

        /// <summary>
        /// Cancelar Desconto 
        /// </summary>
        RemessaCancelarDesconto = 6
    }

    public enum EnumCobrancaCodigoNegativacao
    {
        Nenhum = 0,
        ProtestarCorrido = 1,
        ProtestarUteis = 2,
        NaoProtestar = 3,
        Negativar = 4,
        NaoNegativar = 5,
        Cancelamento = 6
    }

    public enum EnumCobrancaTipoDiasProtesto
    {
        DiasCorridos = 0,
        DiasUteis = 1
    }

    public enum EnumCobrancaTipoCobranca
    {
        Simples = 0,
        Vinculada = 1,
        Caucionada = 2,
        Descontada = 3,
        Vendor = 4,
        RapidaComRegistro = 5,
        CaucionadaComRegistro = 6
    }

    /// <summary>
    /// The values start at 1, so default(EnumCobrancaCodigoMora), which is 0, matches no named
    /// member.
    /// </summary>
    public enum EnumCobrancaCodigoMora
    {
        ValorDiario = 1,
        TaxaPorcentagemMensal = 2,
        Sem = 3
    }

    public enum EnumCobrancaTipoChavePIX
    {
        Nenhuma = 0,
        Email = 1,
        CPF = 2,
        CNPJ = 3,
        Celular = 4,
        Aleatoria = 5
    }

    public enum EnumCobrancaTipoDesconto
    {
        NaoConcederDesconto = 0,
        ValorFixoAteDataInformada = 1,
        PercentualAteDataInformada = 2,
        ValorAntecipacaoDiaCorrido = 3,
        ValorAntecipacaoDiaUtil = 4,
        PercentualSobreValorNominalDiaCorrido = 5,
        PercentualSobreValorNominalDiaUtil = 6,
        CancelamentoDesconto = 7

    }

    public enum EnumCobrancaTipoDocumento
    {
        /// <summary>
        /// This one also starts at 1, so 0 is not a named member.
        /// </summary>
        Tradicional = 1,
        Escritural = 2
    }

    public enum EnumCobrancaAmbienteWebservice
    {
        Producao = 0,
        /// <summary>
        /// ToString() returns "Homologaçao" with the cedilla.
        /// </summary>
        Homologaçao = 1

    }

    /// <summary>
    /// Each Description holds the suffix for a file name. XMLCartaCorrecao, XMLCancelamento and
    /// XMLEventos share "-procEventoNFe.xml", so a suffix cannot be mapped back to a single member.
    /// </summary>
    public enum EnumTipoArquivo
    {
        [Description(".pdf")]
        PDF,
        [Description(".xml")]
        XML,
        [Description("-nfe.xml")]
        XMLNfe,
        [Description("-procEventoNFe.xml")]
        XMLCartaCorrecao,
        [Description("-procEventoNFe.xml")]
        XMLCancelamento,
        [Description("-procEventoNFe.xml")]
        XMLEventos,
        [Description("-procInutNFe.xml")]
        XMLInutilizacao,
        [Description("-cte.xml")]
        CTe
    }

    /// <summary>
    /// Tipo de pessoa (juridica / fisica)
    /// </summary>
    public enum EnumTipoPessoa
    {
        /// <summary>
        /// Fisica
        /// </summary>
        Fisica,

        /// <summary>
        /// Juridica
        /// </summary>
        Juridica
    }

    /// <summary>
    /// Origem da imagem para o componente dropzone.js
    /// </summary>
    public enum EnumOrigemImagem
    {
        Imagem = 0,

        Produto = 1,

        Pedido = 2,

        MV = 3,

        Clifor = 4

    }

    #endregion Global


    #region produto

    /// <summary>
    /// Constants are used here because attribute arguments must be compile-time constants, which
    /// lets EnumTipoProduto use them in its Description attributes.
    /// </summary>
    public static class ProdutoTipo
    {
        #region tipos de produtos
        public const string RevendaREV = "REV";
        public const string MateriaPrimaMAP = "MAP";
        public const string SemiAcabadoPSA = "PSA";
        public const string AcabadoPAC = "PAC";
        public const string ConsumoCON = "CON";
        public const string ServicoSER = "SER";
        public const string EmbalagemEMB = "EMB";
        public const string ImobilizadoIMO = "IMO";
        public const string OutrosOUT = "OUT";        
        #endregion tipos de produtos
    }

    /// <summary>
    /// Tipos de Produto
    /// </summary>
    public enum EnumTipoProduto
    {
        /// <summary>
        /// Each Description text is identical to the member name, so ToString() and the Description
        /// give the same code, for example "REV".
        /// </summary>
        [Description(ProdutoTipo.RevendaREV)]
        REV,
        [Description(ProdutoTipo.MateriaPrimaMAP)]
        MAP,
        [Description(ProdutoTipo.SemiAcabadoPSA)]
        PSA,
        [Description(ProdutoTipo.AcabadoPAC)]
        PAC,
        [Description(ProdutoTipo.ConsumoCON)]
        CON,
        [Description(ProdutoTipo.ServicoSER)]
        SER,
        [Description(ProdutoTipo.EmbalagemEMB)]
        EMB,
        [Description(ProdutoTipo.ImobilizadoIMO)]
        IMO,
        [Description(ProdutoTipo.OutrosOUT)]
        OUT
    }

    #endregion produto

    /// <summary>
    /// There are seven codes. Only the first four have the same positions, 0 to 3, as the four
    /// members of EnumTabelaPrecoProduto.
    /// </summary>
    public enum EnumTabelaPrecoProdutoAPIV1
    {
        PV1,
        PV2,
        PV3,
        PV4,
        PENT,
        CST,
        CMD,
    }
    public enum EnumTabelaPrecoProduto
    {
        PrecoVenda1,
        PrecoVenda2,
        PrecoVenda3,
        PrecoVenda4,
    }
}
