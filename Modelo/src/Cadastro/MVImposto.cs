/*
 * Holds one tax entry as a plain mutable record: configured rates and percentages (Aliquota,
 * PercReducao, MVA, PercAproveitamento), code flags kept as short strings each paired with a *Nome
 * display text, and amounts such as VrBase and Valor that both constructors start at zero. The
 * parameterless constructor fills a fixed default set. The second constructor copies the setup
 * fields from a Modelo.Configuracao.Imposto and marks the entry as due. Property initializers run
 * before either constructor body, so any constructor assignment replaces them.
 * MVImpostoImpressao's explicit conversion reads most of these fields into a flat print shape.
 */
namespace Modelo.Cadastro
{
    public class MVImposto
    {
        /// <summary>
        /// AliquotaDestino and PercRedDestino start at 0 through these backing fields, and neither
        /// constructor assigns them, so they stay 0 until a caller sets them.
        /// </summary>
        private decimal _AliquotaDestino = 0;
        private decimal _PercRedDestino = 0;

        public string CodImposto { get; set; } // ICMS,IPI,PIS etc
        public decimal Aliquota { get; set; }
        public decimal MVA { get; set; }
        public decimal AliquotaDestino { get { return _AliquotaDestino; } set { _AliquotaDestino = value; } }
        public decimal PercReducao { get; set; }
        public decimal PercRedDestino { get { return _PercRedDestino; } set { _PercRedDestino = value; } }
        public string CodCST { get; set; }
        /// <summary>
        /// The "51" and "01" initializers only survive the parameterless constructor; the Imposto
        /// constructor overwrites both with the configured values.
        /// </summary>
        public string CodCSTEntrada { get; set; } = "51";
        public string CodCSTSaida { get; set; } = "01";
        public bool FlagCSTMandatoria { get; set; } = false;
        public string DestacaNF { get; set; }
        public string DestacaNFNome { get; set; }
        public string FlagSomaNota { get; set; } // soma imposto na nota fiscal (IPI por exemplo)
        public string FlagSomaNotaNome { get; set; }
        public string FlagCredDeb { get; set; }
        public string FlagCredDebNome { get; set; }
        public string FlagSomaICMS { get; set; }
        public string FlagSomaICMSNome { get; set; }
        public string FlagSomaICMR { get; set; }
        public string FlagSomaICMRNome { get; set; }
        public string FlagSomaIPI { get; set; }
        public string FlagSomaIPINome { get; set; }
        public string FlagSomaISS { get; set; }
        public string FlagSomaISSNome { get; set; }
        public string FlagSomaRed { get; set; }
        public string FlagSomaRedNome { get; set; }
        public string TipoContribuinte { get; set; } = "1"; //1 Contribuinte / 2 Não Contribuite / 3 Tipo Prazo / 4 Usuários
        /// <summary>
        /// TipoContribuinte, CodCFOP, CodTexto, FormaCalculo and ImpostoBase get their values only
        /// from initializers, since neither constructor touches them: a new entry always has "" for
        /// CodCFOP, CodTexto and ImpostoBase and "D" for FormaCalculo.
        /// </summary>
        public string CodCFOP { get; set; } = "";
        public string CodTexto { get; set; } = "";
        public string FormaCalculo { get; set; } = "D";
        public string CodRegraFiscal { get; set; }
        /// <summary>
        /// CodRegraImposto has no initializer: the parameterless constructor sets it to "", but the
        /// Imposto constructor never assigns it, so there it stays null.
        /// </summary>
        public string CodRegraImposto { get; set; }
        public int Ordem { get; set; }
        public decimal PercAproveitamento { get; set; }
        public string ModalidadeBC { get; set; }
        public string ModalidadeBCNome { get; set; }
        public string ImpostoBase { get; set; } = "";
        public string CodEnquadramentoIPI { get; set; }
        public string MotivoDesoneracao { get; set; }
        public string FlagSomaDescBaseST { get; set; }

        public string FlagDevido { get; set; }
        public int Seq { get; set; }
        public int SeqItem { get; set; }
        public decimal VrBase { get; set; }
        public decimal Valor { get; set; }
        public decimal VrRedBase { get; set; }
        public decimal VrAgregado { get; set; }
        public decimal VrRedImposto { get; set; }
        public decimal VrDesoneracao { get; set; }
        private decimal _VrDedutivel = 0;
        public decimal VrDedutivel { get { return _VrDedutivel; } set { _VrDedutivel = value; } }
        public string CodRegra { get; set; }
        public string OrigemFiscal { get; set; }
        public string STFlagDevido { get; set; } // para CST 10-30 ... etc indica se deve fazer o calculo da ST
        public string FlagDifal { get; set; } // para difal
        public string FlagFCP { get; set; } // para FCP
        private decimal _Pauta = 0;
        private decimal _VrMinimo = 0;
        private decimal _VrMaximo = 0;




        /// <summary>
        /// Pauta, VrMinimo, VrMaximo, VrDedutivel and VrICMSFicticio start at zero through their
        /// backing fields, and no constructor writes them.
        /// </summary>
        public decimal Pauta { get { return _Pauta; } set { _Pauta = value; } }
        public decimal VrMinimo { get { return _VrMinimo; } set { _VrMinimo = value; } }
        public decimal VrMaximo { get { return _VrMaximo; } set { _VrMaximo = value; } }

        public decimal VrSTRetidoEntrada { get; set; }

        decimal _VrICMSFicticio = decimal.Zero;
        public decimal VrICMSFicticio { get { return _VrICMSFicticio; } set { _VrICMSFicticio = value; } }

        public int Item { get; set; } = 0;
        public string FlagAliquotas { get; set; } = "D"; // D = Decimal (Padrão), I = Inteiro

