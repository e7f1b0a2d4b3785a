/*
 * Holds filter criteria, with many values given both as a single item and as a list string.
 * DataInferior and DataSuperior, and the two arrival-date fields, bound date ranges and are
 * DateTime.MinValue when not set. Zerados and Sinteticas are public fields, not properties.
 * Newtonsoft.Json includes public fields when serializing by default.
 */
using System;
using Newtonsoft.Json;
using Modelo.Cadastro;

using Modelo.Contabil;

namespace Modelo.Contabil
{
    public class ContSelecao
    {
        public bool Zerados;
        public bool Sinteticas;

        public string? PlanoLista { get; set; }
        public string? CodPlano { get; set; }
        public string? CodConta { get; set; }
        public string? ContaLista { get; set; }
        public string? IdsLista { get; set; }
        public string? FiliaisLista { get; set; }
        public string? CaixasLista { get; set; }
        public string? FatosLista { get; set; }
        public string? OperacoesLista { get; set; }
        public string? Nome { get; set; }
        public string? EssenciaLista { get; set; }
        public string? Essencia { get; set; }
        public string? TipoFechamentoLista { get; set; }
        public string? TipoFechamento { get; set; }
        public string? NaturezasLista { get; set; }
        public string? CodNatureza { get; set; }
        public string? EncerramentoLista { get; set; }
        public string? Encerramento { get; set; }
        public string? ModeloImpressao { get; set; }
        public DateTime DataInferior { get; set; }
        public DateTime DataSuperior { get; set; }
        public DateTime DataChegadaInferior { get; set; }
        public DateTime DataChegadaSuperior { get; set; }
    }
}
