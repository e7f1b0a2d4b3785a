/*
 * Holds credit rule data and links rules to payment conditions. RegraCredito carries an order, a
 * validity date, a blocking delay, three decimal values, a list of
 * Modelo.Cadastro.CondicaoPagamento and a set of criteria, each stored as a single value plus a
 * companion Lista string. RegraCreditoCPG is a separate record that pairs a rule code with a CPG
 * code. Neither class has initializers, so a new RegraCredito starts with null strings, a null
 * Condicoes list, DateTime.MinValue and zero numbers.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Configuracao
{
    public class RegraCredito
    {
        public string Codigo { get; set; }
        public int Ordem { get; set; }
        public string Nome { get; set; }
        public DateTime Validade { get; set; }
        public int AtrasoBloqueio { get; set; }
        public string Fato { get; set; }
        public string FatoLista { get; set; }
        public string Agente { get; set; }
        public string AgenteLista { get; set; }
        public string TipoNota { get; set; }
        public string TipoNotaLista { get; set; }
        public string CatCredito { get; set; }
        public string CatCreditoLista { get; set; }
        public string Usuario { get; set; }
        public string UsuarioLista { get; set; }
        public string Destinacao { get; set; }
        public string DestinacaoLista { get; set; }
        public string Filial { get; set; }
        public string FilialLista { get; set; }
        public string EstadoOrigem { get; set; }
        public string EstadoOrigemLista { get; set; }
        public string EstadoDestino { get; set; }
        public string EstadoDestinoLista { get; set; }
        public string Territorio { get; set; }
        public string TerritorioLista { get; set; }
        public string Operacao { get; set; }
        public string OperacaoLista { get; set; }
        public string Natureza { get; set; }
        public string NaturezaLista { get; set; }
        /// <summary>
        /// Valor and ValorI read and write these private fields through the properties at the end
        /// of the class, while ValorS is an ordinary auto-property; callers see no difference
        /// between them.
        /// </summary>
        private decimal ValorField;

        private decimal ValorIField;

        public decimal ValorS { get; set; }
        public string PerfilAgente { get; set; }
        public string PerfilAgenteLista { get; set; }
        /// <summary>
        /// Never created by this class, so code that reads Condicoes must handle null until a list
        /// is assigned.
        /// </summary>
        public List<Modelo.Cadastro.CondicaoPagamento> Condicoes { get; set; }

        public decimal Valor { get => ValorField; set => ValorField = value; }
        public decimal ValorI { get => ValorIField; set => ValorIField = value; }
    }

    public class RegraCreditoCPG
    {
        public string CodigoCPG { get; set; }
        public string CodigoRegraCredito { get; set; }

        public RegraCreditoCPG(string codigoRegraCredito, string codigoCPG)
        {
            this.CodigoRegraCredito = codigoRegraCredito;
            this.CodigoCPG = codigoCPG;
        }

        /// <summary>
        /// Arguments statically typed as object resolve to this overload and go through
        /// _Util.Util.ConverteParaString, while two string arguments pick the constructor above.
        /// Both overloads take the rule code first and the CPG code second, which is the reverse of
        /// the order the properties are declared in.
        /// </summary>
        public RegraCreditoCPG(object codigoRegraCredito, object codigoCPG)
        {
            this.CodigoRegraCredito = _Util.Util.ConverteParaString(codigoRegraCredito);
            this.CodigoCPG = _Util.Util.ConverteParaString(codigoCPG);
        }
    }
}
