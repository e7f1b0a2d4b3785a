/*
 * Builds a flat, print-ready record of a fiscal movement, where every value a document layout
 * needs sits in its own property instead of behind nested objects. The parameterless constructor
 * gives each property a value: a fixed literal, an empty string, or something read from Generico,
 * Comum or the current clock. That makes a fresh instance complete on its own. The explicit
 * conversion from MV starts from such an instance and overwrites most properties with values from
 * MV and its Operacao, Filial, Agente, Serie, Vendedor, Natureza, Transportadora and CPG objects.
 * It also filters, converts and sorts the items and builds text lines for the parcels, and any
 * property it does not assign keeps the constructor's value.
 */
using Modelo._Util;
using Modelo.Financeiro;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Plain data holder with public getters and setters and no validation; consumers read the
    /// properties directly, and the only logic lives in the constructor and the conversion from MV.
    /// </summary>
    public class MVImpressao
    {
        /// <summary>
        /// Copied from MV.Seq by the conversion; the constructor gives it a fixed literal.
        /// </summary>
        public int Seq { get; set; }
        /// <summary>
        /// Fato, FatoNome and FatoES come straight from the MV properties of the same names; the
        /// constructor sets them to a saída movement, with the one-letter form in FatoES.
        /// </summary>
        public string Fato { get; set; }
        public string FatoNome { get; set; }
        public string FatoES { get; set; }

        /// <summary>
        /// Operacao fields copy MV.Operacao, with OperacaoCodigo taken from its Id;
        /// OperacaoXComissao is a decimal that the constructor sets to 1.
        /// </summary>
        public string OperacaoCodigo { get; set; }
        public string OperacaoNome { get; set; }
        public string OperacaoFato { get; set; }
        public string OperacaoFatoNome { get; set; }
        public decimal OperacaoXComissao { get; set; }
        public string OperacaoTransacao { get; set; }
        public string OperacaoNaturezaOperacao { get; set; }

        /// <summary>
        /// Emissor fields describe the issuing branch: identity comes from MV.Filial, address and
        /// contacts from MV.Filial.Variante. EmissorNome takes RazaoFiscal and EmissorNomeReduzido
        /// takes Nome.
        /// </summary>
        public string EmissorCodigo { get; set; }
        public string EmissorNome { get; set; }
        public string EmissorNomeReduzido { get; set; }
        public string EmissorCNPJ { get; set; }
        public string EmissorInscricaoEstadual { get; set; }
        public string EmissorLogradouro { get; set; }
        /// <summary>
        /// Held as an int, so the address number can only be numeric.
        /// </summary>
        public int EmissorNumero { get; set; }
        public string EmissorComplemento { get; set; }
        public string EmissorBairro { get; set; }
        public string EmissorCidade { get; set; }
        public string EmissorPontoReferencia { get; set; }
        public string EmissorDistrito { get; set; }
        public string EmissorCEP { get; set; }
        public string EmissorEstado { get; set; }
        public string EmissorPais { get; set; }
        public string EmissorContato { get; set; }
        public string EmissorContatoTelefone { get; set; }
        public string EmissorContatoEmail { get; set; }
        public string EmissorTelefone { get; set; }
        public string EmissorCelular { get; set; }
        public string EmissorFax { get; set; }
        public string EmissorEMail { get; set; }

        /// <summary>
        /// Destinatario fields come from MV.Agente and its Variante; DestinatarioCodigoMunicipio
        /// and DestinatarioTexto have no counterpart in the Emissor group.
        /// </summary>
        public string DestinatarioCodigo { get; set; }
        public string DestinatarioNome { get; set; }
        public string DestinatarioNomeReduzido { get; set; }
        public string DestinatarioCNPJ { get; set; }
        public string DestinatarioInscricaoEstadual { get; set; }
        public string DestinatarioLogradouro { get; set; }
        public int DestinatarioNumero { get; set; }
        public string DestinatarioComplemento { get; set; }
        public string DestinatarioBairro { get; set; }
        public string DestinatarioCidade { get; set; }
        public string DestinatarioPontoReferencia { get; set; }
        public string DestinatarioDistrito { get; set; }
        public string DestinatarioCEP { get; set; }
        public string DestinatarioEstado { get; set; }
        public string DestinatarioPais { get; set; }
        public string DestinatarioContato { get; set; }
        public string DestinatarioContatoTelefone { get; set; }
        public string DestinatarioContatoEmail { get; set; }
        public string DestinatarioTelefone { get; set; }
        public string DestinatarioCelular { get; set; }
        public string DestinatarioFax { get; set; }
        public string DestinatarioEMail { get; set; }
        public string DestinatarioCodigoMunicipio { get; set; }
        /// <summary>
        /// The constructor gives no value here, so it stays null until the conversion copies
        /// MV.Agente.Texto.
        /// </summary>
        public string DestinatarioTexto { get; set; }

        /// <summary>
        /// Serie flags are copied from MV.Serie; the constructor sets each flag to "N" and takes
        /// SerieCodigo from Generico.SerieNFe.
        /// </summary>
        public string SerieCodigo { get; set; }
        public string SerieFederal { get; set; }
        public string SerieEstadual { get; set; }
        public string SerieMunicipal { get; set; }
        public string SeriePropria { get; set; }
        public string SerieTerceiro { get; set; }
        public int Numero { get; set; }
        public string SubSerie { get; set; }
        public string EspecieNota { get; set; }
        public string TipoNota { get; set; }
        public string TipoNotaNome { get; set; }

        public string FlagEmissao { get; set; }
        public string FlagEmissaoNome { get; set; }

        /// <summary>
        /// After the conversion this is the same list object as MV.Parcelas, so adding or removing
        /// parcels on either side shows on the other.
        /// </summary>
        public List<Conta> Parcelas { get; set; }
        /// <summary>
        /// Both display strings hold one line per parcel joined with Environment.NewLine; an empty
        /// parcel list gives an empty string, and three parcels give three lines with two line
        /// breaks between them.
        /// </summary>
        public string PagamentoParcelasExibicao { get; set; }
        public string PagamentoParcelasExibicaoCompleto { get; set; }

        /// <summary>
        /// Vendedor fields copy MV.Vendedor, but contact data is read from its Endereco rather than
        /// from a Variante as in the Emissor and Destinatario groups.
        /// </summary>
        public string VendedorCodigo { get; set; }
        public string VendedorNome { get; set; }
        public string VendedorNomeReduzido { get; set; }
        public string VendedorCNPJ { get; set; }
        public string VendedorInscEstadual { get; set; }
        public string VendedorContato { get; set; }
        public string VendedorTelefone { get; set; }
        public string VendedorCelular { get; set; }
        public string VendedorFax { get; set; }
        public string VendedorEMail { get; set; }

        /// <summary>
        /// CFOP fields are filled only by the constructor, since the MV conversion copies none of
        /// them, so a converted instance returns with the constructor's CFOP values.
        /// CFOPNomeExtenso is set by neither and stays null.
        /// </summary>
        public string CFOPCodigo { get; set; }
        public string CFOPNome { get; set; }
        public string CFOPNomeExtenso { get; set; }
        public string CFOPEntSai { get; set; }
        public string CFOPEntSaiNome { get; set; }
        public string CFOPDentro { get; set; }
        public string CFOPDestinacao { get; set; }
        public string CFOPDestinacaoNome { get; set; }
        public string CFOPDescricao { get; set; }
        public string CFOPAplicacao { get; set; }
        public DateTime CFOPValidade { get; set; }
        public string CFOPBonificacao { get; set; }
        public string CFOPConsignacao { get; set; }
        public string CFOPMatTerceiros { get; set; }
        public string CFOPContraPartida { get; set; }

        /// <summary>
        /// Natureza fields copy MV.Natureza, with NaturezaCodigo taken from its Id.
        /// </summary>
        public string NaturezaCodigo { get; set; }
        public string NaturezaNome { get; set; }
        public string NaturezaCodGrupo { get; set; }
        public string NaturezaTipo { get; set; }
        public string NaturezaTipoNome { get; set; }

        public string CodCCusto { get; set; }

        /// <summary>
        /// Copied verbatim from MV; the constructor starts Status and StatusMotivo at "N" with
        /// StatusNome "Normal".
        /// </summary>
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string StatusMotivo { get; set; }

        public string Destinacao { get; set; }
        public string DestinacaoNome { get; set; }
        public string Posicao { get; set; }

        /// <summary>
        /// Dates come from MV unchanged; in the constructor the date-only fields take just the date
        /// part of Comum.Data, while HoraEmissao and DataDigitacao keep its time of day.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        public DateTime HoraEmissao { get; set; }
        public DateTime DataEntSai { get; set; }
        public DateTime DataDigitacao { get; set; }
        public DateTime DataPrevistaEntrega { get; set; }
        /// <summary>
        /// Money values are decimals copied as they are; nothing here recomputes Valor from
        /// VrMercadoria, VrServico or Desconto.
        /// </summary>
        public decimal Valor { get; set; }
        public decimal VrMercadoria { get; set; }
        /// <summary>
        /// Assigned by neither the constructor nor the conversion, so it reads 0 unless a caller
        /// sets it.
        /// </summary>
        public decimal VrFrete { get; set; }
        public decimal VrServico { get; set; }
        public decimal Desconto { get; set; }

        public decimal DescontoGeralPerc { get; set; }
        public decimal DescontoGeralValor { get; set; }

        public decimal VrDeducoes { get; set; }
        public decimal VrDespesaDentro { get; set; }
        public decimal VrDespesaFora { get; set; }
        public decimal Comissao { get; set; }
        public decimal ComissaoBase { get; set; }
        public decimal ComissaoPerc { get; set; }
        public decimal Razao { get; set; }
        public string Tic { get; set; }
        public string CodTextoLivroFiscal { get; set; }
        public string TextoLivroFiscal { get; set; }
        /// <summary>
        /// Filled from MV.CodTextoFiscal and MV.TextoFiscal, and TextoInfComplementar from
        /// MV.Observacao, so the source names differ from the names here.
        /// </summary>
        public string CodTextoInfFisco { get; set; }
        public string TextoInfFisco { get; set; }
        public string TextoInfComplementar { get; set; }
        public string CodNaturezaOperacao { get; set; }
        public string NomeNaturezaOperacao { get; set; }
        public string CodMunicipioPrestServ { get; set; }
        public string SubstitutoTributario { get; set; }
        public string FlagIntegracao { get; set; }
        public decimal DespesaComercial { get; set; }
        public string Motivo { get; set; }

        public string Presencial { get; set; }
        public decimal Qualidade { get; set; }

        /// <summary>
        /// Transport fields come from MV.Transportadora, with Volume read from its Volumes
        /// property.
        /// </summary>
        public string TransportadoraNome { get; set; }
        public string TransportadoraCodigo { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public DateTime DataPrevEntrega { get; set; }
        public string CifFob { get; set; }
        public string CifFobNome { get; set; }
        public string HorarioEntrega { get; set; }

        public string CodEnderecoEntrega { get; set; }

        public int SeqFase { get; set; }
        public string TipoProducao { get; set; }
        /// <summary>
        /// Per-tax totals: ICMR is filled from MV.ST, and each of the other six from the MV
        /// property with the same name.
        /// </summary>
        public decimal IPI { get; set; }
        public decimal ICMS { get; set; }
        public decimal ICMR { get; set; }
        public decimal ISS { get; set; }
        public decimal PIS { get; set; }
        public decimal COFINS { get; set; }
        public decimal II { get; set; }

        /// <summary>
        /// Credit, debit and presumed tax totals, copied one to one from MV.
        /// </summary>
        public decimal ImpostoACredito { get; set; }
        public decimal ImpostoADebito { get; set; }
        public decimal ImpostoPresumido { get; set; }
        public decimal ImpostoPresumidoFederal { get; set; }
        public decimal ImpostoPresumidoEstadual { get; set; }
        public decimal ImpostoPresumidoMunicipal { get; set; }

        /// <summary>
        /// Financial settlement fields copied from MV; the constructor sets DiasRepasse to 2 and
        /// DataBase to today's date with no time.
        /// </summary>
        public int DiasRepasse { get; set; }
        public DateTime DataBase { get; set; }
        public decimal Adiantamentos { get; set; }
        public string NaturezaFinanceira { get; set; }
        public decimal VrDespesaFinanceira { get; set; }
        public decimal PercDespesaFinanceira { get; set; }

        public decimal CustoBoleto { get; set; }
        public string CPGEscolhida { get; set; }

        /// <summary>
        /// Copied from MV as strings; the constructor leaves protocol, key, result and reason empty
        /// and sets finalidade and forma de emissão to "1".
        /// </summary>
        public string ProtocoloNFe { get; set; }
        public string ChaveNFE { get; set; }
        public string NFeFinalidade { get; set; }
        public string NFeFormaEmissao { get; set; }
        public string NFeResultado { get; set; }
        public string NFeMotivo { get; set; }

        public string ContigenciaDataHora { get; set; }
        public string ContingenciaJustificativa { get; set; }

        public string NumeroDE { get; set; }
        public string CpfCnpjContador { get; set; }

        /// <summary>
        /// Sequences of linked movements copied from MV; SeqPedidoCliente takes MV.IdPedido.
        /// </summary>
        public int SeqMVCompra { get; set; }
        public int SeqMVProducao { get; set; }

        public int SeqPedidoCliente { get; set; }
        public string CodUsuario { get; set; }
        public string CPGCodigo { get; set; }
        public string CPGNome { get; set; }

        /// <summary>
        /// Itens is a new list built by the conversion, so unlike Parcelas, PedidosAtendidos and
        /// NotasReferenciadas it does not share its object with MV.
        /// </summary>
        public List<MVItemImpressao> Itens { get; set; }
        public List<string> PedidosAtendidos { get; set; }
        public List<int> NotasReferenciadas { get; set; }

        /// <summary>
        /// Gives every property a value so a layout can be rendered without an MV: strings get
        /// literals or empty strings, decimals mostly 0, and dates come from Comum.Data or
        /// DateTime.Now. It reads Generico.SerieNFe, NaturezaSaida, CCusto, Texto and CPG plus
        /// Comum.Data and CodUsuario, so these must be set before construction. Generico.Texto,
        /// NaturezaSaida and CPG are trimmed, which throws if any of them is null.
        /// </summary>
        public MVImpressao()
        {
           Pedido p = new Pedido();

            Seq = 1111111;

            Fato = "SAI";
            FatoNome = "Saída";
            FatoES = "S";

            // Operacao

            OperacaoCodigo = "";
            OperacaoNome = "";
            OperacaoFato = "SAI";
            OperacaoFatoNome = "Saída";
            OperacaoTransacao = "VENDAREV";
            OperacaoXComissao = 1;
            OperacaoNaturezaOperacao = "";

            // Emissor

            EmissorCodigo = "FL010101";
            EmissorNome = "Nome da Empresa Emissora LTDA ME SA";
            EmissorNomeReduzido = "Nome da Empresa";
            EmissorCNPJ = "9999999999995";
            EmissorInscricaoEstadual = "55555555555";

            EmissorLogradouro = "Logradouro Rua Av. da Empresa Emissora";
            EmissorNumero = 999999999;
            EmissorComplemento = "Complemento do endereço da empresa emissora";
            EmissorBairro = "Bairro da Empresa Emissora";
            EmissorCidade = "Cidade da Empresa";
            EmissorPontoReferencia = "Ponto de referencia do endereço";
            EmissorDistrito = "Distrito da Empresa Emissora";
            EmissorCEP = "99999999";
            EmissorEstado = "MG";
            EmissorPais = "Brasil";
            EmissorContato = "Nome Contato";
            EmissorContatoTelefone = "3199998888";
            EmissorContatoEmail = "contatocontato@empresaemissora.com.br";
            EmissorTelefone = "3133335555";
            EmissorCelular = "3199998888";
            EmissorFax = "3199998888";
            EmissorEMail = "contato@emrpesaemissora.com.br";

            // Cliente

            DestinatarioCodigo = "CL010101";
            DestinatarioNome = "Nome da Empresa Cliente LTDA ME SA";
            DestinatarioNomeReduzido = "Nome do Cliente";
            DestinatarioCNPJ = "9999999999995";
            DestinatarioInscricaoEstadual = "55555555555";
            DestinatarioLogradouro = "Logradouro Rua Av. da Empresa Emissora";
            DestinatarioNumero = 999999999;
            DestinatarioComplemento = "Complemento do endereço da empresa emissora";
            DestinatarioBairro = "Bairro da Empresa Emissora";
            DestinatarioCidade = "Cidade da Empresa";
            DestinatarioCEP = "99999999";
            DestinatarioEstado = "MG";
            DestinatarioPais = "Brasil";
            DestinatarioContato = "Nome Contato";
            DestinatarioContatoTelefone = "3199998888";
            DestinatarioContatoEmail = "contatocontato@empresacliente.com.br";
            DestinatarioTelefone = "3199998888";
            DestinatarioCelular = "3199998888";
            DestinatarioFax = "3199998888";
            DestinatarioEMail = "contatocontato@empresacliente.com.br";
            DestinatarioCodigoMunicipio = "COI9OE";

            // Dados da nota fiscal eletrônica

            // Serie
            SerieCodigo = Generico.SerieNFe;
            SerieFederal = "N";
            SerieEstadual = "N";
            SerieMunicipal = "N";
            SeriePropria = "N";
            SerieTerceiro = "N";
            Numero = 0;
            SubSerie = "";
            EspecieNota = "NF";
            TipoNota = "N";
            TipoNotaNome = "Normal";

            FlagEmissao = "P";
            FlagEmissaoNome = "Própria";

            Parcelas = new List<Conta>();
            Parcelas.Add(new Conta());

            PagamentoParcelasExibicao = String.Join(Environment.NewLine, p.Parcelas.Select(x => x.Numero + ": " + x.Valor.ToString() + " - " + x.DataVencimento.ToString("d")).ToList());

            VendedorCodigo = "VE010101";
            VendedorNome = "Nome do Vendedor";
            VendedorNomeReduzido = "Nome Vendedor";
            VendedorCNPJ = "999999999";
            VendedorInscEstadual = "MG999999999";
            VendedorContato = "Nome do Vendedor";
            VendedorTelefone = "3199999999";
            VendedorCelular = "3199999999";
            VendedorFax = "3199999999";
            VendedorEMail = "emailvendedor@empresaemissora.com.br";

            // CFOP
            CFOPCodigo = "5102";
            CFOPNome = "";
            CFOPBonificacao = "N";
            CFOPEntSai = "S";
            CFOPEntSaiNome = "Saída";
            CFOPDentro = "S";
            CFOPDestinacao = "R";
            CFOPDestinacaoNome = "Revenda";
            CFOPDescricao = "";
            CFOPAplicacao = "";
            // The 30 years are added before .Date cuts the time, so an instance built at any hour
            // gets midnight of that calendar day 30 years ahead.
            CFOPValidade = DateTime.Now.AddYears(30).Date;
            CFOPConsignacao = "N";
            CFOPMatTerceiros = "N";
            CFOPContraPartida = "1102";

            // Natureza
            NaturezaCodigo = Generico.NaturezaSaida;
            NaturezaNome = "";
            NaturezaCodGrupo = "";
            NaturezaTipo = "ROP";
            NaturezaTipoNome = "Receita Operacional";

            // Centro de Custo
            CodCCusto = Generico.CCusto;

            Status = "N";
            StatusNome = "Normal";
            StatusMotivo = "N";

            Destinacao = "R";
            DestinacaoNome = "Revenda";
            Posicao = "N";

            // The date-only fields strip the time with .Date, while HoraEmissao keeps the full
            // value so the emission time can be printed on its own.
            DataEmissao = Comum.Data.Date;
            HoraEmissao = Comum.Data;
            DataEntSai = Comum.Data.Date;
            DataDigitacao = Comum.Data;
            DataPrevistaEntrega = Comum.Data.Date;
            HorarioEntrega = "";
            CifFob = "1";
            CifFobNome = "FOB";
            Valor = 1000.99M;
            VrMercadoria = 1000.99M;
            VrServico = 0;
            Desconto = 0;
            DescontoGeralPerc = 0;
            DescontoGeralValor = 0;
            VrDeducoes = 0;
            VrDespesaDentro = 0;
            VrDespesaFora = 0;
            Comissao = 0;
            ComissaoBase = 0;
            ComissaoPerc = 0;
            Razao = 1;
            Tic = "";
            CodTextoLivroFiscal = Generico.Texto.Trim();
            TextoLivroFiscal = "";
            CodTextoInfFisco = Generico.Texto.Trim();
            TextoInfFisco = "";
            TextoInfComplementar = "";
            CodNaturezaOperacao = "";
            NomeNaturezaOperacao = "";
            CodMunicipioPrestServ = "";
            SubstitutoTributario = "";
            FlagIntegracao = "";
            DespesaComercial = 0;
            Motivo = "";
            Presencial = "1";
            Qualidade = 0;

            TransportadoraNome = "Empresa Transportadora de Mercadorias LTDA";
            TransportadoraCodigo = "ETM";
            PesoLiquido = 999;
            PesoBruto = 1000;
            Volume = 999;
            DataPrevEntrega = DateTime.Now;
            HorarioEntrega = "Periodo manhã";
            CifFob = "CIF";
            SeqFase = 0;
            TipoProducao = "NEN";
            IPI = 0;
            ICMS = 0;
            ICMR = 0;
            ISS = 0;
            PIS = 0;
            COFINS = 0;
            II = 0;
            ImpostoACredito = 0;
            ImpostoADebito = 0;
            ImpostoPresumido = 0;
            ImpostoPresumidoFederal = 0;
            ImpostoPresumidoEstadual = 0;
            ImpostoPresumidoMunicipal = 0;
            DiasRepasse = 2;

            // Uses DateTime.Now rather than Comum.Data, so DataBase and DataEmissao come from
            // different sources.
            DataBase = DateTime.Now.Date;

            Adiantamentos = 0;
            NaturezaFinanceira = Generico.NaturezaSaida.Trim();
            VrDespesaFinanceira = 0;
            PercDespesaFinanceira = 0;
            CustoBoleto = 0;
            CPGEscolhida = Generico.CPG.Trim();
            CodCCusto = Generico.CCusto;

            ProtocoloNFe = "";
            ChaveNFE = "";
            NFeFinalidade = "1";
            NFeFormaEmissao = "1";
            NFeResultado = "";
            NFeMotivo = "";

            ContigenciaDataHora = "";
            ContingenciaJustificativa = "";
            NumeroDE = "";
            CpfCnpjContador = "";
            SeqMVCompra = 0;
            SeqMVProducao = 0;

            SeqPedidoCliente = 0;
            // Taken from Comum at construction; the conversion later replaces it with
            // MV.CodUsuario.
            CodUsuario = Comum.CodUsuario;
            CPGCodigo = "";
            CPGNome = "";

            // Starts with one default MVItemImpressao so a fresh instance has an item row to
            // print; the conversion replaces the whole list.
            Itens = new List<MVItemImpressao>();
            Itens.Add(new MVItemImpressao());

            PedidosAtendidos = new List<string>();
            NotasReferenciadas = new List<int>();

            Parcelas = new List<Conta>();
            PagamentoParcelasExibicao = "";
            PagamentoParcelasExibicaoCompleto = "";
        }

        /// <summary>
        /// Explicit cast from MV that returns null for a null MV, otherwise a new instance filled
        /// in one pass. It reads mv.Itens, Operacao, Filial and Filial.Variante, Agente and
        /// Agente.Variante, Serie, Vendedor and Vendedor.Endereco, Natureza, Transportadora,
        /// Parcelas and CPG without null checks. If any of them is null, a NullReferenceException
        /// is thrown, or an ArgumentNullException from Select when Parcelas is null.
        /// </summary>
        public static explicit operator MVImpressao(MV mv)
        {
            if (mv is null) return null;

            // Starting from the parameterless constructor means any property not assigned below
            // keeps the constructor's value instead of its type default.
            MVImpressao retorno = new MVImpressao();

            List<MVItemImpressao> itens = new List<MVItemImpressao>();

            // Items with a QuantidadeReal of zero or less are dropped, and each remaining MVItem
            // goes through the MVItem-to-MVItemImpressao conversion; items with quantities 2, 0
            // and -1 yield one printed item.
            for (int i = 0; i < mv.Itens.Count; i++)
            {
                MVItem item = mv.Itens[i];
                if (item.QuantidadeReal <= 0) continue;

                itens.Add((MVItemImpressao)item);
            }

            // Sorted by Item after filtering, so print order follows item number rather than the
            // order in mv.Itens; OrderBy is stable, so equal Item values keep their original
            // relative order.
            itens = itens.OrderBy(x => x.Item).ToList();

            retorno.Seq = mv.Seq;

            retorno.Fato = mv.Fato;
            retorno.FatoNome = mv.FatoNome;
            retorno.FatoES = mv.FatoES;

            // Operacao

            retorno.OperacaoCodigo = mv.Operacao.Id;
            retorno.OperacaoNome = mv.Operacao.Nome;
            retorno.OperacaoFato = mv.Operacao.Fato;
            retorno.OperacaoFatoNome = mv.Operacao.FatoNome;
            retorno.OperacaoTransacao = mv.Operacao.Transacao;
            retorno.OperacaoXComissao = mv.Operacao.XComissao;
            retorno.OperacaoNaturezaOperacao = mv.Operacao.NaturezaOperacao;

            // Emissor

            retorno.EmissorCodigo = mv.Filial.Codigo;
            retorno.EmissorNome = mv.Filial.RazaoFiscal;
            retorno.EmissorNomeReduzido = mv.Filial.Nome;
            retorno.EmissorCNPJ = mv.Filial.CNPJ;
            retorno.EmissorInscricaoEstadual = mv.Filial.InscricaoEstadual;

            retorno.EmissorLogradouro = mv.Filial.Variante.Logradouro;
            retorno.EmissorNumero = mv.Filial.Variante.Numero;
            retorno.EmissorComplemento = mv.Filial.Variante.Complemento;
            retorno.EmissorBairro = mv.Filial.Variante.Bairro;
            retorno.EmissorCidade = mv.Filial.Variante.Cidade;
            retorno.EmissorPontoReferencia = mv.Filial.Variante.PontoReferencia;
            retorno.EmissorDistrito = mv.Filial.Variante.Distrito;
            retorno.EmissorCEP = mv.Filial.Variante.CEP;
            retorno.EmissorEstado = mv.Filial.Variante.Estado;
            retorno.EmissorPais = mv.Filial.Variante.Pais;

            // EmissorContatoTelefone and EmissorTelefone both read TelefonePrincipal, and
            // EmissorContatoEmail and EmissorEMail both read EMail, so each pair carries the same
            // value.
            retorno.EmissorContato = mv.Filial.Variante.Contato;
            retorno.EmissorContatoTelefone = mv.Filial.Variante.TelefonePrincipal;
            retorno.EmissorContatoEmail = mv.Filial.Variante.EMail;
            retorno.EmissorTelefone = mv.Filial.Variante.TelefonePrincipal;
            retorno.EmissorCelular = mv.Filial.Variante.TelefoneWhatsApp;
            retorno.EmissorFax = mv.Filial.Variante.TelefoneOutros;
            retorno.EmissorEMail = mv.Filial.Variante.EMail;

            // Cliente

            retorno.DestinatarioCodigo = mv.Agente.Codigo;
            retorno.DestinatarioNome = mv.Agente.Nome;
            retorno.DestinatarioNomeReduzido = mv.Agente.NomeReduzido;
            retorno.DestinatarioCNPJ = mv.Agente.CNPJ;
            retorno.DestinatarioInscricaoEstadual = mv.Agente.InscricaoEstadual;

            retorno.DestinatarioLogradouro = mv.Agente.Variante.Logradouro;
            retorno.DestinatarioNumero = mv.Agente.Variante.Numero;
            retorno.DestinatarioComplemento = mv.Agente.Variante.Complemento;
            retorno.DestinatarioBairro = mv.Agente.Variante.Bairro;
            retorno.DestinatarioCidade = mv.Agente.Variante.Cidade;
            retorno.DestinatarioCEP = mv.Agente.Variante.CEP;
            retorno.DestinatarioEstado = mv.Agente.Variante.Estado;
            retorno.DestinatarioPais = mv.Agente.Variante.Pais;

            // Same pairing as for the emissor: both telephone properties read TelefonePrincipal
            // and both e-mail properties read EMail.
            retorno.DestinatarioContato = mv.Agente.Variante.Contato;
            retorno.DestinatarioContatoTelefone = mv.Agente.Variante.TelefonePrincipal;
            retorno.DestinatarioContatoEmail = mv.Agente.Variante.EMail;
            retorno.DestinatarioTelefone = mv.Agente.Variante.TelefonePrincipal;
            retorno.DestinatarioCelular = mv.Agente.Variante.TelefoneWhatsApp;
            retorno.DestinatarioFax = mv.Agente.Variante.TelefoneOutros;
            retorno.DestinatarioEMail = mv.Agente.Variante.EMail;
            retorno.DestinatarioCodigoMunicipio = mv.Agente.Variante.CodigoMunicipio;
            retorno.DestinatarioTexto = mv.Agente.Texto;

            // Dados da nota fiscal eletrônica

            retorno.SerieCodigo = mv.Serie.Codigo;
            retorno.SerieFederal = mv.Serie.Federal;
            retorno.SerieEstadual = mv.Serie.Estadual;
            retorno.SerieMunicipal = mv.Serie.Municipal;
            retorno.SeriePropria = mv.Serie.Propria;
            retorno.SerieTerceiro = mv.Serie.Terceiro;

            retorno.Numero = mv.Numero;
            retorno.SubSerie = mv.SubSerie;
            retorno.EspecieNota = mv.EspecieNota;
            retorno.TipoNota = mv.TipoNota;
            retorno.TipoNotaNome = mv.TipoNotaNome;

            retorno.FlagEmissao = mv.FlagEmissao;
            retorno.FlagEmissaoNome = mv.FlagEmissaoNome;

            retorno.VendedorCodigo = mv.Vendedor.Codigo;
            retorno.VendedorNome = mv.Vendedor.Nome;
            retorno.VendedorNomeReduzido = mv.Vendedor.NomeReduzido;
            retorno.VendedorCNPJ = mv.Vendedor.CNPJ;
            retorno.VendedorInscEstadual = mv.Vendedor.InscEstadual;

            retorno.VendedorContato = mv.Vendedor.Endereco.Contato;
            retorno.VendedorTelefone = mv.Vendedor.Endereco.TelefonePrincipal;
            retorno.VendedorCelular = mv.Vendedor.Endereco.TelefoneWhatsApp;
            retorno.VendedorFax = mv.Vendedor.Endereco.TelefoneOutros;
            retorno.VendedorEMail = mv.Vendedor.Endereco.EMail;

            retorno.NaturezaCodigo = mv.Natureza.Id;
            retorno.NaturezaNome = mv.Natureza.Nome;
            retorno.NaturezaCodGrupo = mv.Natureza.Id; // Esta sendo considerado como Id tb
            retorno.NaturezaTipo = mv.Natureza.Tipo;
            retorno.NaturezaTipoNome = mv.Natureza.TipoNome;

            retorno.CodCCusto = mv.CodCCusto;

            retorno.Status = mv.Status;
            retorno.StatusNome = mv.StatusNome;
            retorno.StatusMotivo = mv.StatusMotivo;

            retorno.Destinacao = mv.Destinacao;
            retorno.DestinacaoNome = mv.DestinacaoNome;
            retorno.Posicao = mv.Posicao;

            retorno.DataEmissao = mv.DataEmissao;
            retorno.HoraEmissao = mv.HoraEmissao;
            retorno.DataEntSai = mv.DataEntSai;
            retorno.DataDigitacao = mv.DataDigitacao;
            retorno.DataPrevistaEntrega = mv.DataPrevistaEntrega;
            retorno.HorarioEntrega = mv.HorarioEntrega;
            retorno.CifFob = mv.CifFob;
            retorno.CifFobNome = mv.CifFobNome;
            retorno.Valor = mv.Valor;
            retorno.VrMercadoria = mv.VrMercadoria;
            retorno.VrServico = mv.VrServico;
            retorno.Desconto = mv.Desconto;

            retorno.DescontoGeralPerc = mv.DescontoGeralPerc;
            retorno.DescontoGeralValor = mv.DescontoGeralValor;

            retorno.VrDeducoes = mv.VrDeducoes;
            retorno.VrDespesaDentro = mv.VrDespesaDentro;
            retorno.VrDespesaFora = mv.VrDespesaFora;
            retorno.Comissao = mv.Comissao;
            retorno.ComissaoBase = mv.ComissaoBase;
            retorno.ComissaoPerc = mv.ComissaoPerc;
            retorno.Razao = mv.Razao;
            retorno.Tic = mv.Tic;
            retorno.CodTextoLivroFiscal = mv.CodTextoLivroFiscal;
            retorno.TextoLivroFiscal = mv.TextoLivroFiscal;
            retorno.CodTextoInfFisco = mv.CodTextoFiscal;
            retorno.TextoInfFisco = mv.TextoFiscal;
            retorno.TextoInfComplementar = mv.Observacao;
            retorno.CodNaturezaOperacao = mv.CodNaturezaOperacao;
            retorno.NomeNaturezaOperacao = mv.NomeNaturezaOperacao;
            retorno.CodMunicipioPrestServ = mv.CodMunicipioPrestServ;
            retorno.SubstitutoTributario = mv.SubstitutoTributario;
            retorno.FlagIntegracao = mv.FlagIntegracao;
            retorno.DespesaComercial = mv.DespesaComercial;
            retorno.Motivo = mv.Motivo;

            retorno.Presencial = mv.Presencial;
            retorno.Qualidade = mv.Qualidade;

            retorno.TransportadoraNome = mv.Transportadora.Nome;
            retorno.TransportadoraCodigo = mv.Transportadora.Codigo;
            retorno.PesoLiquido = mv.Transportadora.PesoLiquido;
            retorno.PesoBruto = mv.Transportadora.PesoBruto;
            retorno.Volume = mv.Transportadora.Volumes;
            retorno.DataPrevEntrega = mv.Transportadora.DataPrevEntrega;
            retorno.HorarioEntrega = mv.HorarioEntrega;
            retorno.CifFob = mv.CifFobNome;

            retorno.CodEnderecoEntrega = mv.CodEnderecoEntrega;
            // Ponto de referência and distrito for the destinatário are copied here, apart from
            // the rest of the address above; the constructor gives these two no value.
            retorno.DestinatarioPontoReferencia = mv.Agente.Variante.PontoReferencia;
            retorno.DestinatarioDistrito = mv.Agente.Variante.Distrito;
            retorno.SeqFase = mv.SeqFase;
            retorno.TipoProducao = mv.TipoProducao;
            retorno.IPI = mv.IPI;
            retorno.ICMS = mv.ICMS;
            // ICMR is the one tax property fed from a differently named source, MV.ST.
            retorno.ICMR = mv.ST;
            retorno.ISS = mv.ISS;
            retorno.PIS = mv.PIS;
            retorno.COFINS = mv.COFINS;
            retorno.II = mv.II;

            retorno.ImpostoACredito = mv.ImpostoACredito;
            retorno.ImpostoADebito = mv.ImpostoADebito;
            retorno.ImpostoPresumido = mv.ImpostoPresumido;
            retorno.ImpostoPresumidoFederal = mv.ImpostoPresumidoFederal;
            retorno.ImpostoPresumidoEstadual = mv.ImpostoPresumidoEstadual;
            retorno.ImpostoPresumidoMunicipal = mv.ImpostoPresumidoMunicipal;

            retorno.DiasRepasse = mv.DiasRepasse;

            retorno.DataBase = mv.DataBase;
            retorno.Adiantamentos = mv.Adiantamentos;
            retorno.NaturezaFinanceira = mv.NaturezaFinanceira;
            retorno.VrDespesaFinanceira = mv.VrDespesaFinanceira;
            retorno.PercDespesaFinanceira = mv.PercDespesaFinanceira;

            retorno.CustoBoleto = mv.CustoBoleto;
            retorno.CPGEscolhida = mv.CPGEscolhida;

            retorno.CodCCusto = mv.CodCCusto;

            retorno.ProtocoloNFe = mv.ProtocoloNFe;
            retorno.ChaveNFE = mv.ChaveNFE;
            retorno.NFeFinalidade = mv.NFeFinalidade;
            retorno.NFeFormaEmissao = mv.NFeFormaEmissao;
            retorno.NFeResultado = mv.NFeResultado;
            retorno.NFeMotivo = mv.NFeMotivo;

            retorno.ContigenciaDataHora = mv.ContigenciaDataHora;
            retorno.ContingenciaJustificativa = mv.ContingenciaJustificativa;
            retorno.NumeroDE = mv.NumeroDE;
            retorno.CpfCnpjContador = mv.CpfCnpjContador;
            retorno.SeqMVCompra = mv.SeqMVCompra;
            retorno.SeqMVProducao = mv.SeqMVProducao;

            retorno.SeqPedidoCliente = mv.IdPedido;

            retorno.CodUsuario = mv.CodUsuario;
            // Assigns the reference rather than a copy, so Parcelas and mv.Parcelas are the same
            // List afterwards.
            retorno.Parcelas = mv.Parcelas;
            // Each parcel becomes one line: its due date in the current culture's short date
            // format ("d"), then " - R$ ", then the value as formatted by Util.FormataDecimal.
            // Lines are joined with Environment.NewLine, so no break follows the last one.
            retorno.PagamentoParcelasExibicao = String.Join(Environment.NewLine, mv.Parcelas.Select(x => x.DataVencimento.ToString("d") + " - R$ " + Util.FormataDecimal(x.Valor)).ToList());
            // Like the short form but with the parcel's Especie.Nome and a separator in front,
            // giving name, date and value; since it reads x.Especie.Nome, each parcel needs a
            // non-null Especie.
            retorno.PagamentoParcelasExibicaoCompleto = String.Join(Environment.NewLine, mv.Parcelas.Select(x => $"{x.Especie.Nome} - {x.DataVencimento.ToString("d")} - R$ {Util.FormataDecimal(x.Valor)}").ToList());

            retorno.CPGCodigo = mv.CPG.Codigo;
            retorno.CPGNome = mv.CPG.Nome;
            // Receives the filtered, sorted list built at the start, not mv.Itens itself.
            retorno.Itens = itens;

            // Both lists are shared by reference with mv, as Parcelas is.
            retorno.PedidosAtendidos = mv.PedidosAtendidos;
            retorno.NotasReferenciadas = mv.NotasReferenciadas;

            return retorno;
        }
    }
}
