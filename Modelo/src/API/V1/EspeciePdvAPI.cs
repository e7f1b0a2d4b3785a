/*
 * Builds the PDV API record for a cadastro Especie, truncating each text field to a fixed width
 * and deriving flags from the source's TEF endpoint and code.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.API.V1
{
    public class EspeciePdvAPI
    {
        /// <summary>
        /// These defaults apply only to objects built directly. Converter overrides every field,
        /// ValorMaxTroco and Edicao included.
        /// </summary>
        public EspeciePdvAPI()
        {
            Codigo = "";
            NomeAPL = "";
            NomeECF = "";
            TipoDoc = "";
            Prazo = "N";
            PermiteVinculado = "N";
            ValorMaxTroco = 1000;
            Validador = "";
            ValidacaoOpcional = "N";
            DadosComplementares = "N";
            Ativo = "S";
            Edicao = DateTime.Now;
            Operador = "";
            CHECKSUM = 0;
        }

        public string Codigo { get; set; }
        public string NomeAPL { get; set; }
        public string NomeECF { get; set; }
        public string TipoDoc { get; set; }
        public string Prazo { get; set; }
        public string PermiteVinculado { get; set; }
        public decimal ValorMaxTroco { get; set; }
        public string Validador { get; set; }
        public string ValidacaoOpcional { get; set; }
        public string DadosComplementares { get; set; }
        public string Ativo { get; set; }
        public DateTime Edicao { get; set; }
        public string Operador { get; set; }
        public int CHECKSUM { get; set; }

        /// <summary>
        /// Truncar is applied with widths of 25 for Codigo and Validador, 33 for both names, and 1
        /// for the type and prazo flags. PermiteVinculado is S whenever EndTef is non-empty, and
        /// EndTef is also copied into Validador. ValorMaxTroco is 200 only for code "01" after
        /// trimming and 0 for every other code. v.Codigo must not be null, since Trim is called on
        /// it directly. Edicao takes the time of conversion.
        /// </summary>
        public static EspeciePdvAPI Converter(Especie v)
        {
            EspeciePdvAPI output = new()
            {
                Codigo = _Util.Util.Truncar(v.Codigo, 25),
                NomeAPL = _Util.Util.Truncar(v.Nome, 33),
                NomeECF = _Util.Util.Truncar(v.MeioPagamentoNome, 33),
                TipoDoc = _Util.Util.Truncar(v.MeioPagamento, 1),
                Prazo = _Util.Util.Truncar(v.PermitePrazo, 1),
                PermiteVinculado = (v.EndTef == "" ? "N" : "S"),
                ValorMaxTroco = v.Codigo.Trim() == "01" ? 200 : 0,
                Validador = _Util.Util.Truncar(v.EndTef, 25),
                ValidacaoOpcional = "N",
                DadosComplementares = "N",
                Ativo = "S",
                Edicao = DateTime.Now,
                Operador = "1313",
                CHECKSUM = 0
            };

            return output;
        }
    }
}
