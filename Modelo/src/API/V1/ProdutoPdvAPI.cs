/*
 * Turns a ProdutoPdv into the PDV product shape. It shortens text fields to fixed lengths,
 * computes price and tax-rate totals, and derives a tax-status code from the ICMS CST and rate.
 * Converter builds the object, takes Tributacao from ObtemTributacao and, by default, passes the
 * result through ConsiteInativaProdutoSemPreco, which marks zero-priced products inactive.
 * Converter replaces the constructor's defaults with its own values, such as four price decimals
 * instead of two.
 */
using Modelo._Util;
using Modelo.Cadastro;
using System;
using System.Linq;

namespace Modelo.API.V1
{
    public class ProdutoPdvAPI
    {
        public string Codigo { get; set; }

        public string CodigoPrincipal { get; set; }

        public string CodigoImportado { get; set; }

        public string TipoDoCodigo { get; set; }

        public string Nome { get; set; }

        public string Unidade { get; set; }

        public string Grupo { get; set; }

        public string CST { get; set; }

        public string Pesavel { get; set; }

        public string Ativo { get; set; }

        public string Foto { get; set; }

        public decimal Preco { get; set; }

        public decimal PrecoMinimo { get; set; }

        public int CasasDecimaisPreco { get; set; }

        public int CasasDecimaisQuantidade { get; set; }

        public decimal Saldo { get; set; }

        public string Tributacao { get; set; }

        public string IAT { get; set; }

        public string IPPT { get; set; }

        public DateTime Edicao { get; set; }

        public string Operador { get; set; }

        public int CHECKSUM { get; set; }

        public decimal AliquotaImpostos { get; set; }

        public decimal AliquotaImpFederal { get; set; }

        public decimal AliquotaImpEstadual { get; set; }

        public decimal AliquotaImpMunicipal { get; set; }

        public DateTime AliquotaImpData { get; set; }

        public string NCM { get; set; }

        public string CEST { get; set; }

        public string GTIN { get; set; }

        public decimal RedBaseICMS { get; set; }

        public decimal FCP { get; set; }

        public string CSTPIS { get; set; }

        public decimal AliqPIS { get; set; }

        public string CSTCOFINS { get; set; }

        public decimal AliqCOFINS { get; set; }

        public ProdutoPdvAPI()
        {
            Codigo = "";
            CodigoPrincipal = "";
            CodigoImportado = "";
            TipoDoCodigo = "";
            Nome = "";
            Unidade = "";
            Grupo = "";
            CST = "";
            Pesavel = "N";
            Ativo = "A";
            Foto = "";
            Preco = 0;
            PrecoMinimo = 0;
            CasasDecimaisPreco = 2;
            CasasDecimaisQuantidade = 0;
            Saldo = 0;
            Tributacao = "";
            IAT = "";
            IPPT = "";
            Edicao = DateTime.Now;
            Operador = "1313";
            CHECKSUM = 0;
            AliquotaImpostos = 0;
            AliquotaImpFederal = 0;
            AliquotaImpEstadual = 0;
            AliquotaImpMunicipal = 0;
            AliquotaImpData = DateTime.Now;
            NCM = "";
            CEST = "";
            GTIN = "";
            RedBaseICMS = 0;
            FCP = 0;
            CSTPIS = "";
            AliqPIS = 0;
            CSTCOFINS = "";
            AliqCOFINS = 0;
        }
        public static ProdutoPdvAPI ConsiteInativaProdutoSemPreco(ProdutoPdvAPI produto)
        {
            if(produto.Preco == 0)
            {
                produto.Ativo = "I";
                produto.Nome += " - Produto inativado preço válido. ";
            }
            return produto;
        }

