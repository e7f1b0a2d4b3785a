/*
 * Turns a receivable account, its collection contract and a check digit into a bank slip record
 * (boleto title) whose fields are ready for a remittance or slip-printing step. The main
 * constructor calls a chain of ConsisteAdiciona validators in a fixed order; each validator checks
 * one input and fills the matching fields. If the check fails, it adds a message to ListaErros and
 * leaves that field at its default. The constructor then sets fixed defaults and copies the
 * payer's data. Failures never stop construction, so callers must read TemErros or ExibeErros
 * afterwards to decide whether the title can be used.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Financeiro
{
    public class ACBRBoletoTitulo
    {
        public EnumCobrancaOperacaoBoleto OperacaoTitulo { get; set; }
        public string NumeroDocumento { get; set; }
        public string NossoNumero { get; set; }
        public string SeuNumero { get; set; }
        public string Carteira { get; set; }
        public DateOnly DataVencimento { get; set; }
        public DateOnly DataDocumento { get; set; }
        public DateOnly DataProcessamento { get; set; }
        public DateOnly? DataAbatimento { get; set; }
        public DateOnly? DataDesconto { get; set; }
        public DateOnly? DataMoraJuros { get; set; }
        public DateOnly? DataLimitePagto { get; set; }
        public DateOnly? DataProtesto { get; set; }
        public DateOnly? DataNegativacao { get; set; }
        public DateOnly? DataMulta { get; set; }
        public DateOnly? DataBaixa { get; set; }
        public int DiasDeProtesto { get; set; }
        public int DiasDeNegativacao { get; set; }
        public decimal ValorDocumento { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorMoraJuros { get; set; }
        public decimal ValorIOF { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public bool MultaValorFixo { get; set; }
        public decimal PercentualMulta { get; set; }
        public string LocalPagamento { get; set; }
        public string Especie { get; set; }
        public string EspecieMod { get; set; }
        public string SacadoNome { get; set; }
        public string SacadoCNPJ { get; set; }
        /// <summary>
        /// Treats any document shorter than 14 characters as a natural person (0) and anything else
        /// as a company (1). For example, an 11-digit CPF gives 0 and a 14-digit CNPJ gives 1.
        /// Reading the property while SacadoCNPJ is null throws a NullReferenceException.
        /// </summary>
        public int SacadoTipoPessoa
        {
            get
            {
                if (SacadoCNPJ.Length < 14) 
                    return 0;
                else
                    return 1;
            }
        }
        public string SacadoLogradouro { get; set; }
        public string SacadoNumero { get; set; }
        public string SacadoBairro { get; set; }
        public string SacadoComplemento { get; set; }
        public string SacadoCidade { get; set; }
        public string SacadoUF { get; set; }
        public string SacadoCEP { get; set; }
        public string SacadoEmail { get; set; }
        public string Mensagem { get; set; }
        public string Informativo { get; set; }
        public string Detalhamento { get; set; }
        public string Competencia { get; set; }
        public string ArquivoLogoEmp { get; set; }
        public bool Verso { get; set; }
        public string Instrucao1 { get; set; }
        public string Instrucao2 { get; set; }
        public string Instrucao3 { get; set; }
        public EnumSimNao Aceite { get; set; }
        public EnumCobrancaListaOcorrencias TipoOcorrencia { get; set; }
        public int Parcela { get; set; }
        public int TotalParcelas { get; set; }
        public EnumCobrancaTipoDiasProtesto TipoDiasProtesto { get; set; }
        public EnumCobrancaCodigoNegativacao CodigoNegativacao { get; set; }
        public EnumCobrancaTipoDiasProtesto TipoDiasNegativacao { get; set; }
        public EnumCobrancaTipoImpressao TipoImpressao { get; set; }
        public EnumCobrancaCodigoMora CodigoMora { get; set; }
        public EnumCobrancaTipoDesconto TipoDesconto { get; set; }
        public EnumCobrancaTipoDesconto TipoDesconto2 { get; set; }
        public EnumCobrancaCarteiraEnvio CarteiraEnvio { get; set; }
        public string QrCodeEmv { get; set; }
        public string QrCodeTxid { get; set; }
        public string QrCodeUrl { get; set; }
        public string NumNFe { get; set; }
        public decimal ValorNFe { get; set; }
        public DateOnly EmissaoNFe { get; set; }
        public string ChaveNFe { get; set; }
        public List<string> ListaMensagensBoleto { get; set; } = new List<string>();
        public List<string> ListaErros { get; set; } = new List<string>();
        /// <summary>
        /// Leaves every field at its default so callers can fill the title by hand.
        /// ListaMensagensBoleto and ListaErros are still initialised by their field initialisers.
        /// </summary>
        public ACBRBoletoTitulo() 
        {
        }

        /// <summary>
        /// Validators run before the defaults below, and their order matters. NossoNumero must be
        /// set before the check digit is appended to it. The invoice reference must be in
        /// ListaMensagensBoleto before Mensagem is joined. A failed validator only adds to
        /// ListaErros, so the object is always fully built.
        /// </summary>
        public ACBRBoletoTitulo(Conta conta, Modelo.Cadastro.Carteira carteira, CNABContrato cnab, string digitoVerificador, EnumCobrancaOperacaoBoleto operacao = EnumCobrancaOperacaoBoleto.Consulta)
        {
            // Computed from NumExterno; Trim throws if NumExterno is null, even though the value
            // is not used further here.
            bool numExterno = conta.NumExterno.Trim().Length > 0;            
            ConsisteAdicionaNumeroDocumento(conta.Numero, conta.Parcela);
            ConsisteAdicionaNumeroDocumentoBanco(conta.NumExterno);
            ConsisteAdicionaDigitoVerificadorNumeroDocumentoBanco(digitoVerificador, cnab.CodBanco);
            ConsisteAdicionaDataEmissaoBoleto(conta.DataEmissaoBoleto);
            ConsisteAdicionaDataVencimentoBoleto(conta.DataVencimento, conta.DataEmissaoBoleto);
            ConsisteAdicionaValorBoleto(conta.Valor);
            ConsisteAdicionaDescontoBoleto(conta);
            ConsisteAdicionaJurosMoraMultaBoleto(conta, cnab);
            ConsisteAdicionaProtestoBoleto(cnab, conta);
            ConsisteAdicionaBaixaAposVencimentoBoleto(cnab);
            ConsisteAdicionaContratoConvenioBanco(cnab.CodCliente);
            ConsisteAdicionaDigitoVerificadorContratoConvenioBanco(cnab.CodClienteDV);
            ConsisteAdicionaNotaFiscalBoleto(conta);

            // Asking to write off a title that was never issued only records an error. The next
            // statement still turns the operation into Inclui, because the title was never sent.
            if (operacao == EnumCobrancaOperacaoBoleto.Baixa && conta.FlagEmitido == "N")
                AdicionaErro("Não é possível dar baixa em um título que não foi emitido.");
                                    
            // A title not yet issued (FlagEmitido "N") is always included first, whatever
            // operation was requested. Otherwise the requested operation is kept, with Consulta as
            // the default.
            OperacaoTitulo = conta.FlagEmitido == "N"         ? EnumCobrancaOperacaoBoleto.Inclui : 
                                                            operacao;
            Carteira = cnab.CarteiraPadrao;
            DataProcessamento = DateOnly.FromDateTime(conta.DataEmissaoBoleto);
            DataLimitePagto = null;
            DataAbatimento = null;
            // When DiasParaBaixar is zero there is no write-off date. Otherwise it is the due date
            // plus that many calendar days, so a due date on the 10th with 5 days gives the 15th.
            DataBaixa = cnab.DiasParaBaixar != 0 ? DateOnly.FromDateTime(conta.DataVencimento).AddDays(cnab.DiasParaBaixar) : null;
            ValorAbatimento = 0;
            ValorIOF = 0;
            ValorOutrasDespesas = conta.VrDespesas;
            LocalPagamento = "Pagável em qualquer agência bancária mesmo após o vencimento";
            Especie = "DM";
            EspecieMod = "R$";
            // Each payer field is trimmed, so a null name or address part on Clifor or Secundario
            // throws here.
            SacadoNome = conta.Clifor.Nome.Trim();
            SacadoCNPJ = conta.Clifor.CNPJ.ToString().Trim();
            SacadoLogradouro = conta.Clifor.Secundario.Logradouro.ToString().Trim();
            SacadoNumero = conta.Clifor.Secundario.Numero.ToString().Trim();
            SacadoBairro = conta.Clifor.Secundario.Bairro.ToString().Trim();
            SacadoComplemento = conta.Clifor.Secundario.Complemento.ToString().Trim();
            SacadoCidade = conta.Clifor.Secundario.Cidade.ToString().Trim();
            SacadoUF = conta.Clifor.Secundario.Estado.ToString().Trim();
            SacadoCEP = conta.Clifor.Secundario.CEP.ToString().Trim();
            SacadoEmail = conta.Clifor.Secundario.EMail.ToString().Trim();

            // Texto is added after any invoice reference, so in Mensagem the reference line comes
            // first, then the account text, separated by newlines.
            if (!Util.StringVaziaNulaEmBranco(conta.Texto))
                ListaMensagensBoleto.Add(conta.Texto);

            Mensagem = string.Join(Environment.NewLine, ListaMensagensBoleto);
            Informativo = "";
            Detalhamento = "";
            Competencia = "";
            ArquivoLogoEmp = "";
            Verso = false;
            Instrucao1 = cnab.Instrucao01;
            Instrucao2 = cnab.Instrucao02;
            Instrucao3 = cnab.Instrucao03;
            Aceite = EnumSimNao.Nao;
            TipoOcorrencia = EnumCobrancaListaOcorrencias.RemessaRegistrar;
            Parcela = conta.Parcela;
            TotalParcelas = conta.Parcela;
            TipoImpressao = EnumCobrancaTipoImpressao.Padrao;
            TipoDesconto = EnumCobrancaTipoDesconto.NaoConcederDesconto;
            TipoDesconto2 = EnumCobrancaTipoDesconto.NaoConcederDesconto;
            CarteiraEnvio = EnumCobrancaCarteiraEnvio.Cedente;
            QrCodeEmv = conta.PixQRCode;
            QrCodeTxid = "";
            QrCodeUrl = "";
         }

        /// <summary>
        /// Both numbers are checked before anything is stored, but the document numbers are set
        /// even when a check fails. Errors go into a local list that hides the ListaErros property
        /// and is merged at the end. For account 123 and instalment 2, NumeroDocumento becomes "123
        /// 2" and SeuNumero becomes "123".
        /// </summary>
        public string ConsisteAdicionaNumeroDocumento(int numeroConta, int ccParcela)
        {
            List<string> ListaErros = new List<string>();            

            if (numeroConta < 0)
                ListaErros.Add($"Numero conta inválido - {numeroConta}.");

            if (ccParcela < 0)
                ListaErros.Add($"Numero parcela inválido - {ccParcela}.");

            NumeroDocumento = $"{numeroConta} {ccParcela}";
            SeuNumero = numeroConta.ToString();

            return AdicionaErros(ListaErros);
        }

        /// <summary>
        /// A blank external number leaves NossoNumero unset. The check-digit step that runs next
        /// appends to NossoNumero, so with a null value the result is just the digit.
        /// </summary>
        public string ConsisteAdicionaNumeroDocumentoBanco(string contaNumeroExterno)
        {
            string mensagem = "";
            if (Util.StringVaziaNulaEmBranco(contaNumeroExterno))
            {
                mensagem = $"Numero documento banco inválido - " + contaNumeroExterno + " nulo ou em branco.";
                return AdicionaErro(mensagem);
            }
            else
            {
                NossoNumero = contaNumeroExterno;
                return "";
            }
        }

        /// <summary>
        /// Appends the trimmed digit to NossoNumero, whatever the bank code check finds. So "12345"
        /// with digit "7" becomes "123457". A null digitoVerificador makes Trim throw.
        /// </summary>
        public string ConsisteAdicionaDigitoVerificadorNumeroDocumentoBanco(string digitoVerificador, string cnabCodigoBanco)
        {
            List<string> ListaErros = new List<string>();
            if (Util.StringVaziaNulaEmBranco(cnabCodigoBanco))
                ListaErros.Add($"Código banco inválido - " + cnabCodigoBanco + " nulo ou em branco.");

            NossoNumero += digitoVerificador.Trim();

            return AdicionaErros(ListaErros);

        }

        /// <summary>
        /// Rejects dates on or before the system's blank-date sentinel from
        /// Util.PadraoDataEmBrancoInf. The time of day is dropped when DataDocumento is set.
        /// </summary>
        public string ConsisteAdicionaDataEmissaoBoleto(DateTime dataEmissaoBoleto)
        {
            string mensagem = "";

            if (dataEmissaoBoleto <= Util.PadraoDataEmBrancoInf())
            {
                mensagem = $"Data emissão boleto inválida - {dataEmissaoBoleto} menor ou igual a data mínima do sistema {Util.PadraoDataEmBrancoInf()}";
                return AdicionaErro(mensagem);
            }

            DataDocumento = DateOnly.FromDateTime(dataEmissaoBoleto);
            return "";
        }

        /// <summary>
        /// Compares full DateTime values, time included, so a due date equal to the issue date
        /// passes. DataVencimento keeps its default when the check fails.
        /// </summary>
        public string ConsisteAdicionaDataVencimentoBoleto(DateTime dataVencimentoBoleto, DateTime dataEmissaoBoleto)
        {
            string mensagem = "";

            if (dataVencimentoBoleto < dataEmissaoBoleto)
            {
                mensagem = $"Data vencimento boleto inválida - {dataVencimentoBoleto} menor que data emissão {dataEmissaoBoleto}";
                return AdicionaErro(mensagem);
            }

            DataVencimento = DateOnly.FromDateTime(dataVencimentoBoleto);
            return "";
        }

        /// <summary>
        /// Zero is accepted; only negative values are rejected and leave ValorDocumento unchanged.
        /// </summary>
        public string ConsisteAdicionaValorBoleto(decimal valorBoleto)
        {
            string mensagem = "";

            if (valorBoleto < 0)
            {
                mensagem = $"Valor do boleto inválido - Valor {valorBoleto} menor do que zero";
                return AdicionaErro(mensagem);
            }

            ValorDocumento = valorBoleto;
            return "";
        }

        /// <summary>
        /// A discount equal to the account value is allowed; only a larger one is reported. On
        /// success, ValorDesconto is set to 0 and DataDesconto is cleared, whatever VrDesconto is.
        /// </summary>
        public string ConsisteAdicionaDescontoBoleto(Conta conta)
        {
            string mensagem = "";

            if (conta.VrDesconto > conta.Valor)
            {
                mensagem = $"Valor desconto do boleto inválido - {conta.VrDesconto} maior do que valor do boleto {conta.Valor}";
                return AdicionaErro(mensagem);
            }

            ValorDesconto = 0;
            DataDesconto=null;
            return "";
        }

        /// <summary>
        /// Interest uses the contract's monthly percentage, starting the day after the due date.
        /// With no percentage, interest is set to none and its date and value are cleared.
        /// </summary>
        public void ConsisteAdicionaJurosMoraMultaBoleto(Conta conta, CNABContrato cnab)
        {
            if (cnab.PercentualMora > 0)
            {
                CodigoMora = EnumCobrancaCodigoMora.TaxaPorcentagemMensal;
                DataMoraJuros = DateOnly.FromDateTime(conta.DataVencimento.AddDays(1));
                ValorMoraJuros = cnab.PercentualMora;

            }
            else
            {
                CodigoMora = EnumCobrancaCodigoMora.Sem;
                DataMoraJuros = null;
                ValorMoraJuros = 0;
            }
            // The contract's fine percentage takes precedence over the account's. If neither is
            // positive, the fine fields keep their previous values. In either branch the fine
            // starts the day after the due date and is a percentage, not a fixed amount.
            if (cnab.PercentualMulta > 0)
            {
                DataMulta = DateOnly.FromDateTime(conta.DataVencimento.AddDays(1));
                PercentualMulta = cnab.PercentualMulta;
                var ValorMulta = conta.Valor * PercentualMulta / 100;
                MultaValorFixo = false;
            }
            else if (conta.PercMulta > 0)
            {
                DataMulta = DateOnly.FromDateTime(conta.DataVencimento.AddDays(1));
                PercentualMulta = conta.PercMulta;
                var ValorMulta = conta.Valor * PercentualMulta / 100;
                MultaValorFixo = false;
            }
        }

        /// <summary>
        /// Only validates that the agreement code is present; nothing is stored on the title.
        /// </summary>
        public string ConsisteAdicionaContratoConvenioBanco(string codigoContratoConvenioBanco)
        {
            string mensagem = "";

            if (Util.StringVaziaNulaEmBranco(codigoContratoConvenioBanco))
            {
                mensagem = $"Codigo contrato / convenio com o banco inválido - " + codigoContratoConvenioBanco;
                return AdicionaErro(mensagem);
            }
            return "";
        }

        public string ConsisteAdicionaDigitoVerificadorContratoConvenioBanco(string digitoVerificadorcodigoContratoConvenioBanco)
        {
            return "";
        }

        /// <summary>
        /// Protest data is filled only for contracts with a nonzero protest period on the "400"
        /// layout and bank code "001". Every other case clears both protest and negativation.
        /// </summary>
        public string ConsisteAdicionaProtestoBoleto(CNABContrato cnab, Conta conta)
        {
            if (cnab.DiasProtesto == 0 || cnab.Layoute != "400" || cnab.CodBanco != "001")
            {
                CodigoNegativacao = EnumCobrancaCodigoNegativacao.Nenhum;
                TipoDiasNegativacao = EnumCobrancaTipoDiasProtesto.DiasUteis;
                DiasDeNegativacao = 0;
                DataNegativacao = null;
                DiasDeProtesto = 0;
                TipoDiasProtesto = EnumCobrancaTipoDiasProtesto.DiasUteis;
                DataProtesto = null;
            }
            else
            { 
                // The same day count is used for negativation and protest. DataProtesto adds it as
                // calendar days to the due date, so a due date on the 10th with 5 days gives the
                // 15th.
                CodigoNegativacao = EnumCobrancaCodigoNegativacao.NaoNegativar;
                TipoDiasNegativacao = EnumCobrancaTipoDiasProtesto.DiasUteis;
                DiasDeNegativacao = (int)cnab.DiasProtesto;
                DataNegativacao = null;
                DiasDeProtesto = (int)cnab.DiasProtesto;
                TipoDiasProtesto = EnumCobrancaTipoDiasProtesto.DiasUteis;
                DataProtesto = DateOnly.FromDateTime(conta.DataVencimento.AddDays((double)cnab.DiasProtesto));
            }
            return "";
        }

        public string ConsisteAdicionaBaixaAposVencimentoBoleto(CNABContrato cnab)
        {
            return "";
        }

        public string ConsisteHabilitaRecebimentoPIX(string tipoChavePIX, string chavePIX)
        {
            if (Util.StringVaziaNulaEmBranco(tipoChavePIX) || Util.StringVaziaNulaEmBranco(chavePIX))
                return "";
            else
                return "";
        }
        /// <summary>
        /// Runs only when the account carries a nonzero invoice number. Series 1 and number 456
        /// give NumNFe "1-456" and add the slip line "Ref NFe:1-456.".
        /// </summary>
        public void ConsisteAdicionaNotaFiscalBoleto(Conta conta)
        {
            if ( ! Util.StringVaziaNulaEmBranco(conta.MVNumero)  && conta.MVNumero != 0)
            {
                NumNFe = $"{conta.MVSerie}-{conta.MVNumero}";
                ValorNFe = conta.ValorBruto;
                EmissaoNFe = DateOnly.FromDateTime(conta.DataEmissao);
                ChaveNFe = "";               
                ListaMensagensBoleto.Add($"Ref NFe:{conta.MVSerie}-{conta.MVNumero}.");
            }
        }
        /// <summary>
        /// Reflects every message gathered by the validators, including those added after
        /// construction.
        /// </summary>
        public bool TemErros() => ListaErros.Count > 0;
        /// <summary>
        /// Joins all stored messages with the platform newline; returns an empty string when there
        /// are none.
        /// </summary>
        public string ExibeErros() => string.Join(Environment.NewLine, ListaErros);

        public string AdicionaErro(string mensagem)
        {
            if (Util.StringVaziaNulaEmBranco(new string[]  { }))
                return "";

            // Stored messages feed TemErros and ExibeErros. Returning the message lets each
            // validator hand it straight back to its own caller.
            ListaErros.Add(mensagem);
            return mensagem;
        }

        /// <summary>
        /// An empty list leaves ListaErros untouched and returns an empty string. Otherwise every
        /// message is appended, and they are returned joined by newlines, which matches the
        /// single-message convention of AdicionaErro.
        /// </summary>
        public string AdicionaErros(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0)
                return "";

            ListaErros.AddRange(listaMensagens);
            return string.Join(Environment.NewLine, listaMensagens);
        }

    }
}
