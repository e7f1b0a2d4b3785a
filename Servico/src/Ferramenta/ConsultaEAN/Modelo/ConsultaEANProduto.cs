/*
 * Product returned by ConsultaEANServico, whose properties are filled from the API JSON through
 * Newtonsoft. DescricaoProduto is filled only by the full constructor, and Erro only by the
 * message constructor.
 */
using Servico.Ferramenta.ConsultaEAN.Modelo;
using System;
using System.Collections.Generic;

namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsultaEANProduto
    {
        public string Description { get; set; }
        public string DescricaoProduto { get; set; }
        public string GTIN { get; set; }
        public string Thumbnail { get; set; }
        public decimal? Width { get; set; }
        public decimal? Height { get; set; }
        public decimal? Length { get; set; }
        public decimal? Net_weight { get; set; }
        public decimal? Gross_weight { get; set; }
        public DateTime Created_at { get; set; }
        public DateTime Updated_at { get; set; }
        public string Price { get; set; }
        public decimal? Avg_price { get; set; }
        public decimal? Max_price { get; set; }
        public decimal? Min_price { get; set; }
        public List<ConsutaEANGTIN> Gtins { get; set; }
        public string Origin { get; set; }
        public string Barcode_image { get; set; }
        public ConsultaEANMarca Brand { get; set; }
        public ConsultaEANNCM NCM { get; set; }

        public string Erro { get; private set; }

        public ConsultaEANProduto() { }
        /// <summary>
        /// Trims nome, descricao and imagem, so a null in any of them throws. gtin is stored
        /// unchanged, and the NCM block is built from the three ncm arguments.
        /// </summary>
        public ConsultaEANProduto(string nome, string descricao, string gtin, string ncmCodigo, string ncmDescricao, string ncmDescricaoCompleta, string imagem)
        {
            Description = nome.Trim();
            DescricaoProduto = descricao.Trim();
            GTIN = gtin;
            NCM = new ConsultaEANNCM(ncmCodigo, ncmDescricao, ncmDescricaoCompleta);
            Thumbnail = imagem.Trim();
        }

        /// <summary>
        /// Error form returned for every failed lookup: only Erro is set, and all other properties
        /// keep their defaults.
        /// </summary>
        public ConsultaEANProduto(string mensagemErro)
        {
            Erro = mensagemErro;
        }
    }
}
