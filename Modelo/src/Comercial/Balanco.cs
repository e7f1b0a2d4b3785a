/*
 * Plain data holder whose only behaviour is its defaults: static code/description tables,
 * per-instance defaults taken when the object is built, and a constructor that fills in the two
 * CFOP codes.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Modelo.Comercial
{
    public class Balanco
    {
        /// <summary>
        /// Static arrays shared by every instance and replaceable by any caller; the defaults of
        /// Tipo and Status below are the first code of each array.
        /// </summary>
        public static Tupla[] Tiposs = new Tupla[] { new Tupla("N", "Normal"), new Tupla("X", "Expresso"), new Tupla("L", "Lote"), new Tupla("S", "Série"), new Tupla("T", "Terceiros"), new Tupla("G","Grade") };
        public static Tupla[] Statuss = new Tupla[] { new Tupla("A", "Aberto"), new Tupla("F", "Fechado") };
        public Int32 Numero { get; set; } = 0;
        public String Tipo { get; set; } = "N";
        /// <summary>
        /// Read from Comum once, when the object is constructed, so a later change there does not
        /// reach existing objects; CodCFusto is filled from Generico the same way.
        /// </summary>
        public String CodFilial { get; set; } = Comum.CodFilial;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public DateTime DataAplicacao { get; set; } = DateTime.Now.Date;
        public String Status { get; set; } = "A";
        public String CategoriaInicial { get; set; } = "";
        public String CategoriaFinal { get; set; } = "z";
        public String CategoriasLista { get; set; } = "*";
        public String Observacao { get; set; } = "";
        public String CodCCusto { get; set; } = Generico.CCusto;
        public Boolean Zerados { get; set; } = false;
        public Operacao OperacaoEntrada { get; set; } = new Operacao();
        public Operacao OperacaoSaida { get; set; } = new Operacao();
        public CFOP CFOPEntrada { get; set; } = new CFOP();
        public CFOP CFOPSaida { get; set; } = new CFOP();
        public List<ContagemItem> Itens = new List<ContagemItem>();
        public Balanco()
        {
            CFOPEntrada.Codigo = "1949";
            CFOPSaida.Codigo = "5949";
        }
    }
}
