/*
 * Describes one amendment to a contract: dates, value, installment count, monthly value, status
 * and observation. The static Statuss table holds the valid status codes.
 */
using System;

namespace Modelo.Comercial
{
    public class ContratoAditivo
    {
        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[]
        {
            new Cadastro.Tupla("A", "Ativo"),
            new Cadastro.Tupla("I", "Inativo"),
            new Cadastro.Tupla("C", "Cancelado")
        };

        public string Id { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public DateTime DataVigenciaInicial { get; set; } = DateTime.Now.Date;
        public DateTime DataVigenciaFinal { get; set; } = DateTime.Now.Date;
        private decimal _valor = 0;
        public decimal Valor { get => _valor; set => _valor = value; }
        /// <summary>
        /// Defaults to 999999 rather than 0.
        /// </summary>
        public int Parcelas { get; set; } = 999999;
        private decimal _vrMensal = 0;
        /// <summary>
        /// Stored independently of Valor and Parcelas; nothing here derives one from the others.
        /// </summary>
        public decimal VrMensal { get => _vrMensal; set => _vrMensal = value; }
        /// <summary>
        /// New amendments start as "A", the Ativo entry in Statuss.
        /// </summary>
        public string? Status { get; set; } = "A";
        public string? Observacao { get; set; } = "";
    }
}
