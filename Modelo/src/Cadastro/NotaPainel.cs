/*
 * Holds a set of selection values for notes. Several of them are single strings named as lists,
 * alongside an emission date and its lower and upper bounds, an Inutilizadas flag, a status and a
 * carga id. There are no initializers, so strings start null and dates at DateTime.MinValue.
 */
namespace Modelo.Cadastro
{
    using System;

    public class NotaPainel
    {
        public string? IdsLista { get; set; }

        public DateTime Emissao { get; set; }

        /// <summary>
        /// EmissaoInf and EmissaoSup are stored independently; nothing here checks that the lower
        /// value precedes the upper.
        /// </summary>
        public DateTime EmissaoInf { get; set; }

        public DateTime EmissaoSup { get; set; }

        public string? FiliaisLista { get; set; }

        public string? SeriesLista { get; set; }

        public string? NumerosLista { get; set; }

        public string? PedidosLista { get; set; }

        public string? StatusLista { get; set; }

        public bool Inutilizadas { get; set; }

        public string? FatosLista { get; set; }

        public string? CCustosLista { get; set; }

        public string? CliforsLista { get; set; }

        public string? VendedoresLista { get; set; }

        public string? OperacoesLista { get; set; }

        public string? Status { get; set; }

        public int idCarga { get; set; }
    }
}
