/*
 * Builds a bank collection slip from a receivable account, a wallet and a CNAB contract, checking
 * each input as it copies it in. The full constructor runs a fixed chain of Consiste methods. Each
 * one either stores its value or appends a message to a private error list. The strings they
 * return are discarded, so callers must call TemErros and read ExibeErros after construction. A
 * field that fails its check keeps its initializer default; for example, DataEmissao stays
 * DateTime.Now. Fine and interest are derived last from the contract percentages and become
 * printable slip messages, together with an optional invoice reference.
 */
using System;
using System.Collections.Generic;
using Modelo.Financeiro;

namespace Modelo.Financeiro
{
    public class BoletoCobranca
    {
        public Conta Conta { get; set; } = new Conta();
        public Modelo.Cadastro.Carteira Carteira { get; set; } = new Modelo.Cadastro.Carteira();
        public CNABContrato CNAB { get; set; } = new CNABContrato();
        /// <summary>
        /// The private setters mean only this class writes these values, through the constructor
        /// and the Consiste methods.
        /// </summary>
        public string NumeroDocumento { get; private set; } = string.Empty;
        public string NumeroDocumentoBanco { get; private set; } = string.Empty;
        public string DigitoVerificadorBanco { get; private set; } = string.Empty;
        public DateTime DataEmissao { get; private set; } = DateTime.Now;
        public DateTime DataVencimento { get; private set; } = DateTime.Now;
        public decimal ValorBoleto { get; private set; } = 0;
        public decimal ValorDescontoBoleto { get; private set; } = 0;
        public string EspecieBoleto { get; private set; } = "DuplicataMercantil";
        public DateTime DataMulta { get; private set; } = DateTime.Now;
        public decimal PercentualMulta { get; private set; } = 0;
        public decimal ValorMulta { get; private set; } = 0;
        public DateTime DataJuros { get; private set; } = DateTime.Now;
        public decimal PercentualJurosDia { get; private set; } = 0;
        public decimal ValorJurosDia { get; private set; } = 0;
        public string ContratoConvenioBanco { get; set; } = string.Empty;
        public string DigitoVerificadorContratoConvenioBanco { get; set; } = string.Empty;
        public bool ProtestarNaoPagamento { get; private set; } = false;
        public int ProtestoDias { get; private set; } = 0;
        public string ProtestoConfiguracao { get; private set; } = string.Empty;
        public bool BaixarAposVencimento { get; private set; } = false;
        public int BaixarAposVencimentoDias { get; private set; } = 0;
        public bool PIXHabilitaRecebimento { get; private set; } = false;
        public string PIXTipoChaveRecebimento { get; private set; } = string.Empty;
        public string PIXChaveRecebimento { get; private set; } = string.Empty;
        /// <summary>
        /// These defaults match the constructor's optional arguments, so both construction paths
        /// start with the same movement code and description.
        /// </summary>
        public string CodigoMovimentoRetorno { get; private set; } = "01";
        public string DescricaoMovimentoRetorno { get; private set; } = "Remessa Registrar";
        public List<string> ListaMensagensBoleto { get; set; } = new List<string>();
        /// <summary>
        /// This list is filled only by AdicionaErro and AdicionaErros and is read through TemErros
        /// and ExibeErros. Duplicate messages are kept.
        /// </summary>
        private List<string> ListaErros { get; set; } = new List<string>();
        public bool TemNumeroExternoConsistido { get; set; } = true;

        #region Instanciar Objeto Classe

        /// <summary>
        /// Runs no checks, so the error list is empty, TemErros is false and every field holds its
        /// initializer value.
        /// </summary>
        public BoletoCobranca() { }

