/*
 * Holds the settings of one tax rule together with static lookup tables for the codes its flag
 * properties take. Most settings are stored twice: once as a short code and once as a display text
 * in a matching ...Nome property. Nothing in the class keeps the two in step, so a caller who sets
 * a code sets its text too. The static tables come in three shapes: Tupla arrays of code and text,
 * anonymous Descricao/Valor arrays typed as object, and string arrays of the codes a check
 * accepts.
 */
using Modelo.Cadastro;


using Modelo._Util;
using System.Text.Json.Serialization;
using Modelo.Financeiro;

namespace Modelo.Configuracao
{
    public class Imposto
    {
        /// <summary>
        /// Every property defaults to a usable new record: empty texts, zero rates, and the codes
        /// below. Each default code agrees with its ...Nome text, for example DestacaNF "S" with
        /// "Sim" and FlagCredDeb "N" with "Neutro".
        /// </summary>
        public string Codigo { get; set; } = "";
        public string Descricao { get; set; } = "";
        public decimal Aliquota { get; set; }
        public decimal PercRedBase { get; set; }
        public decimal PercAgregado { get; set; }
        /// <summary>
        /// TipoImposto takes a code from Tipos, and the default ICMS is one of its entries.
        /// </summary>
        public string TipoImposto { get; set; } = "ICMS";
        public string CodCST { get; set; } = "";
        public string CodCSTEntrada { get; set; } = "50";
        public string CodCSTSaida { get; set; } = "01";
        public string Tributado { get; set; } = "S";
        public string DestacaNF { get; set; } = "S";
        public string DestacaNFNome { get; set; } = "Sim";
        public string FlagSomaNota { get; set; } = "N";
        public string FlagSomaNotaNome { get; set; } = "Neutro";
        public string FlagCredDeb { get; set; } = "N";
        public string FlagCredDebNome { get; set; } = "Neutro";
        public string FlagSomaICMS { get; set; } = "N";
        public string FlagSomaICMSNome { get; set; } = "Não";
        public string FlagSomaICMR { get; set; } = "N";
        public string FlagSomaICMRNome { get; set; } = "Não";
        public string FlagSomaIPI { get; set; } = "N";
        public string FlagSomaIPINome { get; set; } = "Não";
        public string FlagSomaISS { get; set; } = "N";
        public string FlagSomaISSNome { get; set; } = "Não";
        public string FlagSomaRed { get; set; } = "N";
        public string FlagSomaRedNome { get; set; } = "Não";
        public string CodRegraFiscal { get; set; } = "LF11";
        public decimal PercAproveitamento { get; set; } = 100;
        public string ModalidadeBC { get; set; } = "3"; // Vr Operação
        public string ModalidadeBCNome { get; set; } = "Vr Operação"; // Vr Operação
        public string FlagDifal { get; set; } = "N";
        public string FlagFCP { get; set; } = "N";
        public string CodEnquadramentoIPI { get; set; } = "";
        public string MotivoDesoneraICMS { get; set; } = "";
        public string FlagSomaDescBaseST { get; set; } = "N";
        public string FlagAliquotas { get; set; } = "R";
        public string CodTexto { get; set; } = "";

        public Imposto() { }

        /// <summary>
        /// Tipos pairs each stored TipoImposto code with the label to show. Only ICMR shows a
        /// different label, ST, which matches the FlagSomaICMR flag.
        /// </summary>
        public static Tupla[] Tipos = { new Tupla("IPI", "IPI"), new Tupla("ICMS", "ICMS"), new Tupla("ICMR", "ST"), new Tupla("ISS", "ISS"), new Tupla("PIS", "PIS"), new Tupla("COFINS", "COFINS"), new Tupla("II", "II"), new Tupla("FCP", "FCP"), new Tupla("DIFAL", "DIFAL"), new Tupla("SIMPLES", "SIMPLES"), new Tupla("CBS", "CBS"), new Tupla("IBS", "IBS") };

        /// <summary>
        /// These four tables hold the same three options, N, + and -, as anonymous objects. Because
        /// they are typed as object, their items can only be read through reflection, dynamic or
        /// serialisation. SomasNota gives the same codes as Tuplas.
        /// </summary>
        public static object SomasNotaIPI = new[] { new { Descricao = "Não Soma", Valor = "N" }, new { Descricao = "Soma na Nota", Valor = "+" }, new { Descricao = "Subtrai da Nota", Valor = "-" } };
        public static object SomasNotaICMS = new[] { new { Descricao = "Não Soma", Valor = "N" }, new { Descricao = "Soma na Nota", Valor = "+" }, new { Descricao = "Subtrai da Nota", Valor = "-" } };
        public static object SomasNotaST = new[] { new { Descricao = "Não Soma", Valor = "N" }, new { Descricao = "Soma na Nota", Valor = "+" }, new { Descricao = "Subtrai da Nota", Valor = "-" } };
        public static object SomasNotaISS = new[] { new { Descricao = "Não Soma", Valor = "N" }, new { Descricao = "Soma na Nota", Valor = "+" }, new { Descricao = "Subtrai da Nota", Valor = "-" } };

