/*
 * Describes a contract: the branch, client and cost center it belongs to, billing day, payment
 * condition, status and type, validity period and values. It also holds lists of items,
 * amendments, attachments and funds. The static Statuss table lists the valid status codes. Most
 * scalar fields have no initializer, while the object and list members start as new empty
 * instances.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class Contrato
    {
        /// <summary>
        /// The Status field holds one of these codes and StatusCompleto its text; nothing here
        /// keeps the two in step.
        /// </summary>
        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[]
        {
            new Cadastro.Tupla("A", "Ativo"),
            new Cadastro.Tupla("I", "Inativo"),
            new Cadastro.Tupla("C", "Cancelado")
        };

        public int Id { get; set; }
        /// <summary>
        /// Declared nullable but initialized to new empty objects, so a freshly created contract
        /// has non-null Filial, Cliente and CCusto.
        /// </summary>
        public Cadastro.Filial? Filial { get; set; } = new();
        public Cadastro.CliFor? Cliente { get; set; } = new();
        public Cadastro.CCusto? CCusto { get; set; } = new();
        /// <summary>
        /// No range is enforced on the billing day here.
        /// </summary>
        public int DiaFaturamento { get; set; }
        public DateTime UltimoFaturamento { get; set; }
        public string? CodCPG { get; set; }
        public string? CPGCompleta { get; set; }
        public string? Status { get; set; }
        public string? StatusCompleto { get; set; }
        public string? Tipo { get; set; }
        public string? TipoCompleto { get; set; }
        public string? CodNatureza { get; set; }
        public string? Texto { get; set; }
        public string? Numero { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataVigenciaInicial { get; set; }
        public DateTime DataVigenciaFinal { get; set; }
        private decimal _valor = 0;
        public decimal Valor { get => _valor; set => _valor = value; }
        private decimal _valorImplantacao = 0;
        public decimal ValorImplantacao { get => _valorImplantacao; set => _valorImplantacao = value; }
        public int Parcelas { get; set; }
        private decimal _valorParcela = 0;
        /// <summary>
        /// Stored independently; it is not computed from Valor and Parcelas.
        /// </summary>
        public decimal ValorParcela { get => _valorParcela; set => _valorParcela = value; }
        public DateTime DataCancelamento { get; set; }
        public string? Objeto { get; set; }

        /// <summary>
        /// Public fields that start empty and are filled when the contract is read.
        /// </summary>
        public List<ContratoItem>? Itens = new();
        public List<ContratoAditivo>? Aditivos = new();
        public List<ContratoAnexo>? Anexos = new();
        public List<ContratoVerbas>? Verbas = new();
    }
}