        /// <summary>
        /// Preco and PrecoMinimo are both PrecoVenda times ProporcaoPreco, so 12.50 × 0.5 gives
        /// 6.25. CodigoImportado also copies CodigoPrincipal. AliquotaImpostos is the sum of the
        /// federal, state and municipal rates, so 10 + 18 + 2 gives 30.
        /// </summary>
        public static ProdutoPdvAPI Converter(ProdutoPdv v, bool inativaSemPreco = true)
        {
            var produto = new ProdutoPdvAPI
            {
                Codigo = Util.Truncar(v.Codigo, 14),
                CodigoPrincipal = Util.Truncar(v.CodigoPrincipal, 14),
                CodigoImportado = Util.Truncar(v.CodigoPrincipal, 14),
                TipoDoCodigo = Util.Truncar(v.TipoCodigo, 3),
                Nome = Util.Truncar(v.Nome, 50),
                Unidade = Util.Truncar(v.Unidade, 6),
                Grupo = Util.Truncar(v.Categoria, 10),
                CST = v.CstIcms,
                Pesavel = Util.Truncar(v.Pesavel, 1),
                Ativo = Util.Truncar(v.Status, 1),
                Foto = "",
                Preco = v.PrecoVenda * v.ProporcaoPreco,
                PrecoMinimo = v.PrecoVenda * v.ProporcaoPreco,
                CasasDecimaisPreco = 4,
                CasasDecimaisQuantidade = Convert.ToInt32(v.Multiplo),
                Saldo = v.Saldo,
                Tributacao = ObtemTributacao(v),
                IAT = "A",
                IPPT = "P",
                Edicao = DateTime.Now,
                Operador = "1313",
                CHECKSUM = 0,
                AliquotaImpostos = v.AliquotaImpostoFederal + v.AliquotaImpostoEstadual + v.AliquotaImpostoMunicipal,
                AliquotaImpFederal = v.AliquotaImpostoFederal,
                AliquotaImpEstadual = v.AliquotaImpostoEstadual,
                AliquotaImpMunicipal = v.AliquotaImpostoMunicipal,
                AliquotaImpData = v.AliquotaImpostoData,
                NCM = Util.Truncar(v.NCM, 8),
                CEST = Util.Truncar(v.CodCest, 7),
                GTIN = Util.Truncar(v.GTIN, 17),
                RedBaseICMS = v.PercRedBaseIcms,
                FCP = 0,
                CSTPIS = v.CstPis,
                AliqPIS = v.AliquotaPis,
                CSTCOFINS = v.CstCofins,
                AliqCOFINS = v.AliquotaCofins
            };
            // With inativaSemPreco false, zero-priced products keep their status and name.
            return inativaSemPreco ? ConsiteInativaProdutoSemPreco(produto) : produto;
        }

        private static string ObtemTributacao(ProdutoPdv v)
        {
            var tributacao = "";

            if (v.CstIcms.Trim().Length == 4)
            {
                // 4-character codes ending in 500, 201 or 202 give F; those ending in 300, 400 or
                // 103 give I.
                if(v.CstIcms.Trim().EndsWith("500") || v.CstIcms.Trim().EndsWith("201") || v.CstIcms.Trim().EndsWith("202"))
                {
                    tributacao = "F";
                }
                else if (v.CstIcms.Trim().EndsWith("300") || v.CstIcms.Trim().EndsWith("400") || v.CstIcms.Trim().EndsWith("103"))
                {
                    tributacao = "I";
                }
                else {
                    // Any other code gets T plus the ICMS rate: whole numbers without decimals,
                    // fractions with two. The result is then right-padded with zeros to five
                    // characters, so 18 gives T1800 and 7 gives T7000, while 12.5 gives a
                    // six-character T12.50 whose separator follows the current culture.
                    tributacao = "T" + string.Format(v.AliquotaIcms % 1 == 0 ? "{0:0}" : "{0:0.00}", v.AliquotaIcms);
                    if (tributacao.Length < 5) tributacao += string.Concat(Enumerable.Repeat("0", 5 - tributacao.Length));
                }
            }
            else
            {
                // For other lengths, endings 60, 10 or 70 give F, and endings 30, 40, 41, 50 or 51
                // give I.
                if (v.CstIcms.Trim().EndsWith("60") || v.CstIcms.Trim().EndsWith("10") || v.CstIcms.Trim().EndsWith("70"))
                {
                    tributacao = "F";
                }
                else if (v.CstIcms.Trim().EndsWith("30") || v.CstIcms.Trim().EndsWith("40") || v.CstIcms.Trim().EndsWith("41"))
                {
                    tributacao = "I";
                }
                else if (v.CstIcms.Trim().EndsWith("50") || v.CstIcms.Trim().EndsWith("51"))
                {
                    tributacao = "I";
                }
                else
                {
                    // Same T rule as the 4-character branch: CST 00 at rate 17 gives T17, padded
                    // to T1700.
                    tributacao = "T" + string.Format(v.AliquotaIcms % 1 == 0 ? "{0:0}" : "{0:0.00}", v.AliquotaIcms);
                    if (tributacao.Length < 5) tributacao += string.Concat(Enumerable.Repeat("0", 5 - tributacao.Length));
                }
            }
            return tributacao;
        }
    }
}
