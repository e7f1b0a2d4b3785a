using System;
using Newtonsoft.Json;
using Modelo._Util;
using System.Collections.Generic;
using System.Linq;
using Modelo._Util.Enums;

namespace Modelo.APIExternas.MercadoLivre.Produto
{
    /// <summary>
    /// Listing payload sent to the marketplace; JSON names come from the property names, so
    /// renaming a property changes the wire format.
    /// </summary>
    public class MercadoLivreProduto
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        public string Status { get; set; } //Estado da publicação. sell_status: ativo (active)/NÃO ativo (paused). Informação só serve para produtos VISUALIZAÇÃO
        public string Title { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MercadoLivreModeloIDValueName> Descriptions { get; set; } //Lista de descrições do produto. Status do atributo para o download. sell_status: active
        public List<string> Channels { get; set; } //Canais de publicação da publicação. Marketplace ou Mercado Shops.Informação não disponível para produtos de Download.
        public string Category_Id { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Always serialized as BRL; there is no setter, so every listing is priced in reais.
        /// </summary>
        public string Currency_Id
        {
            get
            {
                return "BRL";
            }
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Site_Id { get; set; }
        public int Available_Quantity { get; set; } //Estoque. sell_status: Para NÃO ativo (paused) o valor será 0 e para ativo (active) será maior que 0.
        public string Buying_Mode { get; set; } //Formas de vendas. Formas de vendas estão em: Buying_Mode_Enum. Informação não está disponível em produtos de Download.
        public string Condition { get; set; } //Condição do Produto. Condições do produto estão em: Condition_Enum. Informação é Novo para download e Usado (used)/Novo (new) para Produto de Visualização.
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Listing_Type_Id { get; set; } // lista de de tipos de anuncios. Valores são obtidos para o site Mercado Livre Brasil em: listing_types. informação não está não disponível em produtos de Download.
        public MercadoLivreFrete Shipping { get; set; } //Modos de frete aceitos. mode (modo frete de venda) A única informação os modos de frete que são aceitos em : me2 (Mercado Envios). free_shipping (Frete Grátis) true ou false.
        public List<MercadoLivreModeloIDValueName> Sale_Terms { get; set; } //Informações de venda. Para colocar a Garantia(Warranty) será feita em: WARRANTY_TYPE e WARRANTY_TIME
        public List<MercadoLivreImagem> Pictures { get; set; } //Quantidade de Fotos no listing_type. Quantidade depende do tipo do anúncio que o cliente escolheu(listing_type) e da categoria. Quantidade máxima pode ser obtidas em: max_pictures_per_item e max_pictures_per_item_var. Imagens mínimas ficam em sale_terms para publicação && price <= 80000
        public List<MercadoLivreModeloIDValueName> Attributes { get; set; }//Atributos do produto
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Domain_Id { get; set; }
        /// <summary>
        /// JsonIgnore keeps the category data out of the payload; it is only read locally for title
        /// length, picture count and catalog domain.
        /// </summary>
        [JsonIgnore, JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MercadoLivreCategoria DadosCategoria { get; set; }
        public MercadoLivreProduto()
        {
            this.Id = "";
            // Runs while Available_Quantity is still 0, so a new listing always starts as paused
            // until stock is set and DefinirComoAtivo is called again.
            this.DefinirComoAtivo();
            this.PublicarMarketplaceMercadoShops();
            this.Title = "";
            this.Category_Id = "";
            this.Price = 0.00M;
            this.Site_Id = "MLB"; //Brasil
            this.Buying_Mode = "buy_it_now";//Vendas: Compra já. Principal forma de venda dos listings públicos.
            this.Condition = "new";//Novo
            this.Available_Quantity = 0;
            this.Listing_Type_Id = MercadoLivreTiposAnuncios.Gratis; //Gratis.
            this.Shipping = new MercadoLivreFrete().MercadoLivre2(true, false);
            this.Sale_Terms = new List<MercadoLivreModeloIDValueName>();
            this.Pictures = new List<MercadoLivreImagem>();
            this.Attributes = new List<MercadoLivreModeloIDValueName>();
            this.Domain_Id = null;
        }
        /// <summary>
        /// Throws NullReferenceException if categoriaAPI is null, because Id is read without a
        /// check.
        /// </summary>
        public MercadoLivreProduto(MercadoLivreCategoria categoriaAPI)
        {
            this.DadosCategoria = categoriaAPI;
            // Called before Available_Quantity is assigned; the int default is 0, so the status is
            // paused here too.
            this.DefinirComoAtivo();
            this.PublicarMarketplaceMercadoShops();
            this.Title = "";
            this.Category_Id = categoriaAPI.Id;
            this.Price = 0.00M;
            this.Site_Id = "MLB"; //Brasil
            this.Buying_Mode = "buy_it_now";//Vendas: Compra já. Principal forma de venda dos listings públicos.
            this.Condition = "new";//Novo
            this.Available_Quantity = 0;
            this.Listing_Type_Id = MercadoLivreTiposAnuncios.Gratis; //Gratis.
            this.Shipping = new MercadoLivreFrete().MercadoLivre2(true, false);
            this.Sale_Terms = new List<MercadoLivreModeloIDValueName>();
            this.Pictures = new List<MercadoLivreImagem>();
            this.Attributes = new List<MercadoLivreModeloIDValueName>();
            this.Domain_Id = null;
        }
        /// <summary>
        /// Prefixing the title can push it past the limit, so ValidarTitulo runs afterwards to trim
        /// it again.
        /// </summary>
        public void ModoTeste()
        {
            this.Title = "Item de Teste – Por favor, NÃO OFERTAR! - " + this.Title;
            ValidarTitulo();
            Listing_Type_Id = MercadoLivreTiposAnuncios.Bronze;
        }
        /// <summary>
        /// Sets only the status and leaves stock alone, unlike DefinirComoPausado, which also
        /// zeroes the quantity.
        /// </summary>
        public void DefinirStatusProduto(EnumStatusAtivoInativo status)
            => Status = EnumStatusAtivoInativo.Ativo == status ? "active" : "paused";

        public void DefinirComoPausado()
        {
            Status = "paused";
            if (Available_Quantity > 0) { Available_Quantity = 0; }
        }
        /// <summary>
        /// Status follows stock: zero or negative quantity gives paused, anything above 0 gives
        /// active.
        /// </summary>
        public void DefinirComoAtivo()
        {
            if (0 >= Available_Quantity) { Status = "paused"; }
            else { Status = "active"; }
        }
        /// <summary>
        /// At least one channel is always set; with both flags false the Marketplace channel is
        /// used anyway.
        /// </summary>
        public void AdicionaCanaisVenda(bool marketplace, bool mercadoshops)
        {
            List<string> canais = new List<string>();
            if (marketplace) canais.Add(MercadoLivreCanaisPublicacao.Marketplace);
            if (mercadoshops) canais.Add(MercadoLivreCanaisPublicacao.MercadoShops);
            if (!marketplace && !mercadoshops) canais.Add(MercadoLivreCanaisPublicacao.Marketplace);
            this.Channels = canais;
        }
        /// <summary>
        /// Sets only the Marketplace channel, unlike PublicarMarketplaceMercadoShops, which assigns
        /// the full channel list from ListaCodigosCanais.
        /// </summary>
        public void PublicarMarketplace() { this.Channels = new List<string>() { MercadoLivreCanaisPublicacao.Marketplace }; }
        public void PublicarMercadoShops()
        {
            List<string> canais = new List<string>();
            canais.Add(MercadoLivreCanaisPublicacao.MercadoShops);
            this.Channels = canais;
        }
        public void PublicarMarketplaceMercadoShops() { this.Channels = MercadoLivreCanaisPublicacao.ListaCodigosCanais(); }
        public void AdicionaFreteME2(bool retiradaLocal = true, bool freteGratis = false) => this.Shipping = new MercadoLivreFrete().MercadoLivre2(retiradaLocal, freteGratis);
        /// <summary>
        /// Appends without removing earlier entries, so calling it twice repeats WARRANTY_TYPE and
        /// WARRANTY_TIME. Example: dias 90 gives "90 dias".
        /// </summary>
        public void AdicionaGarantia(string tipo = "Garantia do vendedor", int dias = 90)
            => Sale_Terms.AddRange(new List<MercadoLivreModeloIDValueName>()
                {
                    new MercadoLivreModeloIDValueName("WARRANTY_TYPE", tipo),
                    new MercadoLivreModeloIDValueName("WARRANTY_TIME", $"{dias} dias"),
                });
        public void AdicionaImagens(List<Configuracao.Imagem> listaImagens)
        {
            List<MercadoLivreImagem> listaMLImagens = new List<MercadoLivreImagem>() { };
            this.Pictures = listaMLImagens;
        }
        /// <summary>
        /// The same trimmed value is stored as both MANUFACTURER and BRAND. Null, empty or blank
        /// input adds nothing.
        /// </summary>
        public void AdicionaMarca(string marca)
        {
            if (Util.StringVaziaNulaEmBranco(marca)) { return; }
            Attributes.Add(new MercadoLivreModeloIDValueName("MANUFACTURER", marca.Trim()));
            Attributes.Add(new MercadoLivreModeloIDValueName("BRAND", marca.Trim()));
        }
        public void AdicionaModelo(string modelo)
        {
            if (Util.StringVaziaNulaEmBranco(modelo)) { return; }
            Attributes.Add(new MercadoLivreModeloIDValueName("MODEL", modelo.Trim()));
        }
        /// <summary>
        /// Domain_Id is set only when the category has a non-blank Catalog_Domain; in every other
        /// case it is cleared to null and left out of the JSON.
        /// </summary>
        public void AdicionaCatalogoCategoria()
        {
            if (this.DadosCategoria == null
                || Util.StringVaziaNulaEmBranco(this.DadosCategoria?.Settings?.Catalog_Domain))
                this.Domain_Id = null;
            else
                this.Domain_Id = this.DadosCategoria.Settings.Catalog_Domain;
        }
        public void AdicionaGTIN(string codigoGTIN)
        {
            if (Util.StringVaziaNulaEmBranco(codigoGTIN)) { return; }
            Attributes.Add(new MercadoLivreModeloIDValueName("GTIN", codigoGTIN.Trim()));
        }
        /// <summary>
        /// Appends without checking for an existing SELLER_SKU, so repeated calls add duplicate
        /// attributes.
        /// </summary>
        public void AdicionaSKU(string codigoProduto)
        {
            if (Util.StringVaziaNulaEmBranco(codigoProduto)) { return; }
            Attributes.Add(new MercadoLivreModeloIDValueName("SELLER_SKU", codigoProduto.Trim()));
        }
        public void ValidarCategoria()
        {
        }
        public void ValidarCanaisPublicacao()
        {
        }
        /// <summary>
        /// The title is trimmed before it is measured. Without category settings the limit is 60; a
        /// 75-character title keeps its first 60 characters.
        /// </summary>
        public void ValidarTitulo()
        {
            if (Util.StringVaziaNulaEmBranco(Title)) { return; }
            var max = this.DadosCategoria?.Settings?.Max_Title_Length ?? 60;
            Title = Title.Trim();
            if (Title.Length > max)
            {
                this.Title = this.Title.Substring(0, max);
            }
        }
        /// <summary>
        /// Uses banker's rounding, the default of Decimal.Round: 10.125 becomes 10.12 and 10.135
        /// becomes 10.14.
        /// </summary>
        public void ValidarPreco()
        {
            var arredondado = Decimal.Round(Price, 2);
            if (arredondado != Price) { Price = arredondado; }
        }
        /// <summary>
        /// Negative stock is clamped to 0 and the listing is paused, so it never goes out as active
        /// with no stock.
        /// </summary>
        public void ValidarEstoque()
        {
            if (0 >= Available_Quantity) { this.Available_Quantity = 0; this.DefinirComoPausado(); }
        }
        public void ValidarTipoAnuncio()
        {
            if (Util.StringVaziaNulaEmBranco(this.Listing_Type_Id)
                || (
                    -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Bronze)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Classico)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Diamante)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Gratis)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Ouro)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Prata)
                    && -1 == this.Listing_Type_Id.IndexOf(MercadoLivreTiposAnuncios.Premium))
                )
            { }
        }
        public void ValidarFrete() { }
        public void ValidarGarantia() { }
        /// <summary>
        /// Without category settings the limit is 6; with 8 pictures only the first 6 are kept, in
        /// their original order.
        /// </summary>
        public void ValidarImagens()
        {
            var max = this.DadosCategoria?.Settings?.Max_Pictures_Per_Item ?? 6;
            if (this.Pictures == null || 0 == this.Pictures.Count) { return; }
            else if (max < this.Pictures.Count)
            { this.Pictures = this.Pictures.Take(max).ToList(); }
        }
        public void ValidarMarca() { }
        /// <summary>
        /// The steps run in order and can change the object: title trimmed, price rounded, stock
        /// clamped, pictures cut, Domain_Id set and Site_Id forced to MLB. The result is always
        /// true.
        /// </summary>
        public bool Valida()
        {
            this.ValidarCanaisPublicacao();
            this.ValidarTitulo();
            this.ValidarCategoria();
            this.ValidarPreco();
            this.ValidarEstoque();
            this.ValidarTipoAnuncio();
            this.ValidarFrete();
            this.ValidarGarantia();
            this.ValidarImagens();
            this.ValidarMarca();
            this.AdicionaCatalogoCategoria();
            this.Site_Id = "MLB"; //Brasil
            return true; //Produto válido 
        }
    }
}
