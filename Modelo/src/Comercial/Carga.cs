/*
 * Represents a load: its date, route, transporter, status, position and type codes, and weight,
 * volume and value totals, plus lists of orders, order items and notes placed on it. Data defaults
 * to the current date without time, taken when each instance is created. The static Statuss and
 * Tipos tables pair each code with its display name, and the defaults Status "A" and Tipo "P"
 * match entries there.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.Comercial {
    public class Carga {
        public bool Existe { get; set; } = false;
        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public Rota Rota { get; set; } = new();
        public Cadastro.Transportadora Transportadora { get; set; } = new();
        public string Status { get; set; } = "A";
        public string Posicao { get; set; } = "ND";
        public string Tipo { get; set; } = "P";
        /// <summary>
        /// Mirrors the "P" entry of Tipos; assigning Tipo does not update this name.
        /// </summary>
        public string TipoNome { get; set; } = "Pedidos";
        public decimal Peso { get; set; } = decimal.Zero;
        public decimal Volume { get; set; } = decimal.Zero;
        public decimal Valor { get; set; } = decimal.Zero;

        /// <summary>
        /// Public fields initialized to empty lists, so they are not null unless a caller reassigns
        /// them.
        /// </summary>
        public List<Pedido> Pedidos = new();
        public List<CargaPedido> CargaPedidos = new();
        public List<CargaNota> CargaNotas = new();

        #region Construtores
        public Carga() { }

        public Carga(int id) {
            this.Id = id;
        }
        #endregion

        #region Variaveis Globais
        /// <summary>
        /// Static arrays shared by every Carga; they are public fields, so any caller can replace
        /// or edit them.
        /// </summary>
        public static Tupla[] Statuss = { new("A", "Aberto"), new("F", "Fechado") };
        public static Tupla[] Tipos = { new("P", "Pedidos"), new("N", "Notas") };
        #endregion

    }
}
