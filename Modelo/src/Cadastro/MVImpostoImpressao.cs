namespace Modelo.Cadastro
{
    /// <summary>
    /// A flat copy of the tax data for document printing. Every member carries the "Impostos"
    /// prefix so the fields stay unique when merged with other printed data.
    /// </summary>
    public class MVImpostoImpressao //Para utilização em impressão de documentos.
    {
        public string ImpostosCodigo{ get; set; }
        public decimal ImpostosAliquota{ get; set; }
        public decimal ImpostosPercRedBase{ get; set; }
        public decimal ImpostosPercAgregado{ get; set; }
        public string ImpostosCodCST{ get; set; }
        public string ImpostosDestacaNF{ get; set; }
        public string ImpostosDestacaNFNome{ get; set; }
        public string ImpostosFlagSomaNota{ get; set; } 
        public string ImpostosFlagSomaNotaNome{ get; set; }
        public string ImpostosFlagCredDeb{ get; set; }
        public string ImpostosFlagCredDebNome{ get; set; }
        public string ImpostosFlagSomaICMS{ get; set; }
        public string ImpostosFlagSomaICMSNome{ get; set; }
        public string ImpostosFlagSomaICMR{ get; set; }
        public string ImpostosFlagSomaICMRNome{ get; set; }
        public string ImpostosFlagSomaIPI{ get; set; }
        public string ImpostosFlagSomaIPINome{ get; set; }
        public string ImpostosFlagSomaISS{ get; set; }
        public string ImpostosFlagSomaISSNome{ get; set; }
        public string ImpostosFlagSomaRed{ get; set; }
        public string ImpostosFlagSomaRedNome{ get; set; }
        public string ImpostosCodRegraFiscal{ get; set; }
        public decimal ImpostosPercAproveitamento{ get; set; }
        public string ImpostosModalidadeBC{ get; set; }
        public string ImpostosModalidadeBCNome{ get; set; }
        public string ImpostosCodEnquadramentoIPI{ get; set; }
        public string ImpostosMotivoDesoneracao{ get; set; }
        public string ImpostosFlagSomaDescBaseST{ get; set; }

        public string ImpostosFlagDevido{ get; set; }
        public int ImpostosSeq{ get; set; }
        public int ImpostosSeqItem{ get; set; }
        public string ImpostosCodCFOP{ get; set; }
        public decimal ImpostosVrBase{ get; set; }
        public decimal ImpostosValor{ get; set; }
        public decimal ImpostosVrRedBase{ get; set; }
        public decimal ImpostosVrAgregado{ get; set; }
        public decimal ImpostosVrRedImposto{ get; set; }
        public decimal ImpostosVrDesoneracao{ get; set; }
        public string ImpostosCodRegra{ get; set; }
        public string ImpostosOrigemFiscal{ get; set; }
        public string ImpostosSTFlagDevido{ get; set; } // para CST 10-30 ... etc indica se deve fazer o calculo da ST
        public string ImpostosFlagDifal{ get; set; } // para difal
        public string ImpostosFlagFCP{ get; set; } // para Fundo de probreza
        public decimal ImpostosVrSTRetidoEntrada{ get; set; }

        /// <summary>
        /// Defaults differ from the empty MVImposto: the CST starts at "10" instead of "", and the
        /// CFOP comes from Modelo.Cadastro.Generico.CfopEntDentro.
        /// </summary>
        public MVImpostoImpressao()
        {
            ImpostosCodigo = "ICMS";
            ImpostosFlagDevido = "N";
            ImpostosSeq = 0;
            ImpostosSeqItem = 0;
            ImpostosCodCFOP = Modelo.Cadastro.Generico.CfopEntDentro;
            ImpostosVrBase = decimal.Zero;
            ImpostosValor = decimal.Zero;
            ImpostosAliquota = decimal.Zero;
            ImpostosPercRedBase = decimal.Zero;
            ImpostosPercAgregado = decimal.Zero;
            ImpostosDestacaNF = "S";
            ImpostosDestacaNFNome = "Sim";
            ImpostosFlagSomaNota = "N";
            // The Nome fields for FlagSomaNota and FlagCredDeb are not set here and stay null,
            // unlike the empty strings set in MVImposto.
            ImpostosFlagCredDeb = "N";
            ImpostosFlagSomaRed = "N";
            ImpostosFlagSomaRedNome = "Neutro";
            ImpostosVrRedBase = decimal.Zero;
            ImpostosVrAgregado = decimal.Zero;
            ImpostosVrRedImposto = decimal.Zero;
            ImpostosVrDesoneracao = decimal.Zero;
            // Later replaced by "LF11" in this constructor; the later value wins.
            ImpostosCodRegraFiscal = "";
            // Later replaced by 100 in this constructor; the later value wins.
            ImpostosPercAproveitamento = decimal.Zero;
            ImpostosCodRegra = "";
            ImpostosModalidadeBC = "3"; // 0 MVA, 1 Pauta, 2 Preço Máximo, 3 Vlr Operação
            ImpostosModalidadeBCNome = "Vr Operação";
            ImpostosOrigemFiscal = "0";
            ImpostosSTFlagDevido = "N";
            ImpostosFlagDifal = "N";
            ImpostosFlagFCP = "N";
            ImpostosVrSTRetidoEntrada = decimal.Zero;

            //Nota Operação
            ImpostosCodCST = "10";
            ImpostosFlagSomaICMS = "N";
            ImpostosFlagSomaICMSNome = "Não";
            ImpostosFlagSomaICMR = "N";
            ImpostosFlagSomaICMRNome = "Não";
            ImpostosFlagSomaIPI = "N";
            ImpostosFlagSomaIPINome = "Não";
            ImpostosFlagSomaISS = "N";
            ImpostosFlagSomaISSNome = "Não";
            ImpostosCodRegraFiscal = "LF11";
            ImpostosPercAproveitamento = new decimal(100);
            ImpostosCodEnquadramentoIPI = "";
            ImpostosMotivoDesoneracao = "";
            ImpostosFlagSomaDescBaseST = "N";
        }

        /// <summary>
        /// Explicit cast only, so every conversion must be written out, as in
        /// (MVImpostoImpressao)imposto. It returns a new instance and leaves the source unchanged.
        /// </summary>
        public static explicit operator MVImpostoImpressao(MVImposto converter)
        {
            // This new instance already holds the constructor defaults, so the assignments below
            // set the same values again.
            MVImpostoImpressao retorno = new MVImpostoImpressao();

            // CodImposto is the only value read from the source. Every other field gets the fixed
            // value assigned below.
            retorno.ImpostosCodigo = converter.CodImposto;
            retorno.ImpostosFlagDevido = "N";
            retorno.ImpostosSeq = 0;
            retorno.ImpostosSeqItem = 0;
            retorno.ImpostosCodCFOP = Modelo.Cadastro.Generico.CfopEntDentro;
            retorno.ImpostosVrBase = decimal.Zero;
            retorno.ImpostosValor = decimal.Zero;
            retorno.ImpostosAliquota = decimal.Zero;
            retorno.ImpostosPercRedBase = decimal.Zero;
            retorno.ImpostosPercAgregado = decimal.Zero;
            retorno.ImpostosDestacaNF = "S";
            retorno.ImpostosDestacaNFNome = "Sim";
            retorno.ImpostosFlagSomaNota = "N";
            retorno.ImpostosFlagCredDeb = "N";
            retorno.ImpostosFlagSomaRed = "N";
            retorno.ImpostosFlagSomaRedNome = "Neutro";
            retorno.ImpostosVrRedBase = decimal.Zero;
            retorno.ImpostosVrAgregado = decimal.Zero;
            retorno.ImpostosVrRedImposto = decimal.Zero;
            retorno.ImpostosVrDesoneracao = decimal.Zero;
            retorno.ImpostosCodRegraFiscal = "";
            // Replaced by 100 further down; the later value wins.
            retorno.ImpostosPercAproveitamento = decimal.Zero;
            retorno.ImpostosCodRegra = "";
            retorno.ImpostosModalidadeBC = "3"; // 0 MVA, 1 Pauta, 2 Preço Máximo, 3 Vlr Operação
            retorno.ImpostosModalidadeBCNome = "Vr Operação";
            retorno.ImpostosOrigemFiscal = "0";
            retorno.ImpostosSTFlagDevido = "N";
            retorno.ImpostosFlagDifal = "N";
            retorno.ImpostosFlagFCP = "N";
            retorno.ImpostosVrSTRetidoEntrada = decimal.Zero;

            //Nota Operação
            retorno.ImpostosCodCST = "10";
            retorno.ImpostosFlagSomaICMS = "N";
            retorno.ImpostosFlagSomaICMSNome = "Não";
            retorno.ImpostosFlagSomaICMR = "N";
            retorno.ImpostosFlagSomaICMRNome = "Não";
            retorno.ImpostosFlagSomaIPI = "N";
            retorno.ImpostosFlagSomaIPINome = "Não";
            retorno.ImpostosFlagSomaISS = "N";
            retorno.ImpostosFlagSomaISSNome = "Não";
            retorno.ImpostosCodRegraFiscal = "LF11";
            retorno.ImpostosPercAproveitamento = new decimal(100);
            retorno.ImpostosCodEnquadramentoIPI = "";
            retorno.ImpostosMotivoDesoneracao = "";
            retorno.ImpostosFlagSomaDescBaseST = "N";

            return retorno;
        }
    }
}
