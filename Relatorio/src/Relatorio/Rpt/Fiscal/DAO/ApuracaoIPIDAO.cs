/*
 * Holds one ApuracaoIPI row whose eight properties share names and types with ApuracaoICMSDAO, so
 * both emit the same set of column definitions.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Rpt.Fiscal.DAO {
    public class ApuracaoIPIDAO {
        public string Contabil { get; set; }
        public string Fiscal { get; set; }
        public decimal ValorContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal ImpostoCreditado { get; set; }
        public string CodigoFiscalIPI { get; set; }
        public decimal IsentasNaoTributadas { get; set; }
        public decimal Outras { get; set; }

        public string XMLReport() {
            // Strings start null because no constructor sets them, but that affects only row data,
            // not the column list produced here.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }
    }
}
