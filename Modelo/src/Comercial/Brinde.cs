/*
 * Property-only classes with defaults that carry point balances, point redemptions against a
 * product, extra point grants and the points configuration. None has behaviour, so callers fill
 * and read every value. Most properties start at 0, empty text or today's date, so a fresh
 * instance is never half-null; BrindeConfiguracao is the one exception.
 */
using System;

namespace Modelo.Comercial
{
    public class Brinde
    {
        /// <summary>
        /// Starts as a new Produto, so code reading Produto's members on a fresh Brinde does not
        /// hit a null.
        /// </summary>
        public Cadastro.Produto Produto { get; set; } = new Cadastro.Produto();
        public int Pontos { get; set; } = 0;
        public string Status { get; set; } = "A";
    }

    public class BrindePremio
    {
        public int Id { get; set; } = 0;
        public string CodClifor { get; set; } = "";
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public int PontosUtilizados { get; set; } = 0;
        /// <summary>
        /// DateTime.Now.Date is read when each instance is built and drops the time part, so two
        /// objects made on the same day compare equal whatever the hour.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public int SeqNota { get; set; } = 0;        
        public int Pontos { get; set; } = 0;
        public int PontosVenda { get; set; } = 0;
        public int PontosExtras { get; set; } = 0;
        public int PontosUsados { get; set; } = 0;
        public int PontosSaldo { get; set; } = 0;
    }

    public class BrindePontuacao
    {
        private decimal _valor = 0;
        public string CodClifor { get; set; } = "";
        public DateTime DataInicial { get; set; } = DateTime.Now.Date;
        public decimal Valor { get => _valor; set => _valor = value; }
        public int Pontos { get; set; } = 0;
        public int PontosUtilizados { get; set; } = 0;
        public int PontosSaldo { get; set; } = 0;
        public int PontosVendas { get; set; } = 0;
        public int PontosExtras { get; set; } = 0;
        public string CodProduto { get; set; } = "";
        public int PontosProduto { get; set; } = 0;
    }

    public class BrindePontoExtra
    {
        public int Id { get; set; } = 0;
        public string CodClifor { get; set; } = "";
        public string CodCliforDebitado { get; set; } = "";
        public string NomeCliforDebitado { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public int Pontos { get; set; } = 0;
        public string Observacao { get; set; } = "";
    }

    public class BrindeConfiguracao
    {
        /// <summary>
        /// Unlike the other classes, nothing here is initialised: the three list strings start as
        /// null and DataInicial as DateTime.MinValue, so readers must handle those cases.
        /// </summary>
        public int DiasExpiracao { get; set; }
        public DateTime DataInicial { get; set; }
        private decimal _valorPonto;
        public decimal ValorPonto { get => _valorPonto; set => _valorPonto = value; }
        public string OperacoesSomadasLista { get; set; }
        public string OperacoesSubtraidasLista { get; set; }
        public string PerfisLista{ get; set; }
    }
}
