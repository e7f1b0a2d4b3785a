/*
 * Holds one row of product, CST and NCM fields, base and tax values, note identification (SeqNota,
 * Serie, Numero, Data, Item), Fato and branch fields. There is no constructor, so strings start
 * null and Data starts at DateTime.MinValue. XMLReport emits one column definition per public
 * property.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Rpt.Fiscal.DAO {
    public class ApuracaoPISCOFINSDAO {
        public string Produto { get; set; }
        public string Descricao { get; set; }
        public string CST { get; set; }
        public string CSTNome { get; set; }
        public string NCM { get; set; }
        public decimal VrBase { get; set; }
        public decimal VrImposto { get; set; }
        public int SeqNota { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public DateTime Data { get; set; }
        public int Item { get; set; }
        public string Fato { get; set; }
        public string FilialCodigo { get; set; }
        public string FilialNome { get; set; }

        public string XMLReport() {
            // SeqNota, Numero and Item come out as System.Int32, and Data as System.DateTime.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }
    }
}
