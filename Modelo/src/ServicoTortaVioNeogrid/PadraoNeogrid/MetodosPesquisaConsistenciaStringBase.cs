/*
 * Holds one fixed-width record line and provides the extraction helpers that derived record
 * classes call from their getters, plus validation helpers that log each checked value into
 * Mensagem. Extraction turns blanks into neutral values: "", 0, or the blank-date sentinel.
 * Validation then decides whether that neutral value is an error, appending a message and setting
 * Erro. Erro and Mensagem reflect only the properties read so far.
 */
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public abstract class MetodosPesquisaConsistenciaStringBase
    {
        /// <summary>
        /// Set once by the constructor. Every offset below is a zero-based index into this string.
        /// </summary>
        string RegistroTxt { get; set; }
        public bool Erro { get; private set; }
        public List<string> Mensagem { get; private set; }
        public MetodosPesquisaConsistenciaStringBase(string conteudoArquivoTxtNeogrid)
        {
            RegistroTxt = conteudoArquivoTxtNeogrid;
            Erro = false;
            Mensagem = new List<string>();
        }
        public string PesquisaString(int posicao, int tamanho)
        {
            // Only this helper checks the length. A start past the end gives "", and a field cut
            // short by the end of the line is read up to the end.
            if (posicao >= RegistroTxt.Length)
                return "";
            var fx = RegistroTxt.Substring(posicao, Math.Min(tamanho, RegistroTxt.Length - posicao)).Trim();
            // string.Join of tamanho+1 null entries with "0" gives tamanho zeros (tamanho 3 gives
            // "000"). A field made entirely of zeros is therefore treated as blank, but a shorter
            // run of zeros left after Trim is kept.
            return Util.StringVaziaNulaEmBranco(fx)
                || fx == string.Join("0", new string[tamanho + 1]) ? "" : fx;
        }

        public DateTime PesquisaDataHora(int posicao, int tamanho)
        {
            // There is no length check here. A record ending before posicao+tamanho makes
            // Substring throw ArgumentOutOfRangeException, and the numeric helpers below behave
            // the same way.
            var fx = RegistroTxt?.Substring(posicao, tamanho).Trim();
            // Width 12 selects yyyyMMddHHmm and any other width selects yyyyMMdd. A blank field
            // yields Util.PadraoDataEmBrancoInf(), the value that ValidaData tests for.
            return Util.StringVaziaNulaEmBranco(fx) ? Util.PadraoDataEmBrancoInf() : Util.ConverteStringParaData(fx, 12 == tamanho ? "yyyyMMddHHmm" : "yyyyMMdd");
        }

        public decimal PesquisaDecimal(int posicao, int tamanho, int decimais = 2)
        {
            var fx = RegistroTxt?.Substring(posicao, tamanho).Trim();
            // The point is inserted decimais characters before the field width, counted on the
            // trimmed text. Example: "000000000012345" with width 15 becomes "0000000000123.45",
            // which is 123.45. This is why the digits must fill the whole width.
            return Util.StringVaziaNulaEmBranco(fx) ? decimal.Zero : Util.ConverteParaDecimalInter(fx.Insert(tamanho - decimais, "."));
        }

        public int PesquisaInteiro(int posicao, int tamanho)
        {
            var fx = RegistroTxt?.Substring(posicao, tamanho).Trim();
            return Util.StringVaziaNulaEmBranco(fx) ? 0 : Convert.ToInt32(fx);
        }

        public int PesquisaInteiroCurto(int posicao, int tamanho)
        {
            var fx = RegistroTxt?.Substring(posicao, tamanho).Trim();
            // Convert.ToInt16 throws OverflowException above 32767. The result is widened to int.
            return Util.StringVaziaNulaEmBranco(fx) ? 0 : Convert.ToInt16(fx);
        }

        public string ValidaStringObrigatorio(string nomeCampo, string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor));
                // Returns null on failure. The error message shows the blank value as read.
                return null;
            }
            Informa("- Valor do campo " + nomeCampo + ": " + valor);
            return valor;
        }

        public long ValidaInteiroObrigatorio(string nomeCampo, int valor)
        {
            // Zero counts as missing, and PesquisaInteiro also returns zero for blanks.
            if (valor == 0)
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor.ToString()));
                return 0;
            }
            Informa($"- Valor do campo {nomeCampo}: {valor}");
            return valor;
        }

        public decimal ValidaDecimalObrigatorio(string nomeCampo, decimal valor)
        {
            if (decimal.Zero == valor)
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor.ToString()));
                return decimal.Zero;
            }
            Informa($"- Valor do campo {nomeCampo}: {valor}");
            return valor;
        }

        public DateTime ValidaData(string nomeCampo, DateTime valor)
        {
            // On the blank sentinel the error is recorded and Util.DataAtual() is returned
            // instead. Callers get a usable date, but Erro is set.
            if (Util.PadraoDataEmBrancoInf() == valor)
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor.ToString()));
                return Util.DataAtual();
            }
            Informa("- Valor do campo " + nomeCampo + ": " + valor.ToString());
            return valor;
        }

        public string ValidaCNPJ(string nomeCampo, string valor)
        {
            // Rejects blank and the 14-zero value. PesquisaString already turns an all-zero
            // 14-character field into "".
            if (Util.StringVaziaNulaEmBranco(valor) || "00000000000000" == valor)
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor));
                return null;
            }
            Informa("- Valor do campo " + nomeCampo + ": " + valor.ToString());
            return valor;
        }

        public string ValidaFaixaStrings(string nomeCampo, string valor, string[] valoresAceitos)
        {
            // Array.Find returns null when nothing matches. This test therefore passes only when
            // "" is both the value and an accepted entry, and then "" is returned with no log
            // line.
            if ("" == valor && "" == Array.Find(valoresAceitos, x => x == ""))
                return "";
            // Any other unlisted value records an error and yields null. This includes "" when ""
            // is not accepted.
            if (null == Array.Find(valoresAceitos, x => x == valor))
            {
                InformaErro(MensagemValorInvalido(nomeCampo, valor));
                return null;
            }
            Informa("- Valor do campo " + nomeCampo + ": " + valor);
            return valor;
        }

        public int ValidaFaixaInteiros(string nomeCampo, int valor, int[] valoresAceitos)
        {
            Informa("- Valor do campo " + nomeCampo + ": " + valor.ToString());
            return valor;
        }

        public string MensagemValorInvalido(string nomePropriedade, string valor) => $"O valor da(o) {nomePropriedade} - {valor} - não é válido.";

        /// <summary>
        /// The separator goes only between entries, so the first message gets no added prefix.
        /// </summary>
        public string ExibeMensagem() => string.Join(Environment.NewLine + "- ", Mensagem);
        public void Informa(string mensagem) => Mensagem.Add(mensagem);
        /// <summary>
        /// Erro is never cleared, so one failed field marks the whole instance.
        /// </summary>
        public void InformaErro(string mensagem)
        {
            Mensagem.Add(mensagem);
            Erro = true;
        }
    }
}
