/*
 * Holds the settings of an external sales channel and the maps between its catalogue ids and
 * internal codes, and builds the records shown or sent for it. Canal carries the connection
 * settings, the defaults applied to orders and customers, and child lists of mapped orders,
 * products, categories, brands, CPGs and carriers. CanalProduto.Converte reads Canal.Categorias,
 * Canal.Marcas and PercentualEstoque to turn an internal Produto into a channel product.
 * CanalCategoriaGrid.Converte flattens a category for a grid and flags whether the API still knows
 * it. The static Tupla arrays pair each stored code with its display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Comercial
{
    public class Canal
    {
        /// <summary>
        /// This static value is separate from the instance property
        /// UrlRedirecionamentoCodigoAutorizacao. That property gets its own literal default, so
        /// changing this field at run time does not change the default of new Canal objects.
        /// </summary>
        public static string urlRedirecionamentoCodigoAutorizacao = "https://authcode.example/download/authCode.html";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Status { get; set; } = "A";
        /// <summary>
        /// The default display names match the Statuss and Tipos pairs for "A" and "AMAZON", but
        /// nothing here keeps StatusNome or TipoNome in step when Status or Tipo is set later.
        /// </summary>
        public string StatusNome { get; set; } = "Ativo";
        public string Tipo { get; set; } = "AMAZON";
        public string TipoNome { get; set; } = "Amazon";
        public string FilialCodigo { get; set; } = "";
        public Cadastro.Filial Filial { get; set; } = new Cadastro.Filial();
        public Configuracao.RegraPreco RegraPreco { get; set; } = new Configuracao.RegraPreco();
        public Configuracao.RegraCredito RegraCredito { get; set; } = new Configuracao.RegraCredito();
        public Cadastro.Vendedor Vendedor { get; set; } = new Cadastro.Vendedor();
        public Cadastro.Natureza Natureza { get; set; } = new Cadastro.Natureza();
        public Configuracao.Operacao Operacao { get; set; } = new Configuracao.Operacao();
        public Cadastro.CCusto CCusto { get; set; } = new Cadastro.CCusto();
        public Configuracao.Origem Origem { get; set; } = new Configuracao.Origem();
        public string CliforCarteiraCodigo { get; set; } = string.Empty;
        public string CliforCategoriaCreditoCodigo { get; set; } = string.Empty;
        public string CliforGrupoPrecoCodigo { get; set; } = string.Empty;
        public string CliforGrupoImpostoCodigo { get; set; } = string.Empty;
        public string CliforTerritorioCodigo { get; set; } = string.Empty;
        public EnumFormatoTerritorioCliente CliforFormatoTerritorio { get; set; } = EnumFormatoTerritorioCliente.CodigoCanal;
        private decimal _percentualEstoque = 0;
        /// <summary>
        /// Read by CanalProduto.Converte, which passes it with the product's SaldoFilial to
        /// CalculaPorcentagem to get the SaldoInicial offered on the channel.
        /// </summary>
        public decimal PercentualEstoque { get => _percentualEstoque; set => _percentualEstoque = value; }
        public int DiasParaEntrega { get; set; } = 1;
        public string ExportaParaMobile { get; set; } = "S";
        public string ExportaParaEcommerce { get; set; } = "S";
        public string ExportaParaNfce { get; set; } = "S";
        public int RequisicoesPorMinuto { get; set; } = 90;
        public string FormatoRespostaAPI { get; set; } = "JSON";
        public string UrlAPI { get; set; } = "";
        public string UrlRedirecionamentoCodigoAutorizacao { get; set; } = "https://authcode.example/download/authCode.html";
        public string UsaConexaoSegura { get; set; } = "S";
        public string TokenChave { get; set; } = "";
        public string RefreshToken { get; set; } = "";
        public string CodigoAutorizacao { get; set; } = "";
        public string UsuarioKey { get; set; } = "";
        public string SenhaSecret { get; set; } = "";
        public string CodigoLoja { get; set; } = "";

        /// <summary>
        /// These lists start empty rather than null, because CanalProduto.Converte calls
        /// FirstOrDefault on Marcas and Categorias without a null check; assigning null here would
        /// make that call throw.
        /// </summary>
        public List<CanalPedido> Pedidos { get; set; } = new List<CanalPedido>();
        public List<CanalProduto> Produtos { get; set; } = new List<CanalProduto>();
        public List<CanalCategoria> Categorias { get; set; } = new List<CanalCategoria>();
        public List<CanalMarca> Marcas { get; set; } = new List<CanalMarca>();
        public List<CanalCPG> CPGs { get; set; } = new List<CanalCPG>();
        public List<CanalTransportadora> Transportadoras { get; set; } = new List<CanalTransportadora>();

        /// <summary>
        /// Maps the stored Status code to its display name; the first element of each pair is the
        /// value kept in Status.
        /// </summary>
        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("A","Ativo"),
                new Cadastro.Tupla ("I","Inativo")
            };
        /// <summary>
        /// Codes allowed in Tipo, each with the display name that belongs in TipoNome.
        /// </summary>
        public static Cadastro.Tupla[] Tipos = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("AMAZON","Amazon"),
                new Cadastro.Tupla ("PDV","PDV"),
                new Cadastro.Tupla ("LOJAVIRTUAL","Loja Virtual"),
                new Cadastro.Tupla ("MERCADOLIVRE","Mercado Livre"),
                new Cadastro.Tupla ("MOBILE","Mobile"),
                new Cadastro.Tupla ("NEOGRID","Neogrid"),                                             
                new Cadastro.Tupla ("SHOPEE","Shopee"),                                             
                new Cadastro.Tupla ("WAVE","Wave")                
            };
        public static Cadastro.Tupla[] Formatos = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("JSON","JSON"),
                new Cadastro.Tupla ("XML","XML")
            };
        public static Cadastro.Tupla[] Seguras = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("S","Sim"),
                new Cadastro.Tupla ("N","Não")
            };
    }

    public class CanalCategoria
    {
        public string IdCanal { get; set; } = "";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string CategoriaInterna { get; set; } = "";
        public string NomeCategoriaInterna { get; set; } = "";
    }

    public class CanalCategoriaGrid
    {
        public bool Alterado{ get; set; } = false;
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string CategoriaInterna { get; set; } = "";
        public string NomeCategoriaInterna { get; set; } = "";

        /// <summary>
        /// Returns null for a null category; otherwise it copies the four mapping fields and sets
        /// Alterado. The list is only searched, never changed.
        /// </summary>
        public static CanalCategoriaGrid Converte(CanalCategoria categoriaCanal, List<Configuracao.CodigoNomeModelo> listaCategoriasApi)
        {
            if (categoriaCanal == null) return null;

            CanalCategoriaGrid grid = new CanalCategoriaGrid();
            grid.Id = categoriaCanal.Id;
            grid.Nome = categoriaCanal.Nome;
            grid.CategoriaInterna = categoriaCanal.CategoriaInterna;
            grid.NomeCategoriaInterna = categoriaCanal.NomeCategoriaInterna;
            // Alterado is true when the API list is null or empty, and otherwise only when no
            // entry's Codigo equals Id using ordinal string equality. Example: with API codes "10"
            // and "20", Id "30" gives true and Id "10" gives false.
            grid.Alterado = listaCategoriasApi == null || listaCategoriasApi.Count == 0 ? true : listaCategoriasApi.FindIndex(x => x.Codigo == grid.Id) == -1;
            return grid;
        }
    }

    public class CanalMarca
    {
        public string IdCanal { get; set; } = "";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string MarcaInterna { get; set; } = "";
        public string NomeMarcaInterna { get; set; } = "";
    }

    public class CanalCPG
    {
        public string IdCanal { get; set; } = "";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string CPGInterna { get; set; } = "";
        public string NomeCPGInterna { get; set; } = "";        
    }

    public class CanalTransportadora
    {
        public string IdCanal { get; set; } = "";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string TransportadoraInterna { get; set; } = "";
        public string NomeTransportadoraInterna { get; set; } = "";
    }

    public class CanalPedido
    {
        public string IdCanal { get; set; } = "";
        public int IdPedido { get; set; } = 0;
        public string IdPedidoCanal { get; set; } = "";
        public Cadastro.Pedido Pedido { get; set; } = new Cadastro.Pedido();
    }

    public class CanalProduto
    {

        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("A","Ativo"),
                new Cadastro.Tupla ("I","Inativo")
            };
        public static Cadastro.Tupla[] Implantacoes = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("S","Implantado"),
                new Cadastro.Tupla ("N","Não Implantado")
            };
        public static Cadastro.Tupla[] Precificacoes = new Cadastro.Tupla[]{
                new Cadastro.Tupla ("R","Regra de Preço"),
                new Cadastro.Tupla ("D","Direto"),
                new Cadastro.Tupla ("P","Promoção")
            };

        /// <summary>
        /// Builds a new CanalProduto from an internal product. produto, produto.Categoria,
        /// produto.Secundario, canal, canal.Marcas and canal.Categorias are dereferenced without
        /// checks and must not be null. The two system lists may be null.
        /// </summary>
        public static CanalProduto Converte(Cadastro.Produto produto, Canal canal, List<Modelo.Configuracao.CodigoNomeModelo> listaMarcasSistema, List<Modelo.Configuracao.CodigoNomeModelo> listaCategoriasSistema)
        {
            List<CanalMarca> listaMarcas = canal.Marcas;
            List<CanalCategoria> listaCategorias = canal.Categorias;

            CanalProduto produtoCanal = new CanalProduto();
            // Looks up the channel category whose Id equals the product's internal category id,
            // taking the first match when there are duplicates.
            CanalCategoria cat = listaCategorias.FirstOrDefault(x => x.Id == produto.Categoria.Id);
            // No mapping exists, so a new category is made that maps the id onto itself. It is not
            // added to canal.Categorias, so each call without a mapping builds a fresh, unsaved
            // instance.
            if(cat == null)
            {
                cat = new CanalCategoria();
                cat.IdCanal = canal.Id;
                cat.Id = produto.Categoria.Id;
                // Uses the product's own category name unless it is blank. Otherwise it takes the
                // name from the system list, which gives null when the list is null or has no
                // matching code.
                cat.Nome = Modelo._Util.Util.StringVaziaNulaEmBranco(produto.Categoria.Nome) ? (listaCategoriasSistema == null ? null : listaCategoriasSistema.FirstOrDefault(x => x.Codigo == produto.Categoria.Id)?.Nome) : produto.Categoria.Nome;                
                cat.CategoriaInterna = produto.Categoria.Id;
            }
            CanalCategoria categoria = cat;
            CanalMarca mar = listaMarcas.FirstOrDefault(x => x.Id == produto.CodMarca);
            if (mar == null)
            {
                mar = new CanalMarca();
                mar.IdCanal = canal.Id;
                mar.Id = produto.CodMarca;
                // The name falls back to "" when the list is null or has no match, whereas the
                // category name above can stay null.
                mar.Nome = listaMarcasSistema?.FirstOrDefault(x => x.Codigo == produto.CodMarca)?.Nome ?? "";                
                mar.MarcaInterna = produto.CodMarca;
            }
            CanalMarca marca = mar;

            produtoCanal.IdCanal = canal.Id;
            // The secondary code wins whenever it is non-empty, so the channel identifies the
            // product by it rather than by the main Codigo.
            produtoCanal.IdProduto = String.IsNullOrEmpty(produto.Secundario.CodigoSecundario) ? produto.Codigo : produto.Secundario.CodigoSecundario;
            produtoCanal.Produto = produto;
            // IdNoCanal "0" together with FlagImplantado "N" marks a product that the channel has
            // not received yet.
            produtoCanal.IdNoCanal = "0";
            produtoCanal.Nome = produto.Nome;
            // Falls back to the product name when Texto is null, empty or white space, so
            // Descricao is only as empty as Nome.
            produtoCanal.Descricao = Modelo._Util.Util.StringVaziaNulaEmBranco(produto.Texto) ? produto.Nome : produto.Texto;
            produtoCanal.Categoria = categoria;
            produtoCanal.Marca = marca;
            produtoCanal.Status = "A";
            
            produtoCanal.StatusNome = "Ativo";
            // Only SaldoInicial is scaled by the channel's stock percentage; SaldoDisponivel below
            // keeps the full SaldoFilial.
            produtoCanal.SaldoInicial =
                Modelo._Util.Util.CalculaPorcentagem(produto.SaldoFilial, canal.PercentualEstoque);
            produtoCanal.SaldoDisponivel = produto.SaldoFilial;
            // Pricing starts in rule mode "R", yet PrecoDireto is still filled from PrecoUnitTab,
            // so switching to "D" starts from the table price. The reference and promotion prices
            // start at 0.
            produtoCanal.Precificacao = "R";
            produtoCanal.PrecificacaoNome = "Regra de Preço";
            produtoCanal.PrecoReferencia = 0;
            produtoCanal.PrecoDireto = produto.PrecoUnitTab;
            produtoCanal.PrecoPromocao = 0;
            // Both promotion dates use the utility's blank-date value, so no promotion period is
            // set.
            produtoCanal.InicioPromocao = Modelo._Util.Util.PadraoDataEmBrancoInf();
            produtoCanal.FimPromocao = Modelo._Util.Util.PadraoDataEmBrancoInf();
            // Weights and volume are multiplied by the secondary unit's Proporcao. Example: Peso
            // 0.5 with Proporcao 12 gives PesoLiquido 6. A Proporcao of 0 gives 0 for all three.
            produtoCanal.PesoLiquido = produto.Peso * produto.Secundario.Proporcao;
            produtoCanal.PesoBruto = produto.PesoBruto * produto.Secundario.Proporcao;
            produtoCanal.Volume = produto.Volume * produto.Secundario.Proporcao;
            produtoCanal.FlagImplantado = "N";
            produtoCanal.FlagImplantadoNome = "Não";            

            return produtoCanal;
        }
         
        /// <summary>
        /// These properties have no initialisers, so on a CanalProduto built without Converte the
        /// strings and references stay null until set.
        /// </summary>
        public string IdCanal { get; set; }
        public string IdProduto { get; set; }
        public Modelo.Cadastro.Produto Produto { get; set; }
        public string IdNoCanal { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public CanalCategoria Categoria { get; set; }
        public CanalMarca Marca { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        private decimal _saldoInicial;
        public decimal SaldoInicial { get => _saldoInicial; set => _saldoInicial = value; }
        private decimal _saldoDisponivel;
        public decimal SaldoDisponivel { get => _saldoDisponivel; set => _saldoDisponivel = value; }
        private decimal _saldoMinimoAlerta;
        public decimal SaldoMinimoAlerta { get => _saldoMinimoAlerta; set => _saldoMinimoAlerta = value; }
        public string Precificacao { get; set; }
        public string PrecificacaoNome { get; set; }
        private decimal _precoReferencia;
        public decimal PrecoReferencia { get => _precoReferencia; set => _precoReferencia = value; }
        private decimal _precoDireto;
        public decimal PrecoDireto { get => _precoDireto; set => _precoDireto = value; }
        private decimal _precoPromocao;
        public decimal PrecoPromocao { get => _precoPromocao; set => _precoPromocao = value; }
        public DateTime InicioPromocao { get; set; }
        public DateTime FimPromocao { get; set; }
        /// <summary>
        /// These dimensions are read from Produto.Secundario each time they are asked for, are 0
        /// when Produto or Secundario is null, and are not multiplied by Proporcao, unlike the
        /// weights.
        /// </summary>
        public decimal Altura { get => Produto?.Secundario?.Altura ?? 0; }
        public decimal Largura { get => Produto?.Secundario?.Largura ?? 0; }
        public decimal Profundidade { get => Produto?.Secundario?.Profundidade ?? 0; }
        private decimal _pesoLiquido;
        public decimal PesoLiquido { get => _pesoLiquido; set => _pesoLiquido = value; }
        private decimal _pesoBruto;
        public decimal PesoBruto { get => _pesoBruto; set => _pesoBruto = value; }
        private decimal _volume;
        public decimal Volume { get => _volume; set => _volume = value; }
        public string FlagImplantado { get; set; }
        public string FlagImplantadoNome { get; set; }
        /// <summary>
        /// True only when FlagImplantado is exactly "S"; null, "N" or lower-case "s" all give
        /// false.
        /// </summary>
        public bool Implantado { get => FlagImplantado == "S"; }
        

    }
}