        /// <summary>
        /// Defaults for an entry not tied to any configuration: FlagDevido "N", DestacaNF "S",
        /// every FlagSoma* code "N" and ModalidadeBC "3".
        /// </summary>
        public MVImposto()
        {
            // Imposto
            CodImposto = "ICMS";
            FlagDevido = "N";
            Seq = 0;
            SeqItem = 0;
            VrBase = decimal.Zero;
            Valor = decimal.Zero;
            Aliquota = decimal.Zero;
            PercReducao = decimal.Zero;
            MVA = decimal.Zero;
            DestacaNF = "S";
            DestacaNFNome = "Sim";
            FlagSomaNota = "N";
            FlagSomaNotaNome = "";
            FlagCredDeb = "N";
            FlagCredDebNome = "";
            FlagSomaRed = "N";
            FlagSomaRedNome = "Neutro";
            VrRedBase = decimal.Zero;
            VrAgregado = decimal.Zero;
            VrRedImposto = decimal.Zero;
            VrDesoneracao = decimal.Zero;
            CodRegra = "";
            // Reassigned to "LF11" in the Nota Operacao block below; the later assignment is the
            // one kept.
            CodRegraFiscal = "";
            CodRegraImposto = "";
            Ordem = 0;
            // Set to 0 here and to 100 further down, so a default entry ends with
            // PercAproveitamento 100.
            PercAproveitamento = decimal.Zero;
            ModalidadeBC = "3"; // 0 MVA, 1 Pauta, 2 Preço Máximo, 3 Vlr Operação
            ModalidadeBCNome = "Vr Operação";
            OrigemFiscal = "0";
            STFlagDevido = "N";
            FlagDifal = "N";
            FlagFCP = "N";
            VrSTRetidoEntrada = decimal.Zero;

            // Nota Operacao
            CodCST = "";
            FlagSomaICMS = "N";
            FlagSomaICMSNome = "Não";
            FlagSomaICMR = "N";
            FlagSomaICMRNome = "Não";
            FlagSomaIPI = "N";
            FlagSomaIPINome = "Não";
            FlagSomaISS = "N";
            FlagSomaISSNome = "Não";
            CodRegraFiscal = "LF11";
            PercAproveitamento = new decimal(100);
            CodEnquadramentoIPI = "";
            MotivoDesoneracao = "";
            FlagSomaDescBaseST = "N";
        }

        /// <summary>
        /// Copies the setup side of a configured tax (rates, flags, CSTs, rule and IPI codes) and
        /// leaves every amount at zero. FlagDevido is "S" here, against "N" in the parameterless
        /// constructor. The imposto argument must be non-null, because its first member read would
        /// throw NullReferenceException.
        /// </summary>
        public MVImposto(Modelo.Configuracao.Imposto imposto)
        {
            // Imposto
            CodImposto = imposto.TipoImposto;
            FlagDevido = "S";
            Seq = 0;
            SeqItem = 0;
            VrBase = decimal.Zero;
            Valor = decimal.Zero;
            // Names differ between the two types: PercRedBase feeds PercReducao, PercAgregado
            // feeds MVA and MotivoDesoneraICMS feeds MotivoDesoneracao.
            Aliquota = imposto.Aliquota;
            PercReducao = imposto.PercRedBase;
            MVA = imposto.PercAgregado;
            DestacaNF = imposto.DestacaNF;
            DestacaNFNome = imposto.DestacaNFNome;
            FlagSomaNota = imposto.FlagSomaNota;
            FlagSomaNotaNome = imposto.FlagSomaNotaNome;
            FlagCredDeb = imposto.FlagCredDeb;
            FlagCredDebNome = imposto.FlagCredDebNome;
            FlagSomaRed = imposto.FlagSomaRed;
            FlagSomaRedNome = imposto.FlagSomaRedNome;
            VrRedBase = decimal.Zero;
            VrAgregado = decimal.Zero;
            VrRedImposto = decimal.Zero;
            VrDesoneracao = decimal.Zero;
            // Overwritten by imposto.CodRegraFiscal in the Nota Operacao block, so the configured
            // value is what remains.
            CodRegraFiscal = "";
            PercAproveitamento = imposto.PercAproveitamento;
            CodRegra = "";
            ModalidadeBC = imposto.ModalidadeBC; // 0 MVA, 1 Pauta, 2 Preço Máximo, 3 Vlr Operação
            ModalidadeBCNome = imposto.ModalidadeBCNome;
            // A configured tax has no origin: as in the empty constructor, until the product's is set.
            OrigemFiscal = "0";
            STFlagDevido = "N";
            FlagDifal = imposto.FlagDifal;
            FlagFCP = imposto.FlagFCP;
            VrSTRetidoEntrada = decimal.Zero;

            // Nota Operacao
            CodCST = imposto.CodCST;
            CodCSTEntrada = imposto.CodCSTEntrada;
            CodCSTSaida = imposto.CodCSTSaida;
            FlagSomaICMS = imposto.FlagSomaICMS;
            // Only the four flag codes are copied; their *Nome texts become "" rather than the
            // "Não" used by the parameterless constructor.
            FlagSomaICMSNome = "";
            FlagSomaICMR = imposto.FlagSomaICMR;
            FlagSomaICMRNome = "";
            FlagSomaIPI = imposto.FlagSomaIPI;
            FlagSomaIPINome = "";
            FlagSomaISS = imposto.FlagSomaISS;
            FlagSomaISSNome = "";
            CodRegraFiscal = imposto.CodRegraFiscal;
            CodEnquadramentoIPI = imposto.CodEnquadramentoIPI;
            MotivoDesoneracao = imposto.MotivoDesoneraICMS;
            FlagSomaDescBaseST = imposto.FlagSomaDescBaseST;
        }
    }
}
