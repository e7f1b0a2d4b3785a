/*
 * Builds the input for ACBR boleto operations from a CNABContrato: one cedente holding the filial,
 * bank, layout and API settings, plus a list of titles, with the titles' errors gathered into one
 * list. Each constructor that takes a contract sets the transmission type from the contract's
 * library name and builds the cedente. Most of them then turn accounts into ACBRBoletoTitulo items
 * and call ValidaDados, so ListaErros is filled as soon as the object exists. Static lists turn
 * enums and a fixed bank table into code/name pairs. The cedente's TipoCobranca is looked up in
 * that bank table.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Modelo.Financeiro
{
    /// <summary>
    /// Groups one cedente with the titles that share its contract; TemErros and ExibeErros read the
    /// errors that ValidaDados has collected.
    /// </summary>
    public class ACBRBoleto
    {
        /// <summary>
        /// Set by every constructor that takes a contract; the parameterless constructor leaves it
        /// null.
        /// </summary>
        public ACBRBoletoCedente Cedente { get; set; }
        public List<ACBRBoletoTitulo> ListaBoletos { get; set; } = new List<ACBRBoletoTitulo>() { };
        /// <summary>
        /// Only ValidaDados adds to this, and it adds again on every call, so calling it twice
        /// repeats the same entries.
        /// </summary>
        public List<string> ListaErros { get; private set; } = new List<string>() { };

        /// <summary>
        /// Gives an empty string when there are no errors.
        /// </summary>
        public string ExibeErros { get { return string.Join(Environment.NewLine, this.ListaErros); } }
        public bool TemErros { get { return ListaErros.Count > 0; } }

        /// <summary>
        /// Each enum member becomes Codigo = its numeric value as text and Nome = its member name,
        /// so a member with value 2 gives Codigo "2".
        /// </summary>
        public static List<CodigoNomeModelo> listaModelosBoletoACBR = ((EnumCobrancaLayoutBoleto[])Enum.GetValues(typeof(EnumCobrancaLayoutBoleto))).Select(c => new CodigoNomeModelo() { Codigo = ((int)c).ToString(), Nome = c.ToString() }).ToList();
        public static List<CodigoNomeModelo> listaTiposCarteiraACBR = ((EnumCobrancaTipoCarteira[])Enum.GetValues(typeof(EnumCobrancaTipoCarteira))).Select(c => new CodigoNomeModelo() { Codigo = ((int)c).ToString(), Nome = c.ToString() }).ToList();
        public static List<CodigoNomeModelo> listaTiposChavePIXACBR = ((EnumCobrancaTipoChavePIX[])Enum.GetValues(typeof(EnumCobrancaTipoChavePIX))).Select(c => new CodigoNomeModelo() { Codigo = ((int)c).ToString(), Nome = c.ToString() }).ToList();
        public static List<CodigoNomeModelo> listaTiposAmbientesACBR = ((EnumCobrancaAmbienteWebservice[])Enum.GetValues(typeof(EnumCobrancaAmbienteWebservice))).Select(c => new CodigoNomeModelo() { Codigo = ((int)c).ToString(), Nome = c.ToString() }).ToList();

        /// <summary>
        /// Maps an internal ID to a bank code and name. Code "001" appears twice (IDs 1 and 36), so
        /// a lookup by code alone returns ID 1; ID 36 is reached only by the explicit rule in the
        /// ACBRBoletoCedente constructor.
        /// </summary>
        public static List<IdCodigoNomeModelo> listaBancosConfigurados = new List<IdCodigoNomeModelo>()
        {
             new IdCodigoNomeModelo(1,  "001", "Banco do Brasil"),
             new IdCodigoNomeModelo(2,  "033", "Santander"),
             new IdCodigoNomeModelo(3,  "104", "Caixa Economica"),
             new IdCodigoNomeModelo(5,  "237", "Bradesco"),
             new IdCodigoNomeModelo(6,  "341", "Itau"),
             new IdCodigoNomeModelo(7,  "389", "Mercantil"),
             new IdCodigoNomeModelo(8,  "748", "Sicred"),
             new IdCodigoNomeModelo(9,  "756", "Sicoob"),
             new IdCodigoNomeModelo(10, "041", "Banrisul"),
             new IdCodigoNomeModelo(12, "399", "HSBC"),
             new IdCodigoNomeModelo(17, "422", "Safra"),
             new IdCodigoNomeModelo(28, "745", "CitiBank"),
             new IdCodigoNomeModelo(29, "246", "Banco ABC Brasil"),
             new IdCodigoNomeModelo(36, "001", "Banco Do Brasil API"),
             new IdCodigoNomeModelo(40, "336", "Banco C6"),
             new IdCodigoNomeModelo(42, "077", "Banco Inter"),
        };

        /// <summary>
        /// Static initializers run in the order they appear in the text, so this must stay below
        /// listaBancosConfigurados. It is built once and sorted by Nome, so later changes to the
        /// bank table do not show up here.
        /// </summary>
        public static List<CodigoNomeModelo> listaBancosCodigoNome = listaBancosConfigurados.Select(banco => new CodigoNomeModelo(banco.Nome, banco.Codigo)).OrderBy(x => x.Nome).ToList();

        /// <summary>
        /// Leaves Cedente null and TipoTransmissao at its API default.
        /// </summary>
        public ACBRBoleto() { }

        /// <summary>
        /// Each Conta becomes one title, in the same order as listaContas, using the same carteira
        /// and contract and an empty string as the fourth argument. Validation runs last, so
        /// ListaErros already reflects every title when the constructor returns.
        /// </summary>
        public ACBRBoleto(CNABContrato cnab, Modelo.Cadastro.Carteira carteira, List<Conta> listaContas, EnumCobrancaOperacaoBoleto operacao = EnumCobrancaOperacaoBoleto.Consulta)
        {
            // Only the exact library name "boletoPadraoAPI" selects API. Any other value,
            // including null, selects Padrao.
            TipoTransmissao = cnab.BibliotecaEmUso == "boletoPadraoAPI" ? TipoTranmissaoBoletoACBR.API : TipoTranmissaoBoletoACBR.Padrao;
            Cedente = new ACBRBoletoCedente(cnab);
            ListaBoletos = listaContas.Select(x => new ACBRBoletoTitulo(x, carteira, cnab, "", operacao)).ToList();
            ValidaDados();
        }

        /// <summary>
        /// Takes titles that are already built. The list reference is stored as is, so later
        /// changes to the caller's list also appear in ListaBoletos.
        /// </summary>
        public ACBRBoleto(CNABContrato cnab, Modelo.Cadastro.Carteira carteira, List<ACBRBoletoTitulo> listaContas)
        {
            TipoTransmissao = cnab.BibliotecaEmUso == "boletoPadraoAPI" ? TipoTranmissaoBoletoACBR.API : TipoTranmissaoBoletoACBR.Padrao;
            Cedente = new ACBRBoletoCedente(cnab);
            ListaBoletos = listaContas;
            ValidaDados();
        }

        /// <summary>
        /// Same as the list constructor, but for a single account, which gives a list of one title.
        /// </summary>
        public ACBRBoleto(CNABContrato cnab, Modelo.Cadastro.Carteira carteira, Conta conta, EnumCobrancaOperacaoBoleto operacao = EnumCobrancaOperacaoBoleto.Consulta)
        {
            TipoTransmissao = cnab.BibliotecaEmUso == "boletoPadraoAPI" ? TipoTranmissaoBoletoACBR.API : TipoTranmissaoBoletoACBR.Padrao;
            Cedente = new ACBRBoletoCedente(cnab);
            ListaBoletos = new List<ACBRBoletoTitulo>() { new ACBRBoletoTitulo(conta, carteira, cnab, "", operacao) };
            ValidaDados();
        }

        /// <summary>
        /// Builds only the cedente, with an empty title list. Validation is not run, so ListaErros
        /// stays empty until ValidaDados is called.
        /// </summary>
        public ACBRBoleto(CNABContrato cnab)
        {
            TipoTransmissao = cnab.BibliotecaEmUso == "boletoPadraoAPI" ? TipoTranmissaoBoletoACBR.API : TipoTranmissaoBoletoACBR.Padrao;
            Cedente = new ACBRBoletoCedente(cnab);
            ListaBoletos = new List<ACBRBoletoTitulo>();
        }

        /// <summary>
        /// The initializer runs before any constructor body, so every constructor that takes a
        /// contract overwrites this value; only the parameterless one keeps API.
        /// </summary>
        public TipoTranmissaoBoletoACBR TipoTransmissao { get; set; } = TipoTranmissaoBoletoACBR.API;

        /// <summary>
        /// Collects each title's ExibeErros text, drops empty ones and adds them as a single
        /// newline-joined entry. For example, three titles of which two have errors add one entry
        /// with two lines and return false. It returns true only when no title reported an error.
        /// </summary>
        public bool ValidaDados()
        {
            var erro = "";

            var erroTitulos = string.Join(Environment.NewLine, ListaBoletos.Select(x => x.ExibeErros()).Where(e => !string.IsNullOrEmpty(e)).ToList());
            if (!string.IsNullOrEmpty(erroTitulos)) this.ListaErros.Add(erroTitulos);

            return string.IsNullOrEmpty(erro) && string.IsNullOrEmpty(erroTitulos);
        }
    }

    /// <summary>
    /// Holds the beneficiary data passed to ACBR: the filial's name and address, then bank, layout
    /// and web service settings taken from a CNABContrato.
    /// </summary>
    public class ACBRBoletoCedente
    {
        public System.String Nome { get; set; } = string.Empty;
        public System.String CNPJ { get; set; }  = string.Empty;
        public System.String Logradouro { get; set; }  = string.Empty;
        public System.String Numero { get; set; }  = string.Empty;
        public System.String Bairro { get; set; }  = string.Empty;
        public System.String Cidade { get; set; }  = string.Empty;
        public System.String CEP { get; set; }  = string.Empty;
        public System.String Complemento { get; set; } = string.Empty;
        public System.String Telefone { get; set; } = string.Empty;
        public System.String UF { get; set; }  = string.Empty;

        /// <summary>
        /// Uses the raw string length, so punctuation counts: 11 digits gives Fisica and 14 gives
        /// Juridica. A null CNPJ throws a NullReferenceException here.
        /// </summary>
        public EnumTipoPessoa TipoPessoa { get { return this.CNPJ.Length < 14 ? EnumTipoPessoa.Fisica : EnumTipoPessoa.Juridica; } }

        public EnumCobrancaLayoutBoleto LayoutBoleto { get; set; }

        public EnumCobrancaResponsavelEmissao ResponsavelEmissao { get; set; } = EnumCobrancaResponsavelEmissao.Cliente;
        public System.String CodigoCedente { get; set; } = string.Empty;
        public System.String DigitoVerificadorCodigoCedente { get; set; } = string.Empty;

        public EnumCobrancaCaracteristicaTitulo CaracTitulo { get; set; } = EnumCobrancaCaracteristicaTitulo.Simples;
        public EnumCobrancaTipoCarteira TipoCarteira { get; set; } = EnumCobrancaTipoCarteira.Registrada;
        public EnumCobrancaTipoDocumento TipoDocumento { get; set; } = default(EnumCobrancaTipoDocumento);
        public string Modalidade { get; set; } = string.Empty;
        public string CodigoTransmissao { get; set; } = string.Empty;
        public string Convenio { get; set; } = string.Empty;
        public string Conta { get; set; } = string.Empty;
        public string ContaDigito { get; set; } = string.Empty;
        public string Agencia { get; set; } = string.Empty;
        public string AgenciaDigito { get; set; } = string.Empty;
        public string DigitoVerificadorAgenciaConta { get; set; } = string.Empty;
        public string BancoCodigo { get; set; } = string.Empty;
        public EnumCobrancaLayoutBanco CNAB { get; set; } = EnumCobrancaLayoutBanco.cnab400;
        public int TipoCobranca { get; set; } = 0;
        public string NumeroCorrespondente { get; set; } = string.Empty;
        public int VersaoArquivo { get; set; } = 0;
        public int VersaoLote { get; set; } = 0;
        public string ChavePix { get; set; } = string.Empty;
        public EnumCobrancaTipoChavePIX TipoChavePix { get; set; } = EnumCobrancaTipoChavePIX.Nenhuma;
        public int Operacao { get; set; } = 0;
        public string ClientID { get; set; } = string.Empty;
        public string ClientSecret { get; set; } = string.Empty;
        public string KeyUser { get; set; } = string.Empty;
        public string Scope { get; set; } = string.Empty;
        public bool IndicadorPix { get; set; } = false;
        public int AmbienteWebService { get; set; } = 0;
        public int SSLType { get; set; } = 0;
        public int SSLHttpLib { get; set; } = 0;
        public string VersaoDF { get; set; } = string.Empty;
        public int Timeout { get; set; } = 0;
        public string ArquivoCRT { get; set; } = string.Empty;
        public string ArquivoKEY { get; set; } = string.Empty;
        public int NumeroRemessa { get; set; } = 0;
        public ACBRBoletoCedente() { }

        /// <summary>
        /// Reads cnab.Filial and cnab.Filial.Variante directly, so both must be non-null.
        /// </summary>
        public ACBRBoletoCedente(CNABContrato cnab)
        {
            this.Nome = cnab.Filial.RazaoFiscal;
            this.CNPJ = cnab.Filial.CNPJ;
            this.Logradouro = cnab.Filial.Variante.Logradouro;
            this.Numero = cnab.Filial.Variante.Numero.ToString();
            this.Bairro = cnab.Filial.Variante.Bairro;
            this.Cidade = cnab.Filial.Variante.Cidade;
            this.CEP = cnab.Filial.Variante.CEP;
            this.Complemento = cnab.Filial.Variante.Complemento;
            this.Telefone = cnab.Filial.Variante.TelefonePrincipal;
            this.UF = cnab.Filial.Variante.Estado;

            // Values not listed here (for example 6) leave ResponsavelEmissao at its Cliente
            // default.
            switch (cnab.TipoImpressao)
            {
                case 1:
                case 3:
                case 7:
                case 8:
                    this.ResponsavelEmissao = EnumCobrancaResponsavelEmissao.BancoEmite;
                    break;
                case 2:
                    this.ResponsavelEmissao = EnumCobrancaResponsavelEmissao.Cliente;
                    break;
                case 4:
                    this.ResponsavelEmissao = EnumCobrancaResponsavelEmissao.BancoReemite;
                    break;
                case 5:
                    this.ResponsavelEmissao = EnumCobrancaResponsavelEmissao.BancoNaoReemite;
                    break;
            }

            // Unlisted values keep the Registrada default.
            switch (cnab.TipoFormaCadastramento)
            {
                case 1:
                    this.TipoCarteira = EnumCobrancaTipoCarteira.Registrada;
                    break;
                case 2:
                    this.TipoCarteira = EnumCobrancaTipoCarteira.Simples;
                    break;
                case 3:
                    this.TipoCarteira = EnumCobrancaTipoCarteira.Eletrônica;
                    break;
            }

            this.Operacao = 0;
            // Bank code "001" with a non-empty client ID gives 36. Any other case takes the ID of
            // the first table entry with a matching code, so "341" gives 6 and "001" without a
            // client ID gives 1.
            this.TipoCobranca = (cnab.CodBanco == "001" && !string.IsNullOrEmpty(cnab.CliendIDAPIBancoACBR)) ? 36 : ACBRBoleto.listaBancosConfigurados.FirstOrDefault(x => x.Codigo == cnab.CodBanco).ID;
            this.CodigoCedente = cnab.CodCliente;
            this.DigitoVerificadorCodigoCedente = cnab.CodClienteDV;
            this.LayoutBoleto = (EnumCobrancaLayoutBoleto)cnab.ModeloBoletoACBR;
            // The contract value is shifted down by one, so 1 maps to the enum's value 0.
            this.CaracTitulo = (EnumCobrancaCaracteristicaTitulo)(cnab.TipoCarteiraPadrao - 1);
            this.BancoCodigo = cnab.CodBanco;
            // Only the exact text "240" selects cnab240; any other value, including null, selects
            // cnab400.
            this.CNAB = cnab.Layoute == "240" ? EnumCobrancaLayoutBanco.cnab240 : EnumCobrancaLayoutBanco.cnab400;
            this.TipoDocumento = EnumCobrancaTipoDocumento.Tradicional;
            this.Modalidade = cnab.VariacaoCarteiraPadrao;
            this.CodigoTransmissao = cnab.CodTransmissao;
            // Convenio and CodigoCedente both come from CodCliente.
            this.Convenio = cnab.CodCliente;
            this.Conta = cnab.Conta;
            this.ContaDigito = cnab.ContaDV;
            this.Agencia = cnab.Agencia;
            this.AgenciaDigito = cnab.AgenciaDV;
            // Reuses CodClienteDV, the same value as DigitoVerificadorCodigoCedente.
            this.DigitoVerificadorAgenciaConta = cnab.CodClienteDV;
            this.NumeroCorrespondente = "";
            this.VersaoArquivo = 0;
            this.VersaoLote = 0;

            this.ChavePix = cnab.ChavePIXACBR;
            // An integer cast to an enum is not range-checked, so a number with no matching member
            // is stored as that raw value.
            this.TipoChavePix = (EnumCobrancaTipoChavePIX)cnab.TipoChavePIXACBR;

            this.AmbienteWebService = cnab.AmbienteACBR;
            this.ClientID = cnab.CliendIDAPIBancoACBR;
            this.ClientSecret = cnab.ClientSecretAPIBancoACBR;
            this.KeyUser = cnab.KeyUserAPIBancoACBR;
            this.Scope = cnab.ScopeAPIBancoACBR;
            this.IndicadorPix = cnab.IndicadorPIXACBR;
            this.VersaoDF = cnab.VersaoAPIBancoACBR;
            this.Timeout = cnab.TimeoutAPIBancoACBR;
            // SSLType, SSLHttpLib, ArquivoCRT and ArquivoKEY are not set here and keep their
            // initial values.
            this.NumeroRemessa = cnab.NumeroRemessa;
        }
    }
}
