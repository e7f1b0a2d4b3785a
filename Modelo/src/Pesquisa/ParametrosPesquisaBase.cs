/*
 * Ordering and paging settings that every search parameter class deriving from it inherits.
 */
namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaBase
    {
        public string Ordenacao { get; set; }

        public bool AtivaPaginacao { get; set; }

        public int PaginaAtual { get; set; }

        public int ItensPorPagina { get; set; }
    }
}
