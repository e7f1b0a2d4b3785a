/*
 * Holds one note row for a panel: identifiers, emission date, number, order and carga ids, status,
 * party and operation names, value, key and progress fields. Every string starts as "" except Fato
 * "SAI", Evolucao "A" and EvolucaoNome "A Processar", so no string property starts null.
 */
namespace Modelo.Cadastro
{
    using System;

    public class NotaPainelNota
    {
        public int Id { get; set; } = 0;

        /// <summary>
        /// Set to today's local date at midnight, read separately for each new instance.
        /// </summary>
        public DateTime Emissao { get; set; } = DateTime.Now.Date;

        public string IdFilial { get; set; } = "";

        public string IdSerie { get; set; } = "";

        public int Numero { get; set; } = 0;

        public int IdPedido { get; set; } = 0;

        public string Status { get; set; } = "";

        public bool Inutilizadas { get; set; } = false;

        public string Fato { get; set; } = "SAI";

        public string IdCCusto { get; set; } = "";

        public string IdClifor { get; set; } = "";

        public string NomeClifor { get; set; } = "";

        public string IdVendedor { get; set; } = "";

        public string NomeVendedor { get; set; } = "";

        public string IdOperacao { get; set; } = "";

        public string NomeOperacao { get; set; } = "";

        public string IdEspecie { get; set; } = "";

        /// <summary>
        /// The only property without an initializer; as a decimal it starts at 0.
        /// </summary>
        public decimal Valor { get; set; }

        public string Chave { get; set; } = "";

        /// <summary>
        /// Evolucao and EvolucaoNome start as a matching pair, but nothing keeps them in step when
        /// either one is changed.
        /// </summary>
        public string Evolucao { get; set; } = "A";

        public string EvolucaoNome { get; set; } = "A Processar";

        public string Tic { get; set; } = "";

        public int IdCarga { get; set; } = 0;

        /// <summary>
        /// Has an empty body; all defaults come from the property initializers, which run before
        /// it.
        /// </summary>
        public NotaPainelNota()
        {
        }
    }
}
