using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// String de conexão, pode inicializar com uma string de conexão e então interpretar.
    /// </summary>    
    public class StringConexao
    {
        /// <summary>
        /// All four values start empty and change only through the constructor or the Define
        /// methods, so they are never null.
        /// </summary>
        public string Instancia { get; private set; } = "";
        public string Banco { get; private set; } = "";
        public string Usuario { get; private set; } = "";
        public string Senha { get; private set; } = "";

        public StringConexao() {
        }

        /// <summary>
        /// Analisa a string de conexão fornecida e define os campos
        /// </summary>
        public StringConexao(string stringConexao)
        {
            // A null argument throws here. Segments are split on ';', so their order in the text
            // does not matter.
            List<string> lista = stringConexao.Split(';').ToList();

            if (lista.Count == 0) return;
            
            // Keys match case-sensitively anywhere in a segment, the first match wins, and a
            // missing key leaves an empty string. "Data Source = srv01 " gives "srv01".
            this.Instancia = lista.FirstOrDefault(x => x.Contains("Data Source"))?.ToString()?.Split("=", 2)[1]?.Trim() ?? "";
            this.Banco = lista.FirstOrDefault(x => x.Contains("Initial Catalog"))?.ToString()?.Split("=", 2)[1]?.Trim() ?? "";
            this.Usuario = lista.FirstOrDefault(x => x.Contains("User ID"))?.ToString()?.Split("=", 2)[1]?.Trim() ?? "";
            this.Senha = lista.FirstOrDefault(x => x.Contains("Password"))?.ToString()?.Split("=", 2)[1]?.Trim() ?? "";
        }

        /// <summary>
        /// Define a instância do servidor do Banco de Dados SQL
        /// </summary>
        public void DefineInstancia(string instancia) => this.Instancia = instancia.Trim();

        /// <summary>
        /// Define o Banco de Dados SQL
        /// </summary>
        public void DefineBanco(string banco) => this.Banco = banco.Trim();

        /// <summary>
        /// Define o usuário de acesso ao Banco de Dados SQL
        /// </summary>
        public void DefineUsuario(string usuario) => this.Usuario = usuario.Trim();

        /// <summary>
        /// Define a senha do Banco de Dados SQL
        /// </summary>
        public void DefineSenha(string senha) => this.Senha = senha.Trim();

        
        /// <summary>
        /// Retorna a string de conexão completa para conectar a um Banco de Dados SQL
        /// </summary>
        public override string ToString()
        {
            // Uses the same key names the string constructor searches for, and always adds Persist
            // Security Info and MultipleActiveResultSets.
            return $"Data Source={this.Instancia};Initial Catalog={this.Banco};Persist Security Info=True;User ID={this.Usuario};Password={this.Senha};MultipleActiveResultSets=True";
        }

    }


}
