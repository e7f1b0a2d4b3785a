/*
 * Holds one InventarioFiscal row of seven public properties and can describe its own shape as
 * report column definitions built by reflection; the constructor starts strings at "" and numbers
 * at zero, so no property is null.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Fiscal.DAO {
    public class InventarioFiscalDAO {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Unidade { get; set; }
        public string Ncm { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnit { get; set; }
        public decimal PrecoTotal { get; set; }

        public InventarioFiscalDAO() {
            this.Codigo = "";
            this.Nome = "";
            this.Unidade = "";
            this.Ncm = "";
            this.Quantidade = 0;
            this.PrecoUnit = 0;
            this.PrecoTotal = 0;
        }

        public string XMLReport() {
            // GetType() returns the runtime type, so a subclass's public properties would be
            // listed too; the reflection API does not promise declaration order.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }

    }
}
