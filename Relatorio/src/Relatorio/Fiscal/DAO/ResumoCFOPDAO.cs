/*
 * Holds one summary row keyed by CFOP and CFOPNome, with its own ICMS and IPI amounts plus twelve
 * Total properties that pair a base with a tax for indexes 1 to 3. There is no constructor, so
 * strings stay null and decimals zero until filled. XMLReport lists every public property as a
 * report column definition.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Fiscal.DAO {
    public class ResumoCFOPDAO {
        public string CFOP { get; set; }
        public string CFOPNome { get; set; }
        public decimal ValorContabil { get; set; }
        public string CodigoFiscalICMS { get; set; }
        public decimal BaseCalculoICMS { get; set; }
        public decimal ImpostoCreditadoICMS { get; set; }
        public string CodigoFiscalIPI { get; set; }
        public decimal BaseCalculoIPI { get; set; }
        public decimal ImpostoCreditadoIPI { get; set; }
        public decimal TotalBaseCalculoICMS1 { get; set; }
        public decimal TotalImpostoCreditadoICMS1 { get; set; }
        public decimal TotalBaseCalculoICMS2 { get; set; }
        public decimal TotalImpostoCreditadoICMS2 { get; set; }
        public decimal TotalBaseCalculoICMS3 { get; set; }
        public decimal TotalImpostoCreditadoICMS3 { get; set; }
        public decimal TotalBaseCalculoIPI1 { get; set; }
        public decimal TotalImpostoCreditadoIPI1 { get; set; }
        public decimal TotalBaseCalculoIPI2 { get; set; }
        public decimal TotalImpostoCreditadoIPI2 { get; set; }
        public decimal TotalBaseCalculoIPI3 { get; set; }
        public decimal TotalImpostoCreditadoIPI3 { get; set; }

        public string XMLReport() {
            // A typical line reads <Column Name="TotalBaseCalculoICMS1" DataType="System.Decimal"
            // />; renaming any property renames its column.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }

    }
}
