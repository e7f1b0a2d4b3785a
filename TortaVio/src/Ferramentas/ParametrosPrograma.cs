using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Parâmetros passados na linha de comando, um texto só no formato de uma string de conexão:
    /// "Data Source=...;Initial Catalog=...;User ID=...;Password=...;Tela=FmProdutos;Usuario=...;Senha=...".
    /// Cada parte é opcional; a que falta fica vazia.
    /// </summary>
    public class ParametrosPrograma
    {
        /// <summary>
        /// A string de conexão montada pelas chaves de conexão, ou vazia quando "Data Source" não
        /// foi informado (o programa usa então a configuração).
        /// </summary>
        public string StringConexao { get; private set; } = "";
        public string Tela { get; private set; } = "";
        public string Usuario { get; private set; } = "";
        public string Senha { get; private set; } = "";

        public ParametrosPrograma(string linhaComando)
        {
            if (string.IsNullOrWhiteSpace(linhaComando)) return;

            List<string> lista = linhaComando.Split(';').ToList();

            this.Tela = Valor(lista, "Tela");
            this.Usuario = Valor(lista, "Usuario");
            this.Senha = Valor(lista, "Senha");

            var conexao = new Ferramentas.StringConexao(linhaComando);
            // Sem MultipleActiveResultSets, que Program.Main acrescenta (repetida, a chave derruba
            // a leitura de BancoStringConexao).
            if (conexao.Instancia != "")
                this.StringConexao = $"Data Source={conexao.Instancia};Initial Catalog={conexao.Banco};User ID={conexao.Usuario};Password={conexao.Senha}";
        }

        /// <summary>
        /// Valor da parte "chave=valor" cuja chave é exatamente a dada, ou vazio.
        /// </summary>
        private static string Valor(List<string> lista, string chave) =>
            lista.Select(x => x.Split('='))
                 .FirstOrDefault(x => x.Length > 1 && x[0].Trim() == chave)?[1].Trim() ?? "";
    }
}
