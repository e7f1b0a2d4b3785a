/*
 * RegraNegocio has two roles. Its instances are simple records of a code, group, name and value.
 * Its static properties are process-wide settings that take their default values when the type is
 * first used. The AdicionaCodigoValor factories build an instance from a code and a value,
 * trimming both, and the int overload converts its number to text and passes it on. Every caller
 * shares the static settings, and any caller can overwrite them through the public setters.
 * Nothing here synchronizes those writes.
 */
using System;

namespace Modelo.Configuracao
{
    public class RegraNegocio
    {
        /// <summary>
        /// The constructor sets these five instance properties to empty strings, so a plain new
        /// RegraNegocio() never has them null. Objects built through AdicionaCodigoValor can still
        /// end up with a null Codigo or Valor.
        /// </summary>
        public String Codigo { get; set; }
        public String Grupo { get; set; }
        public String Denominacao { get; set; }
        public string Valor { get; set; }
        public string ValorGrupo { get; set; }

        /// <summary>
        /// Most settings default to one-letter string flags such as "N", "S", "G", "L" or "P". A
        /// few start as empty strings, and callers are expected to assign real values before
        /// reading them.
        /// </summary>
        public static string CreditoAVista { get; set; } = "";
        public static string ComplCheque { get; set; } = "N";
        public static string ComplCartao { get; set; } = "N";
        public static string ComplConvenio { get; set; } = "N";
        public static String PrecoLiquido { get; set; } = "N";
        public static String MovPrInativo { set; get; } = "N";
        public static String MovCliInativo { set; get; } = "N";
        public static String ExclNota { set; get; } = "N";
        public static String SaldoNegativo { set; get; } = "S";
        public static String SaldoVerificacao { set; get; } = "G";
        public static String DeduzTarifa { set; get; } = "N";
        /// <summary>
        /// These numeric settings are decimals rather than integers, so fractional values can be
        /// stored. DiasAntesNota, NumMaxItensNota, PrazoHabilitacao and ChancesSenhaErrada start at
        /// large values, and RetemEstoque starts at zero.
        /// </summary>
        public static decimal DiasAntesNota { set; get; } = 30000;
        public static decimal DiasAntesFin { set; get; } = 30;
        public static decimal RetemEstoque { set; get; } = 0;
        public static decimal NumMaxItensNota { set; get; } = 900;
        public static String Reserva { set; get; } = "N";
        public static String FundoDeTela { set; get; } = "";
        public static String Logomarca { set; get; } = "";
        public static String ELFPDV { set; get; } = "";
        public static decimal PercCorrForaEstado { set; get; } = 0;
        public static string ArredondaImpostos { set; get; } = "N";

        public static string NFe { set; get; } = "";
        public static string EnderecoAPINFe { set; get; } = "";
        public static string VrLiqTitulo { set; get; } = "";
        public static string GastoCCusto { set; get; } = "N";
        public static string BloqueioMes { get; set; } = "N";
        public static string DiretorioNFe { get; set; } = "";
        public static string DiretorioPersonal { get; set; } = "";
        public static decimal PrazoHabilitacao { get; set; } = 99999;
        public static decimal Espera { set; get; } = 5;
        public static string OrigemCarteira { set; get; } = "N";
        public static decimal ChancesSenhaErrada { get; set; } = 999999;
        public static string InverteFinanceiro { set; get; } = "N";
        public static string GravarFinECF { set; get; } = "N";
        public static String NomeNomeExtraNFe { set; get; } = "N";
        public static String CodNomeCliNFe { set; get; } = "N";
        public static String CodProdutoNFe { set; get; } = "P";
        public static String CalculoCustoVenda { set; get; } = "N";
        public static String ExibirPrecoMinimo { set; get; } = "N";
        public static decimal QualidadeMinima { set; get; } = 0;
        public static String Qualificacao { set; get; } = "N";
        public static String PresumidoDanfe { set; get; } = "N";

        public static string PrecoPdv { set; get; } = "PV1";
        public static string MultiplicadorPedido { set; get; } = "N";
        public static decimal PercMaxDescRecebimento { set; get; } = 100;
        public static String UsarAliqSimples { set; get; } = "N";
        public static String IPIDesconto { set; get; } = "N";
        public static String PISCOFINSDesconto { set; get; } = "N";
        public static String ProdTabPreco { set; get; } = "N";
        public static String SistemaWMS { get; set; } = "N";
        public static String LoteQuarentena { set; get; } = "L";
        public static String CalculoVolume { set; get; } = "N";

