/*
 * Holds one flat row of note, item, tax and client fields. Unlike LivroEntradaDAO it has no
 * constructor, so its strings start null and Entrada and Emissao, typed as DateTime, start at
 * DateTime.MinValue until set. XMLReport lists every public property as a report column
 * definition.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Fiscal.DAO {
    public class LivroSaidaDAO {
        public int SeqNota { get; set; }
        public DateTime Entrada { get; set; }
        public string Especie { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public DateTime Emissao { get; set; }
        public string Emitente { get; set; }
        public string Uf { get; set; }
        public decimal ValorNota { get; set; }
        public decimal ValorContabil { get; set; }
        public string Contabil { get; set; }
        public string Fiscal { get; set; }
        public string CFOP { get; set; }
        public string CFOPNome { get; set; }
        public string ICMSIPI { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal Aliquota { get; set; }
        public decimal ImpostoDebitado { get; set; }
        public decimal IsentasNaoTributadas { get; set; }
        public decimal Outras { get; set; }
        public string Observacoes { get; set; }
        public string NomeCli { get; set; }
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string EstadoCli { get; set; }
        public string EstadoCliNome { get; set; }

        public string XMLReport() {
            // Because Entrada and Emissao are DateTime here, their columns are declared as
            // System.DateTime, whereas LivroEntradaDAO declares the same names as System.String.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }
    }
}
