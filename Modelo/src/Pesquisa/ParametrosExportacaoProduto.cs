using System.Collections.Generic;

namespace Modelo.Pesquisa
{
    /// <summary>
    /// Selects which products go to the mobile app, the online shop and consumer e-invoicing.
    /// Product types and statuses are matched against the codes in TiposAceitos and StatusAceitos.
    /// </summary>
    public class ParametrosExportacaoProduto
    {
        public List<string> TiposAceitos { get; set; }
        public List<string> StatusAceitos { get; set; }

        /// <summary>
        /// Nullable so that a caller can leave a destination unset. Only the parameterless
        /// constructor leaves these three flags null.
        /// </summary>
        public bool? ExportaParaMobile { get; set; }

        public bool? ExportaParaEcommerce { get; set; }
        public bool? ExportaParaNFCE { get; set; }

        /// <summary>
        /// Defaults to product types "REV" and "PAC" with status "A". The destination flags stay
        /// null here.
        /// </summary>
        public ParametrosExportacaoProduto()
        {
            TiposAceitos = new List<string>() { "REV", "PAC" };
            StatusAceitos = new List<string>() { "A" };
        }

        /// <summary>
        /// With every argument left out, all three destinations are true. A null list falls back to
        /// the same type and status codes as the parameterless constructor.
        /// </summary>
        public ParametrosExportacaoProduto(bool exportaParaMobile = true, bool exportaParaEcommerce = true, bool exportaParaNFCE = true,
                                            List<string> tipos = null, List<string> status = null)
        {
            TiposAceitos = tipos ?? new List<string>() { "REV", "PAC" };
            StatusAceitos = status ?? new List<string>() { "A" };
            ExportaParaMobile = exportaParaMobile;
            ExportaParaEcommerce = exportaParaEcommerce;
            ExportaParaNFCE = exportaParaNFCE;
        }

        /// <summary>
        /// Filtro de exportação de produtos a serem exportados para o app mobile
        /// <br/>
        /// Os filtros informados abaixo são opcionais, caso não informado serão utilizados os filtros definidos no construtor default
        /// <br/>
        /// Caso desejar ampliar o leque de pesquisa, altere este método individualmente para cada caso, ou utilize um construtor personalizado.
        /// <br/><br/>
        /// <br/>
        /// conteúdo do construtor default:
        /// <br/>
        /// ->exporta somente tipos "REV" e "PAC"
        /// <br/>
        /// ->exporta somente status "A"
        /// </summary>
        /// <param name="exportaParaMobile">Pesquisa Mobile</param>
        /// <param name="exportaParaEcommerce">Pesquisa Ecommerce</param>
        /// <param name="exportaParaNFCE">Pesquisa NFCE</param>
        /// <param name="tipos">Tipos de produto a serem exportados</param>
        /// <param name="status">Status de produto a serem exportados</param>
        public static ParametrosExportacaoProduto ExportacaoParaMobile(bool exportaParaMobile = true, bool exportaParaEcommerce = false, bool exportaParaNFCE = false,
                                            List<string> tipos = null, List<string> status = null)
        {
            // Both lists are set again right below, so the lists built by the parameterless
            // constructor are thrown away.
            var param = new ParametrosExportacaoProduto();

            param.TiposAceitos = tipos ?? new List<string>() { "REV", "PAC" };
            param.StatusAceitos = status ?? new List<string>() { "A" };
            param.ExportaParaMobile = exportaParaMobile;
            param.ExportaParaEcommerce = exportaParaEcommerce;
            param.ExportaParaNFCE = exportaParaNFCE;

            return param;
        }