        /// <summary>
        /// Conexao has no initializer, so it stays null until something assigns it. Any code that
        /// reads it before then gets null.
        /// </summary>
        public static String Conexao { set; get; }

        //***** Configurações DB Tag API
        public static String ConexaoCalteTorAPI { get; set; }
        public static string InstanciaCalteTorAPI { get; set; }
        public static string BancoCalteTorAPI { get; set; }
        public static string UsuarioCalteTorAPI { get; set; }
        public static string SenhaCalteTorAPI { get; set; }
        public static JWTConfigs JWT { get; set; }
        public static String PedItensFora { set; get; } = "S";
        public static String PedItensDentro { set; get; } = "S";
        public static String PedLiberacaoCompra { set; get; } = "S";
        public static String PedAceitacao { get; set; } = "S";
        public static String PedExpressoFinanceiro { get; set; } = "N";
        public static String PedidoVendaLiberacao { set; get; } = "S";
        public static String PedAltLiberado { set; get; } = "S";
        public static decimal PedDiasCancel { set; get; } = 30;
        public static decimal PedDiasEntrega { set; get; } = 3;
        /// <summary>
        /// PedCancSaldo is the only Ped* flag with no default, so it starts as null.
        /// PedCPGAlteravel, PedEntraQ, PedAgrupaItens, PedDescCascata, PedAltComissao, PedTab and
        /// PedTabItensPedidos default to a single space rather than an empty string.
        /// </summary>
        public static String PedCancSaldo { set; get; }
        public static String PedCPGAlteravel { set; get; } = " ";
        public static String PedEntraQ { set; get; } = " ";
        public static String ProdutoNomeEditavel { get; set; } = "N";
        public static String ProdutoEscolhaSimilar { get; set; } = "N";
        public static String PedAgrupaItens { set; get; } = " ";
        public static String PedDescCascata { set; get; } = " ";
        public static String PedAltComissao { set; get; } = " ";
        public static decimal PedNumItens { set; get; } = 900;
        public static String PedTab { set; get; } = " ";
        public static String PedTabItensPedidos { set; get; } = " ";
        public static decimal VrLimiteDeducao { get; set; } = 99999999;
        public static String ProducaoAjuste { set; get; } = "S";


        public static String Reforma { get; set; } = "N";
        /// <summary>
        /// PrazoAVista is an int, while the other numeric settings are decimals. Its default of 0
        /// is set explicitly.
        /// </summary>
        public static int PrazoAVista { set; get; } = 0;
        public static String ContabReal { get; set; } = "N";
        public static String ContabTipoReclassificacao { get; set; } = "N";
        public static String ContabVinculo { get; set; } = "C";

        public static String CliforDuplicidadeCNPJCPF { set; get; } = "N";
        public static String CCustoXFilial { set; get; } = "S";
        public static String PrecoNeutralizado { set; get; } = "N";
        public static String PrecoAlteracao { set; get; } = "S";
        public static String LiberacaoCPagar { set; get; } = "S";
        public static String FaturaPedidoCompleto { set; get; } = "N";



        /// <summary>
        /// Starting every instance field as empty lets callers compare or concatenate them without
        /// null checks.
        /// </summary>
        public RegraNegocio()
        {
            this.Codigo = "";
            this.Grupo = "";
            this.Denominacao = "";
            this.Valor = "";
            this.ValorGrupo = "";
        }

        /// <summary>
        /// The number is converted with ToString and passed to the string overload. For example,
        /// ("REG ", 12) produces Codigo "REG" and Valor "12".
        /// </summary>
        public static RegraNegocio AdicionaCodigoValor(String codigo, int valor)
        {
            return AdicionaCodigoValor(codigo, valor.ToString());
        }

        /// <summary>
        /// The object initializer runs after the constructor, so its values replace the empty
        /// defaults. A null codigo or valor passes through ?.Trim() as null, while " ABC " becomes
        /// "ABC". Grupo, Denominacao and ValorGrupo keep their empty-string defaults.
        /// </summary>
        public static RegraNegocio AdicionaCodigoValor(String codigo, String valor)
        {
            return new RegraNegocio() { Codigo = codigo?.Trim(), Valor = valor?.Trim() };
        }
    }
}