        public static Tupla[] SomasNota = { new Tupla("N", "Não Soma"), new Tupla("+", "Soma na Nota"), new Tupla("-", "Subtrai da Nota") };

        /// <summary>
        /// SomasReducao and SomasReducaoValidas hold the same codes, N, + and -, so a value passes
        /// the check exactly when the list offers it. The same pairing holds for the debit/credit,
        /// Difal, FCP, Somas and exemption tables below, though the valid arrays may list the codes
        /// in another order.
        /// </summary>
        public static object SomasReducao = new[] { new { Descricao = "Neutro", Valor = "N" }, new { Descricao = "Soma Redução na Nota", Valor = "+" }, new { Descricao = "Subtrai Redução da Nota", Valor = "-" } };
        public static string[] SomasReducaoValidas = { "N", "+", "-" };

        public static object FlagsDebitoCredito = new[] { new { Descricao = "Neutro", Valor = "N" }, new { Descricao = "Gera Crédito", Valor = "C" }, new { Descricao = "Gera Débito", Valor = "D" } };
        public static string[] FlagsDebitoCreditoValidos = { "N", "D", "C" };

        /// <summary>
        /// The empty Valor means no exemption and matches the empty default of MotivoDesoneraICMS.
        /// MotivosDesoneracaoValidos repeats exactly the twelve Valor codes of this list.
        /// </summary>
        public static object MotivosDesoneracao = new[] { new { Descricao = "Sem Desoneração", Valor = "" }, 
            new { Descricao = "Taxi", Valor = "1" }, new { Descricao = "Produtor Agropecuário", Valor = "3" }, new { Descricao = "Frotista / Locadora", Valor = "4" }, 
            new { Descricao = "Diplomático / Consular", Valor = "5" }, new { Descricao = "Utilitários e Motos da AM Ocidental e Áreas Livre Comércio", Valor = "6" }, 
            new { Descricao = "SUFRAMA", Valor = "7" },new { Descricao = "Venda a Órgão Público", Valor = "8" }, new { Descricao = "Outros (MP 2011/004", Valor = "9" }, 
            new { Descricao = "Deficiente Condutor (Convênio ICMS 38/12)", Valor = "10" }, new { Descricao = "Deficiente Não Condutor (Convênio ICMS 38/12)", Valor = "11" }, 
            new { Descricao = "Órgão de Fomento e Desenvolvimento Agropecuário", Valor = "12" } };
        public static string[] MotivosDesoneracaoValidos = { "", "1", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" };

        /// <summary>
        /// ModalidadessBC maps the ModalidadeBC codes 0 to 5 to their labels. The default code "3"
        /// resolves here to Valor da Operação.
        /// </summary>
        public static Tupla[] ModalidadessBC = { new Tupla("0", "Margem Valor Agregado"), new Tupla("1", "Pauta (Valor)"), new Tupla("2", "Preço Tabela Máximo (Valor)"), new Tupla("3", "Valor da Operação"), new Tupla("4", "Margem Valor Agregado"), new Tupla("5", "Pauta (Quantidade)") };

        public static object Difals = new[] { new { Descricao = "Não", Valor = "N" }, new { Descricao = "Por Dentro", Valor = "D" }, new { Descricao = "Por Fora", Valor = "F" } };
        public static string[] DifalsValidas = { "N", "F", "D" };

        public static object FCPs = new[] { new { Descricao = "Não", Valor = "N" }, new { Descricao = "Base ICMS", Valor = "I" }, new { Descricao = "Base ST", Valor = "S" } };
        public static string[] FCPsValidas = { "N", "I", "S" };

        public static object Somas = new[] { new { Descricao = "Não Soma", Valor = "N" }, new { Descricao = "Soma", Valor = "S" } };
        public static string[] SomasValidas = { "N", "S" };

        /// <summary>
        /// SimNao and FlagsAliquotas are Tupla lists with no matching array of valid codes.
        /// FlagsAliquotas offers R, which is the FlagAliquotas default, and P.
        /// </summary>
        public static Tupla[] SimNao = { new Tupla("N", "Não"), new Tupla("S", "Sim") };

        public static Tupla[] FlagsAliquotas = { new Tupla("R", "Regra"), new Tupla("P", "Produto") };
    }
}
