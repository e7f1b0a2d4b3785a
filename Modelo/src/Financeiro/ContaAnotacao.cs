/*
 * Records one note in a Conta's history, holding before and after values for situation, motive,
 * due date and amount, along with the event code. The copying constructor fills a note from a
 * Conta's current state. The parameterless constructor leaves only the initializer defaults.
 * Eventos lists the event codes with their labels.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.Financeiro
{
    public class ContaAnotacao
    {
        public int Id { get; set; }
        public int IdConta { get; set; }
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string IdResponsavel { get; set; } = Comum.CodUsuario;
        public string IdEvento { get; set; } = "MANUAL";
        public string EventoNome { get; set; } = "Manual";
        public string Observacao { get; set; } = "";
        public string SituacaoAnterior { get; set; } = "A";
        public string SituacaoAtual { get; set; } = "A";
        public string MotivoAnterior { get; set; } = "A";
        public string MotivoAtual { get; set; } = "A";
        public DateTime DataVencimentoAnterior { get; set; } = DateTime.Now.Date;
        public DateTime DataVencimentoAtual { get; set; } = DateTime.Now.Date;
        public decimal ValorAnterior { get; set; } = 0;
        public decimal ValorAtual { get; set; } = 0;
        public CliFor Clifor { get; set; } = new CliFor();

        public ContaAnotacao()
        {
        }

        /// <summary>
        /// The Anterior and Atual fields both receive the Conta's current values, so a new note
        /// shows no change until the caller overwrites the Atual side. EventoNome is not set here
        /// and stays "Manual" whatever conta.Evento holds. A null conta throws
        /// NullReferenceException on the first member access.
        /// </summary>
        public ContaAnotacao(Conta conta)
        {
            Id = 0;
            IdConta = conta.Numero;
            Data = DateTime.Now.Date;
            IdResponsavel = Comum.CodUsuario;
            IdEvento = conta.Evento;
            Observacao = conta.Texto;
            SituacaoAnterior = conta.Situacao;
            SituacaoAtual = conta.Situacao;
            MotivoAnterior = conta.Motivo;
            MotivoAtual = conta.Motivo;
            DataVencimentoAnterior = conta.DataVencimento;
            DataVencimentoAtual = conta.DataVencimento;
            ValorAnterior = conta.Valor;
            ValorAtual = conta.Valor;
            Clifor = conta.Clifor;
        }


        /// <summary>
        /// Eventos includes MANUAL, which is the default of both Conta.Evento and IdEvento.
        /// </summary>
        public static Tupla[] Eventos = {
                    new ("MANUAL", "Manual"),
                    new ("RENEGOCIACAO", "Renegociação"),
                    new ("LIBERACAO", "Liberação"),
                    new ("RETORNO", "Retorno"),
                    new ("REMESSA", "Remessa"),
                    new ("ESTORNO", "Estorno"),
                    new ("RECEBIMENTO", "Recebimento"),
                    new ("PAGAMENTO", "Pagamento"),
                    new ("INCLUSAO", "Inclusão"),
                    new ("ALTERACAO", "Alteração"),
                    new ("EXCLUSAO", "Exclusão"),
                    new ("COBRANCA", "Cobrança"),
                    new ("CARTACOBRANCA", "Carta de Cobrança")
        };
    }

}
