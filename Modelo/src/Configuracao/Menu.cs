/*
 * Names a menu and holds its items; Itens is a plain field that stays null until it is assigned.
 */
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class Menu
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public List<MenuItem> Itens;

        #region Construtores
        public Menu() { }
        #endregion
    }
}
