/*
 * Flattens a tax entry into a record for printing, with every property carrying the Impostos
 * prefix. The parameterless constructor fills defaults close to those of the empty MVImposto. The
 * explicit conversion from MVImposto first runs that constructor and then overwrites each property
 * from the source, so the defaults only show on an object built directly. Source fields with no
 * print counterpart, such as AliquotaDestino, Pauta, VrMinimo, VrMaximo, CodCSTEntrada and
 * CodCSTSaida, are dropped.
 */
namespace Modelo.Cadastro
{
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
            // ImpostosFlagSomaNotaNome and ImpostosFlagCredDebNome are not assigned in this
            // constructor, so on a directly built object they stay null, while MVImposto's default
            // sets them to "".
            ImpostosCodigo = "ICMS";
            ImpostosFlagDevido = "N";
            ImpostosSeq = 0;
            ImpostosSeqItem = 0;
            // Read from the static Generico member when the object is constructed.
            ImpostosCodCFOP = Modelo.Cadastro.Generico.CfopEntDentro;
            ImpostosVrBase = decimal.Zero;
            ImpostosValor = decimal.Zero;
            ImpostosAliquota = decimal.Zero;
            ImpostosPercRedBase = decimal.Zero;
            ImpostosPercAgregado = decimal.Zero;
            ImpostosDestacaNF = "S";
            ImpostosDestacaNFNome = "Sim";
            ImpostosFlagSomaNota = "N";
            ImpostosFlagCredDeb = "N";
            ImpostosFlagSomaRed = "N";
            ImpostosFlagSomaRedNome = "Neutro";
            ImpostosVrRedBase = decimal.Zero;
            ImpostosVrAgregado = decimal.Zero;
            ImpostosVrRedImposto = decimal.Zero;
            ImpostosVrDesoneracao = decimal.Zero;
            // ImpostosCodRegraFiscal and ImpostosPercAproveitamento are both assigned twice in
            // this constructor; the later values "LF11" and 100 are what a new object holds.
            ImpostosCodRegraFiscal = "";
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
        /// Explicit only, so callers must cast, as in (MVImpostoImpressao)imposto. A null argument
        /// throws NullReferenceException at the first read of converter. Values are copied as they
        /// are, nulls included.
        /// </summary>
        public static explicit operator MVImpostoImpressao(MVImposto converter)
        {
            // Every property of the result is assigned below, so none of the constructor's
            // defaults survive the conversion.
            MVImpostoImpressao retorno = new MVImpostoImpressao();

            // Every field is read from the source tax line.
            retorno.ImpostosCodigo = converter.CodImposto;
            retorno.ImpostosFlagDevido = converter.FlagDevido;
            retorno.ImpostosSeq = converter.Seq;
            retorno.ImpostosSeqItem = converter.SeqItem;
            // MVImposto.CodCFOP defaults to "", so unless it was set the result has an empty CFOP
            // instead of Generico.CfopEntDentro.
            retorno.ImpostosCodCFOP = converter.CodCFOP;
            retorno.ImpostosVrBase = converter.VrBase;
            retorno.ImpostosValor = converter.Valor;
            retorno.ImpostosAliquota = converter.Aliquota;
            retorno.ImpostosPercRedBase = converter.PercReducao;
            retorno.ImpostosPercAgregado = converter.MVA;
            retorno.ImpostosDestacaNF = converter.DestacaNF;
            retorno.ImpostosDestacaNFNome = converter.DestacaNFNome;
            retorno.ImpostosFlagSomaNota = converter.FlagSomaNota;
            retorno.ImpostosFlagSomaNotaNome = converter.FlagSomaNotaNome;
            retorno.ImpostosFlagCredDeb = converter.FlagCredDeb;
            retorno.ImpostosFlagCredDebNome = converter.FlagCredDebNome;
            retorno.ImpostosFlagSomaRed = converter.FlagSomaRed;
            retorno.ImpostosFlagSomaRedNome = converter.FlagSomaRedNome;
            retorno.ImpostosVrRedBase = converter.VrRedBase;
            retorno.ImpostosVrAgregado = converter.VrAgregado;
            retorno.ImpostosVrRedImposto = converter.VrRedImposto;
            retorno.ImpostosVrDesoneracao = converter.VrDesoneracao;
            // Cleared here and replaced by converter.CodRegraFiscal in the Nota Operação block
            // below, so the source value is what the result carries.
            retorno.ImpostosCodRegraFiscal = "";
            // Replaced further down; the later value wins.
            retorno.ImpostosPercAproveitamento = decimal.Zero;
            retorno.ImpostosCodRegra = converter.CodRegra;
            retorno.ImpostosModalidadeBC = converter.ModalidadeBC; // 0 MVA, 1 Pauta, 2 Preço Máximo, 3 Vlr Operação
            retorno.ImpostosModalidadeBCNome = converter.ModalidadeBCNome;
            // OrigemFiscal is "0" on any MVImposto straight from either constructor, so the result
            // shows "0" unless the origin was set afterwards.
            retorno.ImpostosOrigemFiscal = converter.OrigemFiscal;
            retorno.ImpostosSTFlagDevido = converter.STFlagDevido;
            retorno.ImpostosFlagDifal = converter.FlagDifal;
            retorno.ImpostosFlagFCP = converter.FlagFCP;
            retorno.ImpostosVrSTRetidoEntrada = converter.VrSTRetidoEntrada;

            //Nota Operação
            retorno.ImpostosCodCST = converter.CodCST;
            retorno.ImpostosFlagSomaICMS = converter.FlagSomaICMS;
            // The *Nome texts come across as stored: "Não" from MVImposto's parameterless
            // constructor, "" from its Imposto constructor.
            retorno.ImpostosFlagSomaICMSNome = converter.FlagSomaICMSNome;
            retorno.ImpostosFlagSomaICMR = converter.FlagSomaICMR;
            retorno.ImpostosFlagSomaICMRNome = converter.FlagSomaICMRNome;
            retorno.ImpostosFlagSomaIPI = converter.FlagSomaIPI;
            retorno.ImpostosFlagSomaIPINome = converter.FlagSomaIPINome;
            retorno.ImpostosFlagSomaISS = converter.FlagSomaISS;
            retorno.ImpostosFlagSomaISSNome = converter.FlagSomaISSNome;
            retorno.ImpostosCodRegraFiscal = converter.CodRegraFiscal;
            // A default MVImposto carries 100 here; one built from configuration carries the
            // configured PercAproveitamento.
            retorno.ImpostosPercAproveitamento = converter.PercAproveitamento;
            retorno.ImpostosCodEnquadramentoIPI = converter.CodEnquadramentoIPI;
            retorno.ImpostosMotivoDesoneracao = converter.MotivoDesoneracao;
            retorno.ImpostosFlagSomaDescBaseST = converter.FlagSomaDescBaseST;

            return retorno;
        }
    }
}
