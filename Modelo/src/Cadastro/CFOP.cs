/*
 * Holds one CFOP record with its entry/exit, destination, stock and tax flags, plus static
 * code/label tables for the S/N and destination choices.
 */
using System;

namespace Modelo.Cadastro
{
    public class CFOP
    {
        /// <summary>
        /// Only Codigo has a default; every other string starts null and both validity dates start
        /// at DateTime.MinValue.
        /// </summary>
        public String Codigo { get; set; } = "";
        public String Nome { get; set; }
        public String NomeExtenso { get; set; }
        public String EntSai { get; set; }
        public String EntSaiNome { get; set; }
        public String Dentro { get; set; }
        public String Destinacao { get; set; }
        public String Estoque { get; set; }
        public String DestinacaoNome { get; set; }
        public String Descricao { get; set; }
        public String Aplicacao { get; set; }
        public DateTime DataVigenciaInicial { get; set; }
        public DateTime DataVigenciaFinal { get; set; }
        public String Bonificacao { get; set; }
        public String Consignacao { get; set; }
        public String MatTerceiros { get; set; }
        public String Tributavel { get; set; }
        public String CSTMandatoria { get; set; }
        public String ContraPartida { get; set; }

        /// <summary>
        /// Code/label pairs for Dentro; Estoques and Tributaveis below use the same S/N codes with
        /// Sim/Não labels.
        /// </summary>
        public static Tupla[] Dentros = new Tupla[]
		{
		  new Tupla("S", "Dentro"),
		  new Tupla("N", "Fora")
		};

        public static Tupla[] Estoques = new Tupla[]
		{
		  new Tupla("S", "Sim"),
		  new Tupla("N", "Não")
		};

        /// <summary>
        /// Codes for Destinacao; the matching label belongs in DestinacaoNome.
        /// </summary>
        public static Tupla[] DestinacoesT = new Tupla[]
		{
		  new Tupla("R", "Revenda"),
		  new Tupla("I", "Industrialização"),
		  new Tupla("C", "Consumo Próprio"),
		  new Tupla("A", "Ativo Fixo")
		};

        public static Tupla[] Tributaveis = new Tupla[]
		{
		    new Tupla("S", "Sim"),
		    new Tupla("N", "Não")
		};
    }
}
