/*
 * Carries the key, series, number, sequence, result, protocol and issue date of one note, and
 * offers two ways to fill them. The string constructor trims and requires its text arguments. The
 * object constructor passes every value through Util converters and also sets DataEmissao.
 */
using Modelo._Util;
using Modelo.Configuracao;
using System;

namespace Modelo.Cadastro
{
    public class MVChaveNumeroSerieModelo
    {
        public string Chave { get; set; }
        public string Serie { get; set; }
        public string Numero { get; set; }
        public int Seq { get; set; }
        public string NFeResultado { get; set; }
        public string Protocolo { get; set; }
        public DateTime DataEmissao { get; set; }

        public MVChaveNumeroSerieModelo()
        {
        }
        public MVChaveNumeroSerieModelo(
            string chave,
            string serie,
            string numero,
            string seqMV,
            string nfeResultado,
            string protocolo
            )
        {
            // A null text argument throws ArgumentNullException, and only seqMV is converted
            // rather than checked. DataEmissao keeps its default in this constructor. Text values
            // are trimmed, so ' 1 ' becomes '1'.
            Chave = chave?.Trim() ?? throw new ArgumentNullException(nameof(chave));
            Serie = serie?.Trim() ?? throw new ArgumentNullException(nameof(serie));
            Numero = numero?.Trim() ?? throw new ArgumentNullException(nameof(numero));
            Seq = Util.ConverteParaInteiro(seqMV);
            NFeResultado = nfeResultado?.Trim() ?? throw new ArgumentNullException(nameof(NFeResultado));
            Protocolo = protocolo?.Trim() ?? throw new ArgumentNullException(nameof(Protocolo));
        }
        public MVChaveNumeroSerieModelo(
            object chave,
            object serie,
            object numero,
            object seqMV,
            object nfeResultado,
            object protocolo,
            object dataEmissao)
        {
            // This constructor makes no null checks of its own; each value is handled as Util's
            // converters handle it.
            Chave = Util.ConverteParaString(chave);
            Serie = Util.ConverteParaString(serie);
            Numero = Util.ConverteParaString(numero);
            Seq = Util.ConverteParaInteiro(seqMV);
            NFeResultado = Util.ConverteParaString(nfeResultado);
            Protocolo = Util.ConverteParaString(protocolo);
            DataEmissao = Util.ConverteParaData(dataEmissao);
        }




    }
}
