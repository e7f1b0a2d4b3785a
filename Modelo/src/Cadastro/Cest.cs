using System;
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    /// <summary>
    /// NCM is a public field, not a property.
    /// </summary>
    public class Cest
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public DateTime Validade { get; set; }
        public List<NCM> NCM = new List<NCM>();
    }
}
