/*
 * Holds one ApuracaoICMS row of eight properties and has no constructor, so strings start null and
 * decimals zero. Its property set is identical to ApuracaoIPIDAO's, and XMLReport emits one column
 * line per property.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Rpt.Fiscal.DAO {
    public class ApuracaoICMSDAO {
        public string Contabil { get; set; }
        public string Fiscal { get; set; }
        public decimal ValorContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal ImpostoCreditado { get; set; }
        public string CodigoFiscalIPI { get; set; }
        public decimal IsentasNaoTributadas { get; set; }
        public decimal Outras { get; set; }

        public string XMLReport() {
            // The output has eight lines separated by seven newlines.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }
    }
}