        /// <summary>
        /// Filtro de exportação de produtos a serem exportados para o app ecommerce
        /// <br/>
        /// Os filtros informados abaixo são opcionais, caso não informado serão utilizados os filtros definidos no construtor default
        /// <br/>
        /// Caso desejar ampliar o leque de pesquisa, altere este método individualmente para cada caso, ou utilize um construtor personalizado.
        /// <br/><br/>
        /// <br/>
        /// conteúdo do construtor default:
        /// <br/>
        /// ->exporta somente tipos "REV" e "PAC"
        /// <br/>
        /// ->exporta somente status "A"
        /// </summary>
        /// <param name="exportaParaEcommerce">Pesquisa Ecommerce</param>
        /// <param name="exportaParaMobile">Pesquisa Mobile</param>
        /// <param name="exportaParaNFCE">Pesquisa NFCE</param>
        /// <param name="tipos">Tipos de produto a serem exportados</param>
        /// <param name="status">Status de produto a serem exportados</param>
        public static ParametrosExportacaoProduto ExportacaoParaEcommerce(bool exportaParaEcommerce = true, bool exportaParaMobile = false, bool exportaParaNFCE = false,
                                            List<string> tipos = null, List<string> status = null)
        {
            // Same as ExportacaoParaMobile, except that only the online shop flag defaults to
            // true.
            var param = new ParametrosExportacaoProduto();

            param.TiposAceitos = tipos ?? new List<string>() { "REV", "PAC" };
            param.StatusAceitos = status ?? new List<string>() { "A" };
            param.ExportaParaMobile = exportaParaMobile;
            param.ExportaParaEcommerce = exportaParaEcommerce;
            param.ExportaParaNFCE = exportaParaNFCE;

            return param;
        }

        /// <summary>
        /// Filtro de exportação de produtos a serem exportados para o app NFCE
        /// <br/>
        /// Os filtros informados abaixo são opcionais, caso não informado serão utilizados os filtros definidos no construtor default
        /// <br/>
        /// Caso desejar ampliar o leque de pesquisa, altere este método individualmente para cada caso, ou utilize um construtor personalizado.
        /// <br/><br/>
        /// <br/>
        /// conteúdo do construtor default:
        /// <br/>
        /// ->exporta somente tipos "REV" e "PAC"
        /// <br/>
        /// ->exporta somente status "A"
        /// </summary>
        /// <param name="exportaParaNFCE">Pesquisa NFCE</param>
        /// <param name="exportaParaMobile">Pesquisa Mobile</param>
        /// <param name="exportaParaEcommerce">Pesquisa Ecommerce</param>
        /// <param name="tipos">Tipos de produto a serem exportados</param>
        /// <param name="status">Status de produto a serem exportados</param>
        public static ParametrosExportacaoProduto ExportacaoParaNFCE(bool exportaParaNFCE = true, bool exportaParaMobile = false, bool exportaParaEcommerce = false,
                                            List<string> tipos = null, List<string> status = null)
        {
            // Same as ExportacaoParaMobile, except that only the e-invoicing flag defaults to
            // true.
            var param = new ParametrosExportacaoProduto();

            param.TiposAceitos = tipos ?? new List<string>() { "REV", "PAC" };
            param.StatusAceitos = status ?? new List<string>() { "A" };
            param.ExportaParaMobile = exportaParaMobile;
            param.ExportaParaEcommerce = exportaParaEcommerce;
            param.ExportaParaNFCE = exportaParaNFCE;

            return param;
        }

        /// <summary>
        /// Converte os filtros da pesquisa da aba de produtos para os parametros de exportação
        /// </summary>
        public static explicit operator ParametrosExportacaoProduto(ParametrosPesquisaProduto v)
        {
            var param = new ParametrosExportacaoProduto();


            List<string> listaStatusProdutos = new List<string>();
            // Checking both boxes gives ["A", "I"]. Checking neither gives an empty status list.
            if (v.MostrarAtivos) listaStatusProdutos.Add("A");
            if (v.MostrarInativos) listaStatusProdutos.Add("I");
            param.StatusAceitos = listaStatusProdutos;

            List<string> listaTipoProduto = new List<string>();
            if (v.MostrarProdutosRevenda) listaTipoProduto.Add("REV");
            if (v.MostrarProdutosAcabados) listaTipoProduto.Add("PAC");
            if (v.MostrarSemiAcabados) listaTipoProduto.Add("PSA");
            if (v.MostrarMateriasPrimas) listaTipoProduto.Add("MAP");
            if (v.MostrarEmbalagens) listaTipoProduto.Add("EMB");
            if (v.MostrarImobilizados) listaTipoProduto.Add("IMO");
            if (v.MostrarProdutosConsumo) listaTipoProduto.Add("CON");
            if (v.MostrarServicos) listaTipoProduto.Add("SER");
            if (v.MostrarOutros) listaTipoProduto.Add("OUT");
            param.TiposAceitos = listaTipoProduto;

            // The destination flags are copied straight from the product search with no defaults
            // applied.
            param.ExportaParaEcommerce = v.ExportaParaEcommerce;
            param.ExportaParaNFCE = v.ExportaParaNFCE;
            param.ExportaParaMobile = v.ExportaParaMobile;

            return param;
        }
    }
}
