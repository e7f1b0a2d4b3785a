using System;
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre.Produto
{
    /// <summary>
    /// Property names mirror the API's snake_case JSON keys. Newtonsoft.Json matches names ignoring
    /// case but not underscores, so renaming a property leaves it unset.
    /// </summary>
    public class MercadoLivreCategoria
    {
        // Identificação da Categoria
        public string Id { get; set; }
        public string Name { get; set; }

        // Detalhes adicionais da Categoria
        public string Picture { get; set; } // URL da imagem da categoria
        public string Permalink { get; set; } // URL permanente

        // Número total de itens nesta categoria
        public int Total_Items_In_This_Category { get; set; }

        // Caminho da Categoria (hierarquia completa)
        public List<MercadoLivreCategoria> Path_From_Root { get; set; }

        // Categorias filhas diretamente abaixo desta categoria
        public List<MercadoLivreCategoria> Children_Categories { get; set; }

        // Tipos de atributos
        public string Attribute_Types { get; set; } // E.g., "variations"

        // Definições da Categoria
        public MercadoLivreDefinicoes Settings { get; set; }

        // Configurações específicas por canal
        public List<MercadoLivreDefinicoesCanais> Channels_Settings { get; set; }

        // Metacategoria correspondente
        public string Meta_Categ_Id { get; set; }

        // Define se a categoria é atribuível
        public bool Attributable { get; set; }

        // Data de criação da categoria
        public DateTime Date_Created { get; set; }

        // Construtores
        public MercadoLivreCategoria() { }
        /// <summary>
        /// Only Id and Name are set here. The lists and Settings stay null, as they also do when
        /// the JSON omits them, so callers must check before use.
        /// </summary>
        public MercadoLivreCategoria(string id, string nome)
        {
            Id = id;
            Name = nome;
        }
    }
}