        /// <summary>
        /// conta and cnab are dereferenced directly, so neither may be null. Each step below runs
        /// even when an earlier one failed, so all problems are collected in one pass.
        /// </summary>
        public BoletoCobranca(Conta conta, Modelo.Cadastro.Carteira carteira, CNABContrato cnab, bool temNumroExternoConsistido, string digitoVerificador,
            string tipoChavePIX = "", string chavePIX = "",string codigoMovimentoRetorno = "01", string descricaoMovimentoRetorno = "Remessa Registrar")
        {
            Conta = conta;
            Carteira = carteira;
            CNAB = cnab;
            TemNumeroExternoConsistido = temNumroExternoConsistido;

            // The document number is built from the account number and installment, for example
            // 123 and 2 give "123/2".
            ConsisteAdicionaNumeroDocumento(conta.Numero, conta.Parcela);
            ConsisteAdicionaNumeroDocumentoBanco( conta.NumExterno);
            ConsisteAdicionaDigitoVerificadorNumeroDocumentoBanco(digitoVerificador, cnab.CodBanco);
            ConsisteAdicionaDataEmissaoBoleto(conta.DataEmissaoBoleto);
            // This compares against the raw conta.DataEmissaoBoleto, not the stored DataEmissao,
            // so the check still runs when the emission date was rejected.
            ConsisteAdicionaDataVencimentoBoleto(conta.DataVencimento, conta.DataEmissaoBoleto);
            ConsisteAdicionaValorBoleto(conta.Valor);
            // The discount is always 0 here, so this only fails when conta.Valor is negative. In
            // that case both the value error and the discount error are recorded.
            ConsisteAdicionaValorDescontoBoleto(0, conta.Valor);
            ConsisteAdicionaProtestoBoleto(cnab);
            ConsisteAdicionaBaixaAposVencimentoBoleto(cnab);
            ConsisteHabilitaRecebimentoPIX(tipoChavePIX, chavePIX);
            ConsisteAdicionaContratoConvenioBanco(cnab.CodCliente);
            ConsisteAdicionaDigitoVerificadorContratoConvenioBanco(cnab.CodClienteDV);
            CodigoMovimentoRetorno = codigoMovimentoRetorno;
            DescricaoMovimentoRetorno = descricaoMovimentoRetorno;
            // The fine applies from the day after the due date. For example, a value of 1000 with
            // PercentualMulta 2 gives ValorMulta 20, shown as "20.00" because the invariant
            // culture forces a dot separator.
            if (cnab.PercentualMulta > 0)
            {
                DataMulta = conta.DataVencimento.AddDays(1);
                PercentualMulta = cnab.PercentualMulta;
                ValorMulta = (conta.Valor * cnab.PercentualMulta) / 100;
                ListaMensagensBoleto.Add("Cobrar Multa de R$ " + ValorMulta.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " após o vencimento.");
            }
            // PercentualMora is divided by 30 to get a daily rate. For example, mora 3 gives 0.1
            // percent per day, and on a value of 1000 that is 1.00 per day of delay.
            if (cnab.PercentualMora > 0)
            {
                DataJuros = conta.DataVencimento.AddDays(1);
                PercentualJurosDia = cnab.PercentualMora / 30;
                ValorJurosDia = (conta.Valor * PercentualJurosDia) / 100;
                ListaMensagensBoleto.Add("Cobrar juros de R$ " + ValorJurosDia.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " por dia de atraso.");
            }
            // The invoice reference is added only when the helper sees MVNumero as non-blank and
            // it is not zero. It is formatted as series-number.
            if (!Modelo._Util.Util.StringVaziaNulaEmBranco((object)conta.MVNumero) && conta.MVNumero!=0)
                ListaMensagensBoleto.Add($"Ref NFe:{conta.MVSerie}-{conta.MVNumero}.");
        }

        #endregion

        #region Metodos de Consiste e controle de erros

        /// <summary>
        /// Negative numbers are reported, but NumeroDocumento is still assigned, so an invalid
        /// value such as "-1/0" can be stored alongside the error.
        /// </summary>
        public string ConsisteAdicionaNumeroDocumento(int numeroConta, int ccParcela)
        {
            var erros = new List<string>();
            if (numeroConta < 0)
                erros.Add($"Numero conta inválido - {numeroConta}.");
            if (ccParcela < 0)
                erros.Add($"Numero parcela inválido - {ccParcela}.");
            string numeroDocumentoBoleto = $"{numeroConta}/{ccParcela}";
            NumeroDocumento = numeroDocumentoBoleto;
            return AdicionaErros(erros);
        }

        public string ConsisteAdicionaNumeroDocumentoBanco(string contaNumeroExterno)
        {
            // A blank or null external number leaves NumeroDocumentoBanco empty and records an
            // error. Otherwise the value is stored trimmed.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco( contaNumeroExterno))
            {
                string mensagemErroNumeroDocumentoBanco = "Numero documento banco inválido - " + contaNumeroExterno + " nulo ou em branco.";
                return AdicionaErro(mensagemErroNumeroDocumentoBanco); ;
            }
            else
            {
                NumeroDocumentoBanco = contaNumeroExterno.Trim() ;
                return "";
            }
        }

