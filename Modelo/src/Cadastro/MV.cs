/*
 * Holds one fiscal note or stock movement as a mutable record. It carries header codes with their
 * display names, the parties, dates, money and tax totals, financial settings, and child lists of
 * items, installments, deductions, expenses, parts, lots and images. Arrays of Tupla pair a label
 * with a code for pick lists, and each matching string array lists the codes accepted for that
 * field. No code in the class computes totals or keeps a code in step with its Nome field, so
 * whoever fills an MV must set both and do the sums. The defaults describe a normal, own-issued
 * NF-e outgoing (SAI) note with FOB freight.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Every property starts with a default and every list starts empty, so members of a new MV can
    /// be read without null checks until a caller assigns null.
    /// </summary>
    public class MV
    {
        public int Seq { get; set; } = 0;
        /// <summary>
        /// Fato takes one of the codes in Fatos. The default 'SAI' agrees with FatoNome 'Saída' and
        /// FatoES 'S'.
        /// </summary>
        public string Fato { get; set; } = "SAI"; //SAI, ENT, SIN,EIN, STF,ETF

        public string FatoNome { get; set; } = "Saída"; //Saida, Entrada, Saida Interna, Entrada Interna,....

        /// <summary>
        /// FatoES is not derived from Fato. When Fato is set to 'ENT', the caller must also change
        /// this to 'E'.
        /// </summary>
        public string FatoES { get; set; } = "S";//S ou E

        /// <summary>
        /// Presenciais is an instance field typed as object, unlike the static lists below, so each
        /// MV builds its own array. The second string of each pair is the code that appears in
        /// PresenciaisValidos and is stored in Presencial.
        /// </summary>
        public object Presenciais = new Tupla[]
        {
                new Tupla("Não se Aplica - 0", "0"),
                new Tupla("Operação Presencial - 1", "1"),
                new Tupla("Op Não Presencial - Internet - 2", "2"),
                new Tupla("Op Não Presencial - Teleatendimento - 3", "3"),
                new Tupla("NFC-e - com Entrega a Domicílio - 4", "4"),
                new Tupla("Op Presencial - Fora Estab. - 5", "5"),
                new Tupla("Op Não Presencial - Outras - 9","9"),
        };

        /// <summary>
        /// Pairs each label with a Crud code. Like Presenciais, this is a per-instance object field
        /// rather than a static one.
        /// </summary>
        public object Operacoes = new Tupla[]
        {
            new Tupla("Inclusão", "INCL"),
            new Tupla("Exclusão", "EXCL"),
            new Tupla("Cancelamento", "CANC")
        };

        /// <summary>
        /// This Operacao object is separate from the Crud string and the Operacoes list, and
        /// nothing in this class links them.
        /// </summary>
        public Configuracao.Operacao Operacao { get; set; } = new Configuracao.Operacao();

        /// <summary>
        /// Crud takes a code from OperacoesValidas and starts as inclusion.
        /// </summary>
        public string Crud { get; set; } = "INCL";//INCL, EXCL, CANC

        /// <summary>
        /// CifFobs, like Fatos, puts the code first and the label second, which is the reverse of
        /// the object-typed lists. Code reading these pairs must follow each list's own order.
        /// </summary>
        public static Tupla[] CifFobs = {
            new Tupla("0","Por conta do remetente - CIF - 0"),
            new Tupla("1", "Por conta do destinatário - FOB - 1"),
            new Tupla("2","Por conta de terceiros - 2"),
            new Tupla("3","Transp próprio do remetente - 3"),
            new Tupla("4","Transp próprio do destinatário - 4"),
            new Tupla("9","Sem ocorrência de transporte - 9"),
        };

        /// <summary>
        /// The Validos arrays are static and mutable, so they are shared by every MV. Changing an
        /// entry changes it for every user of the class.
        /// </summary>
        public static string[] PresenciaisValidos = { "0", "1", "2", "3", "4", "5", "9" };
        public static string[] OperacoesValidas = { "INCL", "EXCL", "CANC"};
       
        public static object Tipos = new Tupla[]
        {
        new Tupla("Normal ","N"),
        new Tupla("Simbólica ","S"),
        new Tupla("Remessa ","R")
        };

        public static object TiposTodos = new Tupla[]
        {
        new Tupla("Todos",""),
        new Tupla("Normal","N"),
        new Tupla("Simbólica","S"),
        new Tupla("Remessa","R")
        };


        public static string[] TiposValidos = { "N", "S", "R" };

        /// <summary>
        /// Fatos is typed as Tupla[] rather than object. Its six codes are the values Fato may
        /// take, each with the name FatoNome should carry.
        /// </summary>
        public static Tupla[] Fatos = {
            new Tupla("SAI","Saída"),
            new Tupla("ENT","Entrada"),
            new Tupla("SIN","Saída Interna"),
            new Tupla("EIN","Entrada Interna"),
            new Tupla("STF","Saída Transferência"),
            new Tupla("ETF","Entrada Transferência")
        };

        //flag_emissao 'P' 'T'
        public static object Emissoes = new Tupla[]
        {
            new Tupla("Própria ","P"),
            new Tupla("Terceiros","T")
        };

        /// <summary>
        /// Holds the FlagEmissao codes: 'P', which is the default paired with 'Própria', and 'T'.
        /// </summary>
        public static string[] EmissoesValidas = { "P", "T" };

        /// <summary>
        /// These pairs supply NFeFormaEmissao. Their codes match EmissoesNFEValidas one for one,
        /// and the default is '1'.
        /// </summary>
        public static object EmissoesNFE = new Tupla[]
            {
            new Tupla("Normal (Sem Contigência) - 1","1"),
            new Tupla("Contigência FS-1A com DANFE Segurança - 2","2"),
            new Tupla("Contigência SCAN - 3","3"),
            new Tupla("Contigência DPEC -4","4"),
            new Tupla("Contigência FS-DA com DANFE Segurança - 5","5"),
            new Tupla("Contigência SVC-AM(SEFAZ Virtual AM - 8","6"),
            new Tupla("Contigência SVC-RS(SEFAZ Virtual RS - 7","7"),
            new Tupla("Contigência NFC-e - 9","9")
            };

        public static string[]
            EmissoesNFEValidas =
            { "1","2","3","4","5","6","7","9" };

        /// <summary>
        /// EspeciesNotas and ListaEspeciesNotas carry the same seven codes and labels. The first
        /// holds them as Tupla(label, code) behind object; the second holds them as
        /// CodigoNomeModelo(code, label) in a list. Adding a kind means editing both of these and
        /// EspeciesNotasValidas.
        /// </summary>
        public static object EspeciesNotas = new Tupla[]
        {
                new Tupla("Nota Fiscal - NF","NF"),
                new Tupla("NF Eletrônica - NFE","NFE"),
                new Tupla("NF Consumidor Eletrônica - NFCE","NFCE"),
                new Tupla("NF de Serviço Eletrônica - NFSE","NFSE"),
                new Tupla("Conhec. Transporte - CTR","CTR"),
                new Tupla("C. Transp Eletrônico - CTE","CTE"),
                new Tupla("Nota Fiscal Avulsa - NFA","NFA"),
        };

        public static string[] EspeciesNotasValidas = {"NF","NFE","NFCE","NFSE","CTR","CTE","NFA" };

        /// <summary>
        /// This list is static and shared, so Add or Remove on it changes it for every caller in
        /// the process.
        /// </summary>
        public static List<Configuracao.CodigoNomeModelo> ListaEspeciesNotas = new List<Configuracao.CodigoNomeModelo>()
        {
            new Configuracao.CodigoNomeModelo("NF", "Nota Fiscal - NF"),
            new Configuracao.CodigoNomeModelo("NFE", "NF Eletrônica - NFE"),
            new Configuracao.CodigoNomeModelo("NFCE", "NF Consumidor Eletrônica - NFCE"),
            new Configuracao.CodigoNomeModelo("NFSE", "NF de Serviço Eletrônica - NFSE"),
            new Configuracao.CodigoNomeModelo("CTR", "Conhec. Transporte - CTR"),
            new Configuracao.CodigoNomeModelo("CTE", "C. Transp Eletrônico - CTE"),
            new Configuracao.CodigoNomeModelo("NFA", "Nota Fiscal Avulsa - NFA"),
        };

        /// <summary>
        /// The codes here are the values NFeFinalidade takes, and the default '1' is the Normal
        /// entry.
        /// </summary>
        public static object FinalidadesNota = new Tupla[]
        {
            new Tupla("Normal - 1", "1"),
            new Tupla("Complemento - 2", "2"),
            new Tupla("Ajuste - 3", "3"),
            new Tupla("Devolução - 4", "4"),
        };
        public static string[] FinalidadesNotasValidas = {"1","2","3","4" };

        /// <summary>
        /// Destinacao defaults to 'R' and DestinacaoNome to 'Revenda', which matches the first
        /// entry here.
        /// </summary>
        public static object Destinacoes = new Tupla[]
        {
            new Tupla("Revenda","R"),
            new Tupla("Consumo","C"),
            new Tupla("Industrializacao","I"),
            new Tupla("Ativo","A")
        };
        public static string[] DestinacoesValidas = { "R", "C", "I", "A" };

        /// <summary>
        /// TipoProducao defaults to 'NEN', the first entry. The eleven codes here appear in the
        /// same order in TiposProducaoValidos.
        /// </summary>
        public static object TiposProducao = new Tupla[]
        {
            new Tupla("Não é Produção - NEN", "NEN"),
            new Tupla("Conserto - CON", "CON"),
            new Tupla("Devolução de Excesso - DEV", "DEV"),
            new Tupla("Produção Expressa - EXP", "EXP"),
            new Tupla("Produção Terceiro - TER", "TER"),
            new Tupla("Reclassificação - REC", "REC"),
            new Tupla("Divisão - DIV", "DIV"),
            new Tupla("Ordem de Serviço - OS", "OS"),
            new Tupla("Reprocess/Reparo - REP", "REP"),
            new Tupla("Corr Apont Registro - APR", "APR"),
            new Tupla("Corr Apont Estoque - APE", "APE"),
        };
        public static string[] TiposProducaoValidos = { "NEN", "CON", "DEV", "EXP", "TER", "REC", "DIV", "OS", "REP", "APR", "APE" };
        /// <summary>
        /// Filial, Agente, Vendedor, Natureza, Variante, EnderecoEntrega and Transportadora each
        /// start as a fresh instance per MV, so reading their members needs no null check until one
        /// is replaced.
        /// </summary>
        public Filial Filial { get; set; } = new Filial();//IN 7 (0)
        /// <summary>
        /// Codigo is read from Generico.SerieNFe each time an MV is constructed, so a later change
        /// to that value affects only MVs created afterwards.
        /// </summary>
        public SerieNota Serie { get; set; } = new Modelo.Cadastro.SerieNota()
        {
            Codigo = Generico.SerieNFe
        };//Classe
        /// <summary>
        /// Numero is an int here, while MVGrid and MVChaveNumeroSerieModelo carry the number as a
        /// string.
        /// </summary>
        public int Numero { get; set; } = 0; //IN 9 (0)
        public string SubSerie { get; set; } = ""; //IN 9 (0)
        /// <summary>
        /// EspecieNota takes a code from EspeciesNotasValidas, and 'NFE' is the default.
        /// </summary>
        public string EspecieNota { get; set; } = "NFE"; //IN 9 (0)
        /// <summary>
        /// TipoNota, FlagEmissao and their Nome fields are independent strings. Change each code
        /// and its name together to keep them consistent.
        /// </summary>
        public string TipoNota { get; set; } = "N";
        public string TipoNotaNome { get; set; } = "Normal";
        public string FlagEmissao { get; set; } = "P";
        public string FlagEmissaoNome { get; set; } = "Própria";

        // AGENTE -Cliente Fornecedor
        public Agente Agente { get; set; } = new Agente();

        // VENDEDOR 
        public Vendedor Vendedor { get; set; } = new Vendedor();
        public string CodIntermediador { get; set; } = "";
        public string CodPromotor { get; set; } = "";
        public Natureza Natureza { get; set; } = new Natureza();
        public CliforEndereco Variante { get; set; } = new CliforEndereco();

        /// <summary>
        /// Status, StatusNome and StatusMotivo start as 'N', 'Normal' and 'N', and changing one
        /// does not update the others.
        /// </summary>
        public string Status { get; set; } = "N"; //N ou C IN 1 (0)
        public string StatusNome { get; set; } = "Normal";
        public string StatusMotivo { get; set; } = "N";


        public string Destinacao { get; set; } = "R";
        public string DestinacaoNome { get; set; } = "Revenda";
        public string Posicao { get; set; } = "N"; //IN 1 (0)
        /// <summary>
        /// DateTime.Now.Date drops the time part, so each of these dates starts at local midnight
        /// on the day the MV is constructed.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.Now.Date;//IN 10
        /// <summary>
        /// HoraEmissao also uses Now.Date, so its time part stays at midnight until a caller sets
        /// the real time.
        /// </summary>
        public DateTime HoraEmissao { get; set; } = DateTime.Now.Date;//IN 10a-emissao
        /// <summary>
        /// DataEntSai is the only date that defaults to a fixed early value rather than today.
        /// </summary>
        public DateTime DataEntSai { get; set; } = new DateTime(1900, 1, 1).Date;//IN 10b-entsai
        public DateTime DataDigitacao { get; set; } = DateTime.Now.Date;//IN 10c - digitacao
        public DateTime DataPrevistaEntrega { get; set; } = DateTime.Now.Date;
        public DateTime DataCompetencia { get; set; } = DateTime.Now.Date;//IN 10d - DataEmissao

        public Endereco EnderecoEntrega { get; set; } = new Endereco();
        /// <summary>
        /// The default '1' pairs with CifFobNome 'FOB'. The CifFobs label is longer than this name,
        /// so set both fields together when the code changes.
        /// </summary>
        public string CifFob { get; set; } = "1"; //IN 1 (0)
        public string CifFobNome { get; set; } = "FOB";

        /// <summary>
        /// Money fields are decimal and start at 0. Nothing in MV sums Itens, Despesas or Deducoes
        /// into Valor, VrMercadoria or the tax totals, so the code that fills the note must set
        /// them.
        /// </summary>
        public decimal Valor { get; set; } = 0;//IN 13 (F3)
        public decimal VrMercadoria { get; set; } = 0;
        public decimal VrServico { get; set; } = 0;
        public decimal Desconto { get; set; } = 0;
        public decimal DescontoGeralPerc { get; set; } = 0;
        public decimal DescontoGeralValor { get; set; } = 0;
        public decimal VrDeducoes { get; set; } = 0;
        public decimal VrDespesaDentro { get; set; } = 0;
        public decimal VrDespesaFora { get; set; } = 0;
        public decimal Comissao { get; set; } = 0;
        public decimal ComissaoPerc { get; set; } = 0;
        public decimal ComissaoBase { get; set; } = 0;


        /// <summary>
        /// Razao is the only numeric field that starts at 1 instead of 0.
        /// </summary>
        public decimal Razao { get; set; } = 1;

        public string Tic { get; set; } = "";

 /// <summary>
 /// Both text codes are read from Generico.Texto and trimmed at construction. The matching text
 /// fields start empty and are not filled from these codes.
 /// </summary>
 public string CodTextoLivroFiscal { get; set; } = Generico.Texto.Trim();
 
        public string TextoLivroFiscal { get; set; } = "";

public string CodTextoFiscal { get; set; } = Generico.Texto.Trim();
      
        public string TextoFiscal { get; set; } = "";
        public string Observacao { get; set; } = "";
        public string CodNaturezaOperacao { get; set; } = "";
        public string NomeNaturezaOperacao { get; set; } = "";
        public string HorarioEntrega { get; set; } = "";
        public string CodEnderecoEntrega { get; set; } = "";
        public string CodMunicipioPrestServ { get; set; } = "";
        public string SubstitutoTributario { get; set; } = "";

        public decimal DespesaComercial { get; set; } = 0;

        public string Motivo { get; set; } = "";

        /*
         * OPERACAO PRESENCIAL Total preenchimento e obrigatório para Series do NFCE e NFE
            0 - Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste)
            1 - Operação presencial
            2 - Operação não presencial, pela Internet
            3 - Operação não presencial, Teleatendimento
            4 - NFC-e em operação com entrega a domicílio
            5 - Operação presencial, fora do estabelecimento
            9 - Operação não presencial, outros
        */
        public string Presencial { get; set; } = "1";
        public decimal Qualidade { get; set; } = 0;
        public Transportadora Transportadora { get; set; } = new Transportadora();

        //TOTAIS DE IMPOSTOS
        public decimal IPI { get; set; } = 0;
        public decimal ICMS { get; set; } = 0;
        public decimal ST { get; set; } = 0;
        public decimal ISS { get; set; } = 0;
        public decimal PIS { get; set; } = 0;
        public decimal COFINS { get; set; } = 0;
        public decimal II { get; set; } = 0;
        public decimal FCP { get; set; } = 0; //Fundo de Combate a Pobreza (Estado de Origem e Destino)
        public decimal Difal { get; set; } = 0; //Diferencial de Aliquotas (Estado de Destino)     
        /// <summary>
        /// No code in MV adds the listed taxes into this total; it holds whatever value the caller
        /// stores.
        /// </summary>
        public decimal ImpostoACredito { get; set; } = 0; //IpiValAprov + icms + st + fcp + difal + pis + cofins + Ii + Iss [S]
        public decimal ImpostoADebito { get; set; } = 0;
        public decimal ImpostoPresumido { get; set; } = 0;
        public decimal ImpostoPresumidoFederal { get; set; } = 0;
        public decimal ImpostoPresumidoEstadual { get; set; } = 0;
        public decimal ImpostoPresumidoMunicipal { get; set; } = 0;

        //*********A serem utilizados na hora de gerar o MVFase e passar os dados para o MVMP
        public int SeqFase { get; set; } = 0;
        public string TipoProducao { get; set; } = "NEN";//NEN, CON, DEV, EXP, TER, REC, DIV, OS, REP, APR, APE
        /// <summary>
        /// Copied from Comum.CodUsuario when the MV is constructed, so later changes to
        /// Comum.CodUsuario do not update it.
        /// </summary>
        public string CodUsuario { get; set; } = Comum.CodUsuario;

        //Fiannceiro
        public int DiasRepasse { get; set; } = 2; //Dias Repasse
        public DateTime DataBase { get; set; } = DateTime.Now.Date;
        public decimal Adiantamentos { get; set; } = 0;
        /// <summary>
        /// Read and trimmed from Generico.NaturezaSaida whatever the Fato is. A caller building an
        /// entry note sets this field itself.
        /// </summary>
        public string NaturezaFinanceira { get; set; } = Generico.NaturezaSaida.Trim();
        public decimal VrDespesaFinanceira { get; set; } = 0;
        public decimal PercDespesaFinanceira { get; set; } = 0;

        public decimal CustoBoleto { get; set; } = 0;
        public string CodCCusto { get; set; } = Generico.CCusto;

        public string ProtocoloNFe { get; set; } = "";
        public string ChaveNFE { get; set; } = "";
        public string FlagIntegracao { get; set; } = "N";

        //NF-e Finalidade   1,2,3,4 NFC-e 
        public string NFeFinalidade { get; set; } = "1"; //Normal, Complemento, Ajuste, Devolução
        public string NFeFormaEmissao { get; set; } = "1"; //flag_emissao_nfe 1,6, 9
        public string NFeResultado { get; set; } = "";//resultado_nfe
        public string NFeMotivo { get; set; } = "";//motivo_nfe
        /// <summary>
        /// Contingency time and justification are kept as plain strings, so no date format is
        /// enforced here.
        /// </summary>
        public string ContigenciaDataHora { get; set; } = "";//contigencia_data_hora
        public string ContingenciaJustificativa { get; set; } = "";//contigencia_justificativa

        public int IdPedido { get; set; } = 0;

        public string NumeroDE { get; set; } = "";
        public string CpfCnpjContador { get; set; } = "";
        public string FecharPedidoAtendido { get; set; } = "N";

        public int SeqMVCompra { get; set; } = 0;

        public int SeqMVProducao { get; set; }= 0;
        public int AtrasoBloqueio { get; set; } = 0;

        /// <summary>
        /// Imagens, Itens and the other collections are public fields rather than properties. Each
        /// starts as an empty list, so Add works on a new MV at once.
        /// </summary>
        public List<MVImagem> Imagens = new List<MVImagem>();
        public string Entra { get; set; } = "N";

       
        public string NotaCompleta { get; set; } = "";

        public string CodRegraCredito { get; set; } = "";
        public CondicaoPagamento CPG { get; set; } = new CondicaoPagamento();
        /// <summary>
        /// Read from Generico.CPG at construction. This string is separate from the CPG object
        /// above, and nothing here links the two.
        /// </summary>
        public string CPGEscolhida { get; set; } = Generico.CPG;

        /// <summary>
        /// DI starts as a new MVDI, whose constructor also creates an empty Adicoes list.
        /// </summary>
        public MVDI DI { get; set; } = new MVDI();

        public List<MVItem> Itens = new List<MVItem>();
        public List<string> PedidosAtendidos = new List<string>();
        public List<Financeiro.Conta> Parcelas = new List<Financeiro.Conta>();
        public List<MVDeducao> Deducoes = new List<MVDeducao>();

        public List<MVDespesa> Despesas = new List<MVDespesa>();

        public List<MVPeca> Pecas = new List<MVPeca>();
        
        public List<MVLote> Lotes = new List<MVLote>();

        /// <summary>
        /// Referenced notes are held as ints, the same type as Seq.
        /// </summary>
        public List<int> NotasReferenciadas = new List<int>();
        public MVServico Servico { get; set; } = new MVServico();

    }
}
