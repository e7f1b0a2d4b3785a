/*
 * Describes an operator with a name, function, commission percentage, three dates and two list
 * strings. Id, Nome, Funcao and the list strings start as null, Existe as false and the dates as
 * DateTime.MinValue.
 */
using System;

namespace Modelo.Producao
{
   public class PcpOperador
    {
        public string Id { get; set; }
        public bool Existe { get; set; }
        public string Nome { get; set; }
        public string Funcao { get; set; }

        decimal fPercComissao = 0;
        public decimal PercComissao { get => fPercComissao; set => fPercComissao = value; }
        public DateTime DataInferior { get; set; }
        public DateTime DataSuperior { get; set; }
        public DateTime DataPosterior { get; set; }

        public string FiliaisLista { get; set; }
        public string CategoriasLista { get; set; }


    }
}