        /// <summary>
        /// The bank code is only checked, never stored. The digit is trimmed and stored whether or
        /// not the bank code is valid.
        /// </summary>
        public string ConsisteAdicionaDigitoVerificadorNumeroDocumentoBanco(string digitoVerificador, string cnabCodigoBanco)
        {
            var erros = new List<string>();
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnabCodigoBanco))
                erros.Add("Código banco inválido - " + cnabCodigoBanco + " nulo ou em branco."); ;
            DigitoVerificadorBanco = digitoVerificador.Trim();
            return AdicionaErros(erros);
        }

        public string ConsisteAdicionaDataEmissaoBoleto(DateTime dataEmissaoBoleto)
        {
            // Dates equal to the system's blank-date lower bound are rejected too, not only
            // earlier ones.
            if (dataEmissaoBoleto <= Modelo._Util.Util.PadraoDataEmBrancoInf())
            {
                string mensagemErroDataEmissaoBoleto = $"Data emissão boleto inválida - {dataEmissaoBoleto} menor ou igual a data mínima do sistema {Modelo._Util.Util.PadraoDataEmBrancoInf()}";
                return AdicionaErro(mensagemErroDataEmissaoBoleto);
            }
            else
            {
                DataEmissao = dataEmissaoBoleto;
                return "";
            }
        }

        public string ConsisteAdicionaDataVencimentoBoleto(DateTime dataVencimentoBoleto, DateTime dataEmissaoBoleto)
        {
            // A due date equal to the emission date is accepted. Only a strictly earlier one
            // fails.
            if (dataVencimentoBoleto < dataEmissaoBoleto)
            {
                string mensagemErroDataVencimentoBoleto = $"Data vencimento boleto inválida - {dataVencimentoBoleto} menor que data emissão {dataEmissaoBoleto}";
                return AdicionaErro(mensagemErroDataVencimentoBoleto);
            }
            else
            {
                DataVencimento = dataVencimentoBoleto;
                return "";
            }
        }

        public string ConsisteAdicionaValorBoleto(decimal valorBoleto)
        {

            // Zero is accepted as a slip value. Only negative values are rejected.
            if (valorBoleto < 0)
            {
                string mensagemErroValorBoleto = $"Valor do boleto inválido - Valor {valorBoleto} menor do que zero";
                return AdicionaErro(mensagemErroValorBoleto);
            }
            else
            {
                ValorBoleto = valorBoleto;
                return "";
            }
        }

        public string ConsisteAdicionaValorDescontoBoleto(decimal valorDescontoBoleto, decimal valorBoleto)
        {
            // A discount equal to the full value is accepted. Only a larger one fails.
            if (valorDescontoBoleto > valorBoleto)
            {
                string mensagemErroValorDescontoBoleto = $"Valor desconto do boleto inválido - {valorDescontoBoleto} maior do que valor do boleto {valorBoleto}";
                return AdicionaErro(mensagemErroValorDescontoBoleto);
            }
            else
            {
                ValorDescontoBoleto = valorDescontoBoleto;
                return "";
            }
        }

        public string ConsisteAdicionaContratoConvenioBanco(string codigoContratoConvenioBanco)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco( codigoContratoConvenioBanco))
            {
                string mensagemErroContratoConvenioBanco = "Codigo contrato / convenio com o banco inválido - " + codigoContratoConvenioBanco;
                return AdicionaErro(mensagemErroContratoConvenioBanco);
            }
            else
            {
                ContratoConvenioBanco = codigoContratoConvenioBanco;
                return "";
            }
        }

        /// <summary>
        /// Stores the digit with no check, so blank or null is accepted and this never adds an
        /// error.
        /// </summary>
        public string ConsisteAdicionaDigitoVerificadorContratoConvenioBanco( string digitoVerificadorcodigoContratoConvenioBanco)
        {
            DigitoVerificadorContratoConvenioBanco = digitoVerificadorcodigoContratoConvenioBanco;
            return "";
        }

        public string ConsisteAdicionaProtestoBoleto(CNABContrato cnab) 
        {
            // Protest is enabled only for a positive day count. ProtestoDias is still copied when
            // the count is zero.
            ProtestarNaoPagamento = cnab.DiasProtesto > 0;
            // Bank code "756" counts protest days as "DiasCorridos". Every other code uses
            // "DiasUteis".
            ProtestoConfiguracao = cnab.CodBanco == "756" ? "DiasCorridos" : "DiasUteis";
            ProtestoDias = (int)cnab.DiasProtesto;
            return "";
        }

        public string ConsisteAdicionaBaixaAposVencimentoBoleto(CNABContrato cnab)
        {
            // Write-off after due date follows the same rule as protest: it is enabled only for a
            // positive day count, and the count is copied as given.
            BaixarAposVencimento = cnab.DiasParaBaixar > 0;
            BaixarAposVencimentoDias = cnab.DiasParaBaixar;
            return "";
        }

        public string ConsisteHabilitaRecebimentoPIX(string tipoChavePIX, string chavePIX)
        {
            // PIX is enabled only when both the key type and the key are non-blank. Otherwise the
            // PIX fields keep their defaults. This method never records an error.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(tipoChavePIX) || Modelo._Util.Util.StringVaziaNulaEmBranco(chavePIX))
                return "";
            PIXHabilitaRecebimento = true;
            PIXChaveRecebimento = chavePIX;
            PIXTipoChaveRecebimento = tipoChavePIX;
            return "";
        }

        public bool TemErros()
        {
            return ListaErros.Count > 0;
        }

        public string ExibeErros()
        {
            return string.Join(Environment.NewLine, ListaErros);
        }

        /// <summary>
        /// Blank messages are ignored and return an empty string. Otherwise the message is stored
        /// and echoed back to the caller.
        /// </summary>
        public string AdicionaErro(string mensagem)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(mensagem))
                return "";
            else
            {
                ListaErros.Add(mensagem);
                return mensagem;
            }
        }

        /// <summary>
        /// An empty list adds nothing and returns an empty string. Otherwise all messages are
        /// appended in order and returned joined by newlines.
        /// </summary>
        public string AdicionaErros(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0)
                return "";
            else
            {
                ListaErros.AddRange(listaMensagens);
                return string.Join(Environment.NewLine, listaMensagens);
            }
        }

        #endregion
    }

}
