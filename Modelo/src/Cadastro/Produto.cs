/*
 * Defines the catalogue's product record and the smaller records linked to it: tax rate rules,
 * category, cost-centre balances, secondary codes and composition components. Produto's
 * constructor gives every field a default and creates each child list empty, except Secundarios,
 * which starts out holding the same ProdutoSecundario instance as Secundario. Static Tupla arrays,
 * anonymous-object arrays and matching string arrays hold the allowed codes with their display
 * text, and nothing in these classes reads those tables. ProdutoSecundario.Converte builds a
 * secondary-code record from a Produto and turns placeholder option lists in its parameters into
 * concrete first choices.
 */
using Modelo.Producao;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection.Emit;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Holds the cost, stock, price, fiscal and flag data for one product. The properties are plain
    /// storage with no logic, so keeping each code in step with its ...Nome partner is up to the
    /// code that sets them.
    /// </summary>
    public class Produto
    {
        public String Codigo { get; set; }
        public String CodigoPrincipal { get; set; }
        public String Nome { get; set; }
        public String NomePrincipal { get; set; }
        public String NomeExtra { get; set; }
        public String Unidade { get; set; }
        public String UnidadePrincipal { get; set; }
        public String UnidadeNome { get; set; }
        public Decimal Custo { get; set; }
        public Decimal CustoFilial { get; set; }
        public Decimal UltPrecoEntrada { get; set; }
        public Decimal CustoVenda { get; set; }
        public Decimal XCustoVenda { get; set; }
        public Decimal CustoMedio { get; set; }
        public Decimal CustoMedioFilial { get; set; }
        public Decimal Saldo { get; set; }
        public Decimal SaldoFilial { get; set; }
        public Decimal SaldoTransito { get; set; }
        public Decimal Minimo { get; set; }

        /// <summary>
        /// Backing field for Disponivel, which reads and writes it directly. Disponivel therefore
        /// starts at 0 and is independent of Saldo and SaldoFilial.
        /// </summary>
        decimal _Qtd = 0;
        public Decimal Disponivel
        {
            get { return _Qtd; }
            set { _Qtd = value; }
        }
        /// <summary>
        /// This property gets its empty string from the initialiser; CodFornecedor and
        /// FornecedorNome are set in the constructor instead.
        /// </summary>
        public string CodNoFornecedor { get; set; } = "";
        public string CodFornecedor { get; set; }
        public string FornecedorNome { get; set; }

        public String CodMarca { get; set; }
        public String NomeMarca { get; set; }
        public Int32 PrazoEntrega { get; set; }
        public Decimal Peso { get; set; }
        public Decimal Volume { get; set; }
        public Decimal PesoBruto { get; set; }
        public Decimal PrecoVenda1 { get; set; }
        public Decimal PrecoVenda2 { get; set; }
        public Decimal PrecoVenda3 { get; set; }
        public Decimal PrecoVenda4 { get; set; }
        public string MesmoPrecoNome { get; set; }
        public Decimal PrecoUnitTab { get; set; }
        public Decimal PrecoUnitTabMin { get; set; }
        public Decimal PrecoUnitTabMax { get; set; }
        public ProdutoCategoria Categoria { get; set; }
        public String Grupo { get; set; } = "";
        public String GrupoNome { get; set; } = "";
        public String Tipo { get; set; }
        public String TipoNome { get; set; }
        public GrupoPreco GrupoPreco { get; set; }
        public NCM NCM { get; set; }

        public String Natureza { get; set; }
        public String NaturezaNome { get; set; }
        /// <summary>
        /// Code/label pairs for Natureza. As static fields, these arrays exist once per process, so
        /// any change made to them is seen by every caller.
        /// </summary>
        public static Tupla[] Naturezas =
        {
           new Tupla("M","Material"),
           new Tupla("S","Serviço")
        };


        public String Estocavel { get; set; }
        public String Grade { get; set; }
        public String Serie { get; set; }
        public String Lote { get; set; }
        public String Pecas { get; set; }
        public String Pesavel { get; set; }
        public String WMS { get; set; }
        public String Guelta { get; set; }
        public String CurvaABC { get; set; }
        public String Status { get; set; }
        public String StatusNome { get; set; }
        public String Texto { get; set; }
        public Decimal XComissao { get; set; }
        public DateTime DataUltVenda { get; set; }
        public DateTime DataUltCompra { get; set; }
        public Decimal Multiplo { get; set; }
        public Decimal Markup { get; set; }
        public String Grafico { get; set; }
        public DateTime DataUltPreco { get; set; }
        public String GTIN { get; set; }
        public String ExtIPI { get; set; }
        public String IsencaoST { get; set; } = "N";
        public string OrigemFiscal { get; set; } = "0";
        /// <summary>
        /// Nine origin codes, "0" through "8". OrigemFiscal defaults to "0", the first entry.
        /// </summary>
        public static Tupla[] OrigensFiscais =
        {
           new Tupla("0","0: Nacional exceto indicados nos código 3, 4, 5 e 8"),
           new Tupla("1","1: Estrangeira"),
           new Tupla("2","2: Estrangeira Adquirida no Mercador Interno"),
           new Tupla("3","3: Nacional conteúdo entre 40% e 70% Importado"),
           new Tupla("4","4: Nacional produzido conf DL 288/67 ..."),
           new Tupla("5","5: Nacional conteúdo inferior a 40%"),
           new Tupla("6","6: Estrangeira - Import direta sem similar nacional Res CAMEX"),
           new Tupla("7","7: Estrangeira Ad merc Interno sem similar Lista CAMEX"),
           new Tupla("8","8: Nacional conteúdo superior a 70% importado")
        };
        /// <summary>
        /// Two status codes. The constructor pairs Status "A" with StatusNome "Ativo", which
        /// matches the first entry.
        /// </summary>
        public static Tupla[] Statuss =
        {
           new Tupla("A","Ativo"),
           new Tupla("I","Inativo")
        };

        /// <summary>
        /// The same nine type codes as ListaTipos, in Tupla form. Tipo defaults to "REV", the first
        /// code.
        /// </summary>
        public static Tupla[] Tipos =
        {
            new Tupla("REV","Produto de Revenda - REV"),
            new Tupla("MAP","Matéria Prima - MAP"),
            new Tupla("PSA","Produto Smiacabado - PSA"),
            new Tupla("PAC","Produto Acabado - PAC"),
            new Tupla("CON","Material de Consumo - CON"),
            new Tupla("SER","Serviço - SER"),
            new Tupla("EMB","Embalagem - EMB"),
            new Tupla("IMO","Ativo Imobilizado - IMO"),
            new Tupla("OUT","Outros - OUT")
        };

        /// <summary>
        /// Holds the same codes as Tipos, but as a List of CodigoNomeModelo. Because it is a static
        /// List, adding or removing items changes it for every user.
        /// </summary>
        public static List<Modelo.Configuracao.CodigoNomeModelo> ListaTipos = new List<Modelo.Configuracao.CodigoNomeModelo>()
        {
            new Modelo.Configuracao.CodigoNomeModelo("REV","Produto de Revenda - REV"),
            new Modelo.Configuracao.CodigoNomeModelo("MAP","Matéria Prima - MAP"),
            new Modelo.Configuracao.CodigoNomeModelo("PSA","Produto Semiacabado - PSA"),
            new Modelo.Configuracao.CodigoNomeModelo("PAC","Produto Acabado - PAC"),
            new Modelo.Configuracao.CodigoNomeModelo("CON","Material de Consumo - CON"),
            new Modelo.Configuracao.CodigoNomeModelo("SER","Serviço - SER"),
            new Modelo.Configuracao.CodigoNomeModelo("EMB","Emabalgem - EMB"),
            new Modelo.Configuracao.CodigoNomeModelo("IMO","Imobilizado - IMO"),
            new Modelo.Configuracao.CodigoNomeModelo("OUT","Outros - OUT")
        };
        /// <summary>
        /// Totalizer codes. In the T entries the four digits are the rate in hundredths of a
        /// percent, as the labels show: T0700 is 7% and T1800 is 18%.
        /// </summary>
        public static Tupla[] Totalizadores =
        {
            new Tupla("X","Indefinida"),
            new Tupla("F","Substituição Tributária"),
            new Tupla("I","Isento"),
            new Tupla("N","Não Incidência"),
            new Tupla("T0700","Tributado 7%"),
            new Tupla("T1200","Tributado 12%"),
            new Tupla("T1800","Tributado 18%"),
            new Tupla("T2500","Tributado 25%")
        };

        /// <summary>
        /// Codes for the S/N flag. IsencaoST defaults to "N", the second entry.
        /// </summary>
        public static Tupla[] Isencoes =
        {
           new Tupla("S","Isento"),
           new Tupla("N","Não Isento")
        };
        public String OrgaoFiscalizador { get; set; }

        public String FiliaisRestritasLista { get; set; }
        /// <summary>
        /// A public field rather than a property. Only the constructor derives it from
        /// FiliaisRestritasLista, so changing the list string later leaves this array as it was.
        /// </summary>
        public string[] FiliaisRestritas = null;

        public String CodServico { get; set; }
        public Int32 DiasValidade { get; set; }
        /// <summary>
        /// The initialiser and the constructor both set "SEMCOD" here, and the same holds for the
        /// properties down to CodCSTPISCOFINSSaida. Constructor bodies run after initialisers, so
        /// the constructor's values are the ones an instance starts with.
        /// </summary>
        public string CodTributacao { get; set; } = "SEMCOD";
        public string CodTributacaoPDV { get; set; } = "SEMCOD";
        public Decimal MVA { get; set; } = 0;
        public Decimal QPorEmbalagem { get; set; } = 1;
        public decimal CustoMedioImp { get; set; } = 0;
        public String NatRecPISCOFINS { get; set; }
        public String CodCest { get; set; } = "1708400";
        public String CodCSTPISCOFINSEntrada { get; set; } = "07";
        public String CodCSTPISCOFINSSaida { get; set; } = "07";

        public String Totalizador { get; set; }
        public String TotalizadorNome { get; set; }
        public String EsquemaLFCupom { get; set; }
        public String EsquemaLFCupomNome { get; set; }
        public String CodCSTICMSCupom { get; set; }
        public String CodCSTPISCupom { get; set; }
        public String CodCSTCOFINSCupom { get; set; }
        public Int32 ItemXML { get; set; }

        /// <summary>
        /// Child collections. The constructor creates every one, so a newly built Produto never has
        /// them null.
        /// </summary>
        public List<ProdutoImagem> Imagens { get; set; }
        public ProdutoSecundario Secundario { get; set; }
        public List<ProdutoSecundario> Secundarios { get; set; }
        public List<ProdutoFilial> ProdutosFiliais { get; set; }
        public List<ProdutoCCusto> ProdutosCCustos { get; set; }
        public List<PcpCQExameProduto> Exames { get; set; }
        public List<ProdutoComposicao> Componentes { get; set; }
        public List<ProdutoSimilar> Similares { get; set; }
        /// <summary>
        /// Sets all defaults in one place. For properties that also have initialisers, the
        /// assignments here win.
        /// </summary>
        public Produto()
        {
            Codigo = "";
            CodigoPrincipal = "";
            Nome = "";
            NomePrincipal = "";
            // NomeExtra starts as a single space, while the other name fields start empty.
            NomeExtra = " ";
            Unidade = "UNID";
            UnidadeNome = "UNID";
            UnidadePrincipal = "UNID";
            Custo = 0;
            CustoFilial = 0;
            UltPrecoEntrada = 0;
            CustoVenda = 0;
            // XCustoVenda and later XComissao start at 1, while the other cost and price amounts
            // start at 0.
            XCustoVenda = 1;
            CustoMedio = 0;
            CustoMedioFilial = 0;
            Saldo = 0;
            SaldoFilial = 0;
            SaldoTransito = 0;
            Minimo = 0;
            // Supplier and brand codes take Generico's values instead of empty strings. NomeMarca
            // gets the same Generico.Marca value as CodMarca.
            CodFornecedor = Generico.Fornecedor;
            FornecedorNome = "";
            PrazoEntrega = 30;
            CodMarca = Generico.Marca;
            NomeMarca = Generico.Marca;
            Grafico = "";
            Peso = 1;
            PesoBruto = 1;
            Volume = 1;
            PrecoVenda1 = 0;
            PrecoVenda2 = 0;
            PrecoVenda3 = 0;
            PrecoVenda4 = 0;
            PrecoUnitTab = 0;
            PrecoUnitTabMin = 0;
            // The tabulated price range starts at 0 to 999999999.
            PrecoUnitTabMax = 999999999;
            Categoria = new ProdutoCategoria();
            Tipo = "REV";
            TipoNome = "Revenda";
            GrupoPreco = new GrupoPreco();
            Natureza = "M";
            NaturezaNome = "Mercadoria";
            Estocavel = "S";
            Grade = "N";
            Serie = "N";
            Lote = "N";
            Pecas = "N";
            Pesavel = "N";
            WMS = "N";
            Guelta = "N";
            CurvaABC = "A";
            Status = "A";
            StatusNome = "Ativo";
            Texto = "";
            XComissao = 1;
            // Day and month are both 01, so the parse gives 1 January 1900 whether the current
            // culture reads day first or month first. .Date then drops the time part, which is
            // already midnight.
            DataUltVenda = DateTime.Parse("01-01-1900").Date;
            DataUltCompra = DateTime.Parse("01-01-1900").Date;
            Multiplo = 0;
            Markup = 0;
            DataUltPreco = DateTime.Parse("01-01-1900").Date;
            GTIN = "SEM GTIN";
            ExtIPI = "";
            IsencaoST = "N";
            OrigemFiscal = "0";
            OrgaoFiscalizador = "";
            FiliaisRestritasLista = "";
            // Splitting an empty string returns an array with one empty element. FiliaisRestritas
            // therefore starts as one empty string, not as an empty array.
            FiliaisRestritas = FiliaisRestritasLista.Split(',');
            CodServico = "";
            DiasValidade = 30;
            CodTributacao = "SEMCOD";
            CodTributacaoPDV = "SEMCOD";
            MVA = 0;
            QPorEmbalagem = 1;
            NatRecPISCOFINS = "";
            CodCest = "1708400";
            CodCSTPISCOFINSEntrada = "07";
            CodCSTPISCOFINSSaida = "07";
            CustoMedioImp = 0;
            NCM = new NCM();
            Totalizador = "";
            TotalizadorNome = "";
            EsquemaLFCupom = "";
            EsquemaLFCupomNome = "";
            CodCSTICMSCupom = "";
            CodCSTPISCupom = "";
            CodCSTCOFINSCupom = "";
            Imagens = new List<ProdutoImagem>();
            Secundario = new ProdutoSecundario();
            Secundarios = new List<ProdutoSecundario>();
            // Secundarios holds the very object stored in Secundario, so an edit made through
            // either reference is seen by both until one of them is replaced.
            Secundarios.Add(Secundario);
            ProdutosFiliais = new List<ProdutoFilial>();
            ProdutosCCustos = new List<ProdutoCCusto>();
            Exames = new List<PcpCQExameProduto>();
            Componentes = new List<ProdutoComposicao>();
            Similares = new List<ProdutoSimilar>();
        }
    }

    /// <summary>
    /// One tax rate rule: rate, MVA, base reductions, minimum and maximum values, CST codes and a
    /// validity window, along with scope lists for NCM, products, CEST, states and municipalities.
    /// </summary>
    public class ProdutoAliquota
    {
        public int Id { get; set; }
        public decimal Aliquota { get; set; } = 0;
        public string CodImposto { get; set; } = "ICMS";
        /// <summary>
        /// Each scope list defaults to "*". The lists are plain strings, and nothing here parses or
        /// matches them.
        /// </summary>
        public string NCNsLista { get; set; } = "*";
        public string ProdutosLista { get; set; } = "*";
        public string CestsLista { get; set; } = "*";
        public string EstadosOrigemLista { get; set; } = "*";
        public string EstadosDestinoLista { get; set; } = "*";
        public string MunicipiosOrigemLista { get; set; } = "*";
        public string MunicipiosDestinoLista { get; set; } = "*";
        public decimal MVA { get; set; } = 0;
        public string ModalidadeBC { get; set; } = "3";
        /// <summary>
        /// The default is read from Generico.Texto each time an instance is created.
        /// </summary>
        public string IdTexto { get; set; } = Generico.Texto;
        public string TextoTexto { get; set; } = "";
        public string CodCST { get; set; } = "";
        public string CodCSTEntrada { get; set; } = "";
        public string CodCSTSaida { get; set; } = "";
        public string CodCSTComST { get; set; } = "";
        public string CodCSTSemST { get; set; } = "";
        public decimal PercReducaoBase { get; set; } = 0;
        public decimal PercReducaoDestino { get; set; } = 0;
        public decimal AliquotaDestino { get; set; } = 0;
        public decimal Pauta { get; set; } = 0;
        public decimal VrMinimo { get; set; } = 0;
        public decimal VrMaximo { get; set; } = 99999999;
        public string FormaCalculo { get; set; } = "D";
        /// <summary>
        /// Typed as object, so the anonymous Id/Nome pairs can only be read through reflection,
        /// dynamic or serialization. FormasCalculoValidas holds the same Ids as plain strings.
        /// </summary>
        public static object FormasCalculo = new[] {
            new {Id="D", Nome = "Dentro" },
            new {Id="F", Nome = "Fora" }
        };
        public static String[] FormasCalculoValidas = new String[] { "D", "F" };
        public string ImpostoBase { get; set; } = "ICMS";
        public static object ImpostosBase = new[] {
            new {Id="ICMS", Nome = "ICMS" },
            new {Id="ICMR", Nome = "ST" },
            new {Id="DIFAL", Nome = "DIFAL" }
        };

        /// <summary>
        /// Both defaults are computed from DateTime.Now when each instance is created, giving a
        /// window from 15 years before to 15 years after that moment. Instances created at
        /// different times get different bounds.
        /// </summary>
        public System.DateTime DataVigenciaInicial { get; set; } = System.DateTime.Now.AddYears(-15);
        public System.DateTime DataVigenciaFinal { get; set; } = System.DateTime.Now.AddYears(15);
        /// <summary>
        /// ImpostosBaseValidos holds the same Ids as ImpostosBase, which shows "ICMR" under the
        /// name "ST".
        /// </summary>
        public static String[] ImpostosBaseValidos = new String[] { "ICMS", "ICMR", "DIFAL" };
        /// <summary>
        /// Six base modalities with Ids "0" to "5". ModalidadeBC defaults to "3", labelled "Valor
        /// da Operação".
        /// </summary>
        public static object ModalidadesBC = new[] {
            new {Nome = "Margem Valor Agregado", Id = "0"},
            new {Nome = "Pauta (Valor)", Id = "1"},
            new {Nome = "Preço Tabela Máximo (Valor)", Id = "2"},
            new {Nome = "Valor da Operação", Id = "3"},
            new {Nome = "Margem Valor Agregado", Id = "4"},
            new {Nome = "Pauta (Valor)", Id = "5"}
        };

        /// <summary>
        /// The same six Ids as ModalidadesBC, as plain strings.
        /// </summary>
        public static String[] ModalidadesBCValidos = new String[] { "0", "1", "2", "3", "4", "5" };

        public ProdutoAliquota()
        {
        }
    }

    /// <summary>
    /// Category record. Id, Nome, Grupo, Subgrupo and Familia all start as empty strings.
    /// </summary>
    public class ProdutoCategoria
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Grupo { get; set; } = "";
        public string Subgrupo { get; set; } = "";
        public string Familia { get; set; } = "";

        /// <summary>
        /// Trims both values before joining them. For Id " 01 " and Nome "Bebidas " the result is
        /// "Id: 01- Nome: Bebidas". If Id or Nome has been set to null, Trim throws
        /// NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return "Id: " + Id.Trim() + "- Nome: " + Nome.Trim();
        }
    }
    /// <summary>
    /// Balance and quantity of one product in one cost centre, plus display names. Saldo and
    /// Quantidade use explicit backing fields that start at 0.
    /// </summary>
    public class ProdutoCCusto
    {
        public string CodProduto { get; set; } = "";
        public string CodCCusto { get; set; } = "";
        decimal Saldo_ = 0;
        public Decimal Saldo
        {
            get { return Saldo_; }
            set { Saldo_ = value; }
        }
        decimal Quantidade_ = 0;
        public decimal Quantidade
        {
            get { return Quantidade_; }
            set { Quantidade_ = value; }
        }
        public String Fato { get; set; } = "";
        public String ProdutoNome { get; set; } = "";
        public String CCustoNome { get; set; } = "";
        public String FilialNome { get; set; } = "";
    }
    /// <summary>
    /// Secondary code for a product, of a kind listed in Tipos. It carries its own unit,
    /// proportion, price base, channel flags, dimensions and GTIN.
    /// </summary>
    public class ProdutoSecundario
    {
        public String CodigoSecundario { get; set; } = "";
        public String CodigoPrincipal { get; set; } = "";
        public String ProdutoNome { get; set; } = "";
        public String Nome { get; set; } = "";
        public String Unidade { get; set; } = "UNID";
        public String UnidadeNome { get; set; } = "Unidade";
        public String Tipo { get; set; } = "PRC";
        public String TipoNome { get; set; } = "Principal";
        /// <summary>
        /// Typed as object like the other anonymous tables, so TiposValidos holds the same three
        /// Ids as plain strings.
        /// </summary>
        public static object Tipos = new[] {
            new {Nome = "Principal", Id = "PRC"},
            new {Nome = "Outro Código", Id = "EMB"},
            new {Nome = "Código de Barras", Id = "BAR"},
        };
        public static String[] TiposValidos = new String[] { "PRC", "EMB", "BAR" };
        public String TipoProporcao { get; set; } = "F";
        public String TipoProporcaoNome { get; set; } = "Fixa";
        public static object TiposProporcoes = new[] {
            new {Nome = "Fixa", Id = "F"},
            new {Nome = "Variável", Id = "V"}
        };
        public static String[] TiposProporcoesValidos = new String[] { "F", "V" };
        /// <summary>
        /// Proporcao and ProporcaoPreco both default to 1, and Altura, Largura and Profundidade
        /// also default to 1.
        /// </summary>
        public Decimal Proporcao { get; set; } = 1;
        public String PrecoBase { get; set; } = "PV1";
        public String PrecoBaseNome { get; set; } = "Preço Venda 1";
        public static object PrecosBase = new[] {
            new {Nome = "Preço 1", Id = "PV1"},
            new {Nome = "Preço 2", Id = "PV2"},
            new {Nome = "Preço 3", Id = "PV3"},
            new {Nome = "Preço 4", Id = "PV4"},
            new {Nome = "Preço Entrada", Id = "PENT"},
            new {Nome = "Custo Médio", Id = "CMD"},
            new {Nome = "Custo", Id = "CST"}
        };
        public static String[] PrecosBaseValidos = new String[] {
            "PV1","PV2","PV3","PV4","PENT","CMD","CST" };
        public Decimal ProporcaoPreco { get; set; } = 1;
        public String CodGrade { get; set; } = "";
        public String VaiParaCupom { get; set; } = "S";
        public String VaiParaMobile { get; set; } = "S";
        public String VaiParaECommerce { get; set; } = "S";
        public Decimal Altura { get; set; } = 1;
        public Decimal Largura { get; set; } = 1;
        public Decimal Profundidade { get; set; } = 1;
        public String GTIN { get; set; } = "SEM GTIN";
        /// <summary>
        /// Builds a ProdutoSecundario from produto's code, name, unit, Grade and GTIN plus the
        /// option arguments. Each string default lists all choices separated by " | ". A caller who
        /// omits it, or passes null or empty, gets the first choice, so Converte(p) yields
        /// PrecoBase "PV1", Tipo "PRC" and TipoProporcao "F". produto's members are read without a
        /// null check, so a null produto throws.
        /// </summary>
        public static ProdutoSecundario Converte(Produto produto,
            string precoBase = "PV1 | PV2 | PV3 | PV4 | PENT | CMD | CST",
            string tipo = "PRC | EMB | GRD | BAR",
            decimal altura = 1m,
            decimal largura = 1m,
            decimal profundidade = 1m,
            int proporcao = 1,
            int proporcaoPreco = 1,
            string vaiParaCupom = "S",
            string vaiParaMobile = "S",
            string vaiParaECommerce = "S",
            string tipoProporcao = "F | V"
            )
        {
            // Only an exact match of the whole placeholder string is replaced; "PV2" or any other
            // value passes through unchanged.
            precoBase = string.IsNullOrEmpty(precoBase)
               || "PV1 | PV2 | PV3 | PV4 | PENT | CMD | CST" == precoBase
               ? "PV1" : precoBase;
            // Two placeholder spellings are recognised, one with ALT and one without. Either of
            // them, or an empty value, becomes "PRC"; any other value is kept as given.
            tipo = string.IsNullOrEmpty(tipo) || "PRC | ALT | EMB | GRD | BAR" == tipo
                || "PRC | EMB | GRD | BAR" == tipo ?
                "PRC" : tipo;
            // An empty value or the "F | V" placeholder becomes "F".
            tipoProporcao = string.IsNullOrEmpty(tipoProporcao) || "F | V" == tipoProporcao ?
                "F" : tipoProporcao;
            // CodigoSecundario and CodigoPrincipal both get produto.Codigo. Each ...Nome field
            // receives the same code as its partner, not the label from the tables. The int
            // proporcao values widen to decimal, and a null or empty GTIN becomes "SEM GTIN",
            // matching the property default.
            return new ProdutoSecundario()
            {
                CodigoSecundario = produto.Codigo,
                CodigoPrincipal = produto.Codigo,
                ProdutoNome = produto.Nome,
                Nome = produto.Nome,
                Unidade = produto.Unidade,
                UnidadeNome = produto.Unidade,
                Tipo = tipo,
                TipoNome = tipo,
                TipoProporcao = tipoProporcao,
                TipoProporcaoNome = tipoProporcao,
                Proporcao = proporcao,
                PrecoBase = precoBase,
                PrecoBaseNome = precoBase,
                ProporcaoPreco = proporcaoPreco,
                CodGrade = produto.Grade,
                VaiParaCupom = vaiParaCupom,
                VaiParaMobile = vaiParaMobile,
                VaiParaECommerce = vaiParaECommerce,
                Altura = altura,
                Largura = largura,
                Profundidade = profundidade,
                GTIN = string.IsNullOrEmpty(produto.GTIN) ? "SEM GTIN" : produto.GTIN,
                JaExiste = false
            };

        }
        /// <summary>
        /// Converte sets this explicitly to false, the same value as the default.
        /// </summary>
        public bool JaExiste { get; set; } = false;
        public ProdutoSecundario()
        {

        }
    }

    /// <summary>
    /// One composition line that links CodProduto to CodComponente, with Quantidade, Batelada,
    /// IndicePerda, CustoMedio, Valor and Saldo values.
    /// </summary>
    public class ProdutoComposicao
    {
        public string CodProduto { get; set; } = "";
        public string CodComponente { get; set; } = "";
        public string NomeComponente { get; set; } = "";
        public string Unidade { get; set; } = "UNID";
        decimal Quantidade_ = 0;
        public Decimal Quantidade
        {
            get { return Quantidade_; }
            set { Quantidade_ = value; }
        }

        /// <summary>
        /// Batelada starts at 1, while the other numeric values, held in backing fields, start at
        /// 0.
        /// </summary>
        public decimal Batelada { get; set; } = 1;
        decimal IndicePerda_ = 0;
        public Decimal IndicePerda
        {
            get { return IndicePerda_; }
            set { IndicePerda_ = value; }
        }

        decimal CustoMedio_ = 0;
        public Decimal CustoMedio
        {
            get { return CustoMedio_; }
            set { CustoMedio_ = value; }
        }

        decimal Valor_ = 0;
        public Decimal Valor
        {
            get { return Valor_; }
            set { Valor_ = value; }
        }

        decimal Saldo_ = 0;
        public Decimal Saldo
        {
            get { return Saldo_; }
            set { Saldo_ = value; }
        }

        public ProdutoComposicao()
        {

        }
    }
}
