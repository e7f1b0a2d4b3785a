using Modelo.Cadastro;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Modelo.Configuracao
{
    /// <summary>
    /// Settings for a generic input or confirmation dialog.
    /// </summary>
    public class Box
    {
        // Nome da tela
        public string NomeTela { get; set; } = "Informe...";

        // Mensagem de cabeçalho ex: Por favor informe a nova razão social.
        // Mensagem de cabeçalho: "Este processo fará a remarcação CMV para o período informado"
        public string? Mensagem { get; set; } = "Por favor, informe um valor abaixo...";

        // Valor informado pelo sistema
        // Pode ser Observacao, cpf, valor de desconto, etc.
        public string? Valor { get; set; } = "";

        // Limite de caracteres ex: observacao 100 caracteres
        public int LimiteCaracteres { get; set; } = 1000;

        // Texto botão confirmar
        public string? TextoBotaoConfirmar { get; set; } = "Sim";
        public string? TextoBotaoRecusar { get; set; } = "Fechar";

        /// <summary>
        /// Starts false, meaning the dialog has not been confirmed yet.
        /// </summary>
        public bool Confirmacao { get; set; } = false;
    }
}
