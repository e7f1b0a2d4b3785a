/*
 * Translates channel products between the nested CanalProduto model and a flat grid row.
 * Converte(CanalProduto) flattens Produto, Categoria and Marca into plain columns and derives the
 * Alterado flag and the displayed product code. Converte(CanalProdutoGrid) builds a fresh
 * CanalProduto from a row. AtualizaValoresCanalProduto writes a row's values onto an existing
 * CanalProduto in place. Converte(object) serves callers that hold a row typed as object.
 * CanalProdutoAdicionaGrid is a separate selectable row that describes a product by code, unit,
 * brand, category, NCM and GTIN.
 */
using Modelo._Util;
using System;

namespace Modelo.Comercial {
    public class CanalProdutoGrid {
        /// <summary>
        /// Converte(CanalProduto) sets this to true when the channel id is blank according to
        /// Util.StringVaziaNulaEmBranco or equals "0", and to false otherwise. Neither reverse
        /// conversion reads it.
        /// </summary>
        public bool Alterado { get; set; }
        public string IdCanal { get; set; }
        public Cadastro.Produto Produto { get; set; }
        /// <summary>
        /// Filled by Converte(CanalProduto) with the product's secondary code, falling back to
        /// Produto.Codigo when that secondary code is blank.
        /// </summary>
        public string IdProduto { get; set; }
        public string IdNoCanal { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Display text that joins the internal category code and name with " - ". For example,
        /// code "10" and name "Bebidas" give "10 - Bebidas". MarcaIdNomeSistema is built the same
        /// way from the brand.
        /// </summary>
        public string CategoriaIdNomeSistema { get; set; }
        public string CategoriaId { get; set; }
        public string CategoriaNome { get; set; }
        public string CategoriaIdNoCanal { get; set; }
        public string CategoriaNomeNoCanal { get; set; }
        public string MarcaIdNomeSistema { get; set; }
        public string MarcaId { get; set; }
        public string MarcaNome { get; set; }
        public string MarcaIdNoCanal { get; set; }
        public string MarcaNomeNoCanal { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public decimal SaldoInicial { get; set; }
        public decimal SaldoDisponivel { get; set; }
        public decimal SaldoMinimoAlerta { get; set; }
        public string Precificacao { get; set; }
        public string PrecificacaoNome { get; set; }
        public decimal PrecoReferencia { get; set; }
        public decimal PrecoDireto { get; set; }
        public decimal PrecoPromocao { get; set; }
        public DateTime InicioPromocao { get; set; }
        public DateTime FimPromocao { get; set; }
        public decimal Altura { get; set; }
        public decimal Largura { get; set; }
        public decimal Profundidade { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public string FlagImplantado { get; set; }
        public string FlagImplantadoNome { get; set; }

        /// <summary>
        /// Plain cast: a null argument yields null, and any object that is not a CanalProdutoGrid
        /// throws InvalidCastException.
        /// </summary>
        public static CanalProdutoGrid Converte(object produtoObj) {

            return (CanalProdutoGrid)produtoObj;
        }
        /// <summary>
        /// Returns null for a null input. A non-null input must have non-null Produto,
        /// Produto.Secundario, Categoria and Marca, because each is dereferenced without a check.
        /// </summary>
        public static CanalProdutoGrid Converte(CanalProduto canalProduto) {

            if (canalProduto == null) return null;

            return new() {
                Alterado = (!Util.StringVaziaNulaEmBranco(canalProduto.IdNoCanal) && canalProduto.IdNoCanal != "0") ? false : true,
                IdCanal = canalProduto.IdCanal,
                Produto = canalProduto.Produto,
                IdProduto = Util.StringVaziaNulaEmBranco(canalProduto.Produto.Secundario.CodigoSecundario) ? canalProduto.Produto.Codigo : canalProduto.Produto.Secundario.CodigoSecundario,
                IdNoCanal = canalProduto.IdNoCanal,
                Nome = canalProduto.Nome,
                Descricao = canalProduto.Descricao,
                CategoriaIdNomeSistema = canalProduto.Categoria.CategoriaInterna + " - " + canalProduto.Categoria.NomeCategoriaInterna,
                CategoriaId = canalProduto.Categoria.CategoriaInterna,
                CategoriaNome = canalProduto.Categoria.NomeCategoriaInterna,
                CategoriaIdNoCanal = canalProduto.Categoria.Id,
                CategoriaNomeNoCanal = canalProduto.Categoria.Nome,
                MarcaIdNomeSistema = canalProduto.Marca.MarcaInterna + " - " + canalProduto.Marca.NomeMarcaInterna,
                MarcaId = canalProduto.Marca.MarcaInterna,
                MarcaNome = canalProduto.Marca.NomeMarcaInterna,
                MarcaIdNoCanal = canalProduto.Marca.Id,
                MarcaNomeNoCanal = canalProduto.Marca.Nome,
                Status = canalProduto.Status,
                StatusNome = canalProduto.StatusNome,
                SaldoInicial = canalProduto.SaldoInicial,
                SaldoDisponivel = canalProduto.SaldoDisponivel,
                SaldoMinimoAlerta = canalProduto.SaldoMinimoAlerta,
                Precificacao = canalProduto.Precificacao,
                PrecificacaoNome = canalProduto.PrecificacaoNome,
                PrecoReferencia = canalProduto.PrecoReferencia,
                PrecoDireto = canalProduto.PrecoDireto,
                PrecoPromocao = canalProduto.PrecoPromocao,
                InicioPromocao = canalProduto.InicioPromocao,
                FimPromocao = canalProduto.FimPromocao,
                Altura = canalProduto.Altura,
                Largura = canalProduto.Largura,
                Profundidade = canalProduto.Profundidade,
                PesoLiquido = canalProduto.PesoLiquido,
                PesoBruto = canalProduto.PesoBruto,
                Volume = canalProduto.Volume,
                FlagImplantado = canalProduto.FlagImplantado,
                FlagImplantadoNome = canalProduto.FlagImplantadoNome,
            };
        }
        /// <summary>
        /// Creates a new CanalProduto instead of updating one. Categoria and Marca are rebuilt from
        /// the row's flat columns, so NomeCategoriaInterna and NomeMarcaInterna are not restored.
        /// Fields absent from this initializer, such as Altura, Largura, Profundidade and
        /// SaldoMinimoAlerta, keep whatever CanalProduto initializes them to.
        /// </summary>
        public static CanalProduto Converte(CanalProdutoGrid grid) {

            if (grid == null) return null;

            return new() {
                IdCanal = grid.IdCanal,
                Produto = grid.Produto,
                IdNoCanal = grid.IdNoCanal,
                Nome = grid.Nome,
                Descricao = grid.Descricao,
                Categoria = new() { IdCanal = grid.IdCanal, Id = grid.CategoriaIdNoCanal, Nome = grid.CategoriaNomeNoCanal, CategoriaInterna = grid.CategoriaId },
                Marca = new() { IdCanal = grid.IdCanal, Id = grid.MarcaIdNoCanal, Nome = grid.MarcaNomeNoCanal, MarcaInterna = grid.MarcaId },
                Status = grid.Status,
                StatusNome = grid.StatusNome,
                SaldoInicial = grid.SaldoInicial,
                SaldoDisponivel = grid.SaldoDisponivel,
                Precificacao = grid.Precificacao,
                PrecificacaoNome = grid.PrecificacaoNome,
                PrecoReferencia = grid.PrecoReferencia,
                PrecoDireto = grid.PrecoDireto,
                PrecoPromocao = grid.PrecoPromocao,
                InicioPromocao = grid.InicioPromocao,
                FimPromocao = grid.FimPromocao,
                PesoLiquido = grid.PesoLiquido,
                PesoBruto = grid.PesoBruto,
                Volume = grid.Volume,
                FlagImplantado = grid.FlagImplantado,
                FlagImplantadoNome = grid.FlagImplantadoNome,
            };
        }
        /// <summary>
        /// Mutates produtoCanal in place, and neither argument may be null. IdCanal, Produto,
        /// StatusNome and FlagImplantadoNome of the target are left as they were, whereas
        /// Converte(CanalProdutoGrid) sets all four on the object it builds.
        /// </summary>
        public static void AtualizaValoresCanalProduto(CanalProduto produtoCanal, CanalProdutoGrid produtoGrid) {

            produtoCanal.Nome = produtoGrid.Nome;
            produtoCanal.Descricao = produtoGrid.Descricao;
            produtoCanal.IdNoCanal = produtoGrid.IdNoCanal;
            // Categoria and Marca are replaced with new instances rather than edited, so any other
            // reference to the previous objects still sees their old values.
            produtoCanal.Categoria = new() { IdCanal = produtoGrid.IdCanal, Id = produtoGrid.CategoriaIdNoCanal, Nome = produtoGrid.CategoriaNomeNoCanal, CategoriaInterna = produtoGrid.CategoriaId };
            produtoCanal.Marca = new() { IdCanal = produtoGrid.IdCanal, Id = produtoGrid.MarcaIdNoCanal, Nome = produtoGrid.MarcaNomeNoCanal, MarcaInterna = produtoGrid.MarcaId };
            produtoCanal.Status = produtoGrid.Status;
            produtoCanal.SaldoInicial = produtoGrid.SaldoInicial;
            produtoCanal.SaldoDisponivel = produtoGrid.SaldoDisponivel;
            produtoCanal.Precificacao = produtoGrid.Precificacao;
            produtoCanal.PrecificacaoNome = produtoGrid.PrecificacaoNome;
            produtoCanal.PrecoReferencia = produtoGrid.PrecoReferencia;
            produtoCanal.PrecoDireto = produtoGrid.PrecoDireto;
            produtoCanal.PrecoPromocao = produtoGrid.PrecoPromocao;
            produtoCanal.InicioPromocao = produtoGrid.InicioPromocao;
            produtoCanal.FimPromocao = produtoGrid.FimPromocao;
            produtoCanal.PesoLiquido = produtoGrid.PesoLiquido;
            produtoCanal.PesoBruto = produtoGrid.PesoBruto;
            produtoCanal.Volume = produtoGrid.Volume;
            produtoCanal.FlagImplantado = produtoGrid.FlagImplantado;
        }
    }
    /// <summary>
    /// Selectable product row: Selecionado starts false, Proporcao starts at 1, and every string
    /// starts empty.
    /// </summary>
    public class CanalProdutoAdicionaGrid {
        public bool Selecionado { get; set; } = false;
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string NomeExtra { get; set; } = string.Empty;
        public string Unidade { get; set; } = string.Empty;
        public int Proporcao { get; set;} = 1;
        public string MarcaCodigo { get; set; } = string.Empty;
        public string MarcaNome { get; set; } = string.Empty;
        public string CategoriaCodigo { get; set; } = string.Empty;
        public string CategoriaNome { get; set; } = string.Empty;
        public string NCM { get; set; } = string.Empty;
        public string GTIN { get; set; } = string.Empty;
    }
}
