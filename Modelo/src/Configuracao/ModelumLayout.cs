/*
 * Holds a layout's identity, origin and type codes with display names, its description and its
 * content text. The static constructor fills Tipos once, a map from type code to label.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.Configuracao
{
    public class ModelumLayout
    {
        public string Codigo { get; set; }        
        public string Nome { get; set; }
        public string Origem { get; set; }
        public string OrigemNome { get; set; }
        public string Tipo { get; set; }
        public string TipoNome { get; set; }
        public string Descricao { get; set; }
        public string Conteudo { get; set; }

        public static Dictionary<string, string> Tipos;

        public ModelumLayout()
        {
            Codigo = "";
            Nome = "";
            Origem = ""; OrigemNome = "";
            Tipo = ""; TipoNome = "";
            Descricao = "";

        }

        /// <summary>
        /// Codes are trimmed and a null code becomes empty; Conteudo is left null by every
        /// constructor.
        /// </summary>
        public ModelumLayout(string codigo)
        {
            Codigo = codigo?.Trim() ?? "";
            Nome = "";
            Origem = ""; OrigemNome = "";
            Tipo = ""; TipoNome = "";
            Descricao = "";
        }

        public ModelumLayout(string codigo, string tipo)
        {
            Codigo = codigo?.Trim() ?? "";
            Nome = "";
            Origem = ""; OrigemNome = "";
            Tipo = tipo?.Trim() ?? ""; TipoNome = "";
            Descricao = "";
        }

        /// <summary>
        /// Shows only the name and the description, each followed by its own line break.
        /// </summary>
        public override string ToString()
        {
            return $"Nome: {Nome} {Environment.NewLine}Descrição: {Descricao} {Environment.NewLine}";
        }

        /// <summary>
        /// Runs once before the type is first used and fills Tipos with F (Formulário) and L
        /// (Listagem), the codes that Modelum.TiposValidos accepts.
        /// </summary>
        static ModelumLayout()
        {
            Dictionary<string, string> tipos = new Dictionary<string, string>();
            tipos.Add("F", "Formulário");
            tipos.Add("L", "Listagem");
            ModelumLayout.Tipos = tipos;

        }
    }
}
