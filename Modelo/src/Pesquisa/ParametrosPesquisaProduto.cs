/*
 * Collects product search filters on top of ParametrosPesquisaBase: switches for status, product
 * type, stock balance and price presence, nullable export flags, and ValorClausulaSQL conditions
 * for code, name, GTIN and other fields. Instance methods each rewrite one group of settings as a
 * whole, for example the entire Codigo condition or every type flag. Static factories build a new
 * instance and set Filial, the status pair and two type flags. The chained variants then set one
 * or all three export flags to true. Anything a factory does not mention keeps its declared
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaProduto : ParametrosPesquisaBase
    {
        /// <summary>
        /// The ten type flags start with only MostrarAlternativos, MostrarProdutosRevenda and
        /// MostrarProdutosAcabados true. FiltrarSomenteTiposProdutosVendaRevenda restores exactly
        /// this set.
        /// </summary>
        public bool MostrarAlternativos { get; set; } = true;
        public bool MostrarAtivos { get; set; } = true;
        public bool MostrarInativos { get; set; } = false;
        public bool MostrarProdutosRevenda { get; set; } = true;
        public bool MostrarMateriasPrimas { get; set; } = false;
        public bool MostrarSemiAcabados { get; set; } = false;
        public bool MostrarProdutosConsumo { get; set; } = false;
        public bool MostrarProdutosAcabados { get; set; } = true;
        public bool MostrarServicos { get; set; } = false;
        public bool MostrarEmbalagens { get; set; } = false;
        public bool MostrarImobilizados { get; set; } = false;
        public bool MostrarOutros { get; set; } = false;
        public bool OcultarSemPrecos { get; set; } = false;
        /// <summary>
        /// These have no initializer and the constructor leaves them alone, so they start as null.
        /// The factories only ever set them to true, never to false.
        /// </summary>
        public bool? ExportaParaMobile { get; set; }
        public bool? ExportaParaEcommerce { get; set; }
        public bool? ExportaParaNFCE { get; set; }
        public string TabelaPrecoCadastroProdutoVerificar { get; set; } = "";
        public string Filial { get; set; }
        /// <summary>
        /// All three balance switches start true.
        /// </summary>
        public bool MostrarSaldoNegativo { get; set; } = true;
        public bool MostrarSaldoZerado { get; set; } = true;
        public bool MostrarSaldoPositivo { get; set; } = true;

        /// <summary>
        /// Each condition starts as a default-constructed ValorClausulaSQL rather than null.
        /// LimparCodigoProduto restores Codigo to this same state.
        /// </summary>
        public ValorClausulaSQL Codigo { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL Nome { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL Categorias { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL Fornecedores { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL Marcas { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL Gtin { get; set; } = new ValorClausulaSQL();
        public ValorClausulaSQL SeqNota { get; set; } = new ValorClausulaSQL();

        /// <summary>
        /// This body runs after the base constructor, so these values replace whatever
        /// ParametrosPesquisaBase set. The result is no ordering, paging off, page 1 and 100 items
        /// per page.
        /// </summary>
        public ParametrosPesquisaProduto()
        {
            Ordenacao = "";
            AtivaPaginacao = false;
            PaginaAtual = 1;
            ItensPorPagina = 100;
        }

        /// <summary>
        /// Replaces the whole Codigo condition with one value and operator, Equals by default. Any
        /// earlier list or operator is discarded.
        /// </summary>
        public void InserirCodigoProduto(string codigoProduto, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            this.Codigo = new ValorClausulaSQL(codigoProduto, clausula);
        }

        /// <summary>
        /// The list overload defaults to the In operator and passes an empty string as the third
        /// constructor argument.
        /// </summary>
        public void InserirCodigoProduto(List<string> listaCodigosProduto, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.In)
        {
            this.Codigo = new ValorClausulaSQL(listaCodigosProduto, clausula, "");
        }

        public void LimparCodigoProduto()
        {
            this.Codigo = new ValorClausulaSQL();
        }

        /// <summary>
        /// Paging turns on only when the page is above zero, but the page and size are stored
        /// either way. For example, PaginacaoAtiva(0, 50) leaves AtivaPaginacao false, PaginaAtual
        /// 0 and ItensPorPagina 50.
        /// </summary>
        public void PaginacaoAtiva(int pagina, int itensPorPagina)
        {
            AtivaPaginacao = (pagina > 0);
            PaginaAtual = pagina;
            ItensPorPagina = itensPorPagina;
        }

        /// <summary>
        /// This resets to page 0 and 10 items, unlike the constructor's page 1 and 100 items. A
        /// disabled instance is therefore not the same as a fresh one.
        /// </summary>
        public void PaginacaoDesativa()
        {
            AtivaPaginacao = false;
            PaginaAtual = 0;
            ItensPorPagina = 10;
        }

        /// <summary>
        /// Each of these three methods sets both status flags, so the result does not depend on
        /// earlier calls.
        /// </summary>
        public void FiltrarSomenteInativos()
        {
            this.MostrarAtivos = false;
            this.MostrarInativos = true;
        }

        public void FiltrarSomenteAtivos()
        {
            this.MostrarAtivos = true;
            this.MostrarInativos = false;
        }

        public void FiltrarAtivosInativos()
        {
            this.MostrarAtivos = true;
            this.MostrarInativos = true;
        }

        /// <summary>
        /// Turns on MostrarAlternativos, MostrarMateriasPrimas and MostrarSemiAcabados and clears
        /// the other seven type flags. Any earlier type choice is overwritten.
        /// </summary>
        public void FiltrarSomenteTiposMateriasPrimas()
        {
            this.MostrarAlternativos = true;
            this.MostrarProdutosRevenda = false;
            this.MostrarMateriasPrimas = true;
            this.MostrarSemiAcabados = true;
            this.MostrarProdutosConsumo = false;
            this.MostrarProdutosAcabados = false;
            this.MostrarServicos = false;
            this.MostrarEmbalagens = false;
            this.MostrarImobilizados = false;
            this.MostrarOutros = false;
        }

        /// <summary>
        /// Turns on MostrarAlternativos, MostrarProdutosRevenda and MostrarProdutosAcabados and
        /// clears the rest. This matches the declared defaults of the ten type flags.
        /// </summary>
        public void FiltrarSomenteTiposProdutosVendaRevenda()
        {
            this.MostrarAlternativos = true;
            this.MostrarProdutosRevenda = true;
            this.MostrarMateriasPrimas = false;
            this.MostrarSemiAcabados = false;
            this.MostrarProdutosConsumo = false;
            this.MostrarProdutosAcabados = true;
            this.MostrarServicos = false;
            this.MostrarEmbalagens = false;
            this.MostrarImobilizados = false;
            this.MostrarOutros = false;
        }

        /// <summary>
        /// Turns on all ten type flags. The status, balance and price switches are left untouched.
        /// </summary>
        public void FiltrarTodosTiposProdutos()
        {
            this.MostrarAlternativos = true;
            this.MostrarProdutosRevenda = true;
            this.MostrarMateriasPrimas = true;
            this.MostrarSemiAcabados = true;
            this.MostrarProdutosConsumo = true;
            this.MostrarProdutosAcabados = true;
            this.MostrarServicos = true;
            this.MostrarEmbalagens = true;
            this.MostrarImobilizados = true;
            this.MostrarOutros = true;
        }

        /// <summary>
        /// Starts from FiltrarAtivosInativos, so both active and inactive products match.
        /// MostrarAlternativos is passed as false, unlike the property default of true.
        /// codigoFilial defaults to null here, so Filial can be null, while the other factories
        /// default it to an empty string.
        /// </summary>
        public static ParametrosPesquisaProduto FilrarPorCodigoProduto(string codigoProduto, string codigoFilial = null, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, true, true, false);
            parametros.Codigo = new ValorClausulaSQL(codigoProduto, clausula);

            return parametros;
        }

        /// <summary>
        /// Uses the same base as FilrarPorCodigoProduto, but the condition goes on Gtin and Codigo
        /// keeps its default.
        /// </summary>
        public static ParametrosPesquisaProduto FilrarPorGtinProduto(string codigoGTIN, string codigoFilial = null, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, true, true, false);
            parametros.Gtin = new ValorClausulaSQL(codigoGTIN, clausula);

            return parametros;
        }

        /// <summary>
        /// Works through FiltrarAtivosExportarTodasPlataformas. Besides setting Filial, the result
        /// keeps only active products and sets all three export flags to true.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarPorFilial(string codigoFilial)
        {
            return FiltrarAtivosExportarTodasPlataformas(codigoFilial, true, true, false);
        }

        /// <summary>
        /// The object initializer runs after the constructor, so these values override the declared
        /// defaults. Unlisted flags such as MostrarMateriasPrimas and the balance switches keep
        /// their defaults. The mostrarAlternativos parameter defaults to false, which overrides the
        /// property default of true.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarAtivos(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            return new ParametrosPesquisaProduto()
            {
                Filial = codigoFilial,

                MostrarAlternativos = mostrarAlternativos,

                MostrarAtivos = true,
                MostrarInativos = false,

                MostrarProdutosRevenda = produtosRevenda,
                MostrarProdutosAcabados = produtosAcabados,
            };
        }

        /// <summary>
        /// Each Mobile, NFCE and ECommerce factory wraps its base factory and sets one export flag
        /// to true. The other two export flags stay null.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarAtivosMobile(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaMobile = true;

            return parametros;
        }

        public static ParametrosPesquisaProduto FiltrarAtivosNFCE(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaNFCE = true;

            return parametros;
        }

        public static ParametrosPesquisaProduto FiltrarAtivosECommerce(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaEcommerce = true;
            return parametros;
        }

        /// <summary>
        /// Sets all three export flags on top of FiltrarAtivos.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarAtivosExportarTodasPlataformas(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaMobile = true;
            parametros.ExportaParaNFCE = true;
            parametros.ExportaParaEcommerce = true;
            return parametros;
        }

        /// <summary>
        /// Same as FiltrarAtivos but with the status pair reversed: inactive only.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarInativos(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            return new ParametrosPesquisaProduto()
            {
                Filial = codigoFilial,

                MostrarAlternativos = mostrarAlternativos,

                MostrarAtivos = false,
                MostrarInativos = true,

                MostrarProdutosRevenda = produtosRevenda,
                MostrarProdutosAcabados = produtosAcabados,
            };
        }

        /// <summary>
        /// Turns on both status flags. This is the base for FilrarPorCodigoProduto,
        /// FilrarPorGtinProduto and the four AtivosInativos variants below.
        /// </summary>
        public static ParametrosPesquisaProduto FiltrarAtivosInativos(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            return new ParametrosPesquisaProduto()
            {
                Filial = codigoFilial,

                MostrarAlternativos = mostrarAlternativos,

                MostrarAtivos = true,
                MostrarInativos = true,

                MostrarProdutosRevenda = produtosRevenda,
                MostrarProdutosAcabados = produtosAcabados,
            };
        }

        public static ParametrosPesquisaProduto FiltrarAtivosInativosMobile(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaMobile = true;

            return parametros;
        }

        public static ParametrosPesquisaProduto FiltrarAtivosInativosNFCE(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaNFCE = true;

            return parametros;
        }

        public static ParametrosPesquisaProduto FiltrarAtivosInativosECommerce(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaEcommerce = true;
            return parametros;
        }

        public static ParametrosPesquisaProduto FiltrarAtivosInativosTodasPlataformas(string codigoFilial = "", bool produtosRevenda = true, bool produtosAcabados = true, bool mostrarAlternativos = false)
        {
            ParametrosPesquisaProduto parametros = FiltrarAtivosInativos(codigoFilial, produtosRevenda, produtosAcabados, mostrarAlternativos);
            parametros.ExportaParaMobile = true;
            parametros.ExportaParaNFCE = true;
            parametros.ExportaParaEcommerce = true;
            return parametros;
        }
    }
}
