/*
 * Carries one flat row of note data, item tax figures and client identification as public
 * properties. The constructor sets every string to empty, every number to zero and FimDeNota to
 * "N". XMLReport turns the property list into one column definition per line, so adding, removing
 * or renaming a property changes the emitted columns.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Relatorio.Fiscal.DAO {
    public class LivroEntradaDAO {
        // Dados da Nota
        public int SeqNota { get; set; }
        public string Entrada { get; set; }
        public string Especie { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public string Emissao { get; set; }
        public string Emitente { get; set; }
        public string Uf { get; set; }
        public decimal ValorContabil { get; set; }
        public string Contabil { get; set; }
        public string Fiscal { get; set; }
        // Dados do item
        public string CFOP { get; set; }
        public string CodigoFiscalICMS { get; set; }
        public decimal BaseCalculoICMS { get; set; }
        public decimal AliquotaICMS { get; set; }
        public decimal ImpostoCreditadoICMS { get; set; }
        public string CodigoFiscalIPI { get; set; }
        public decimal BaseCalculoIPI { get; set; }
        public decimal AliquotaIPI { get; set; }
        public decimal ImpostoCreditadoIPI { get; set; }
        public string Observacoes { get; set; }
        // Dados de identificacao do cliente
        public string NomeCli { get; set; }
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string EstadoCli { get; set; }
        public string FimDeNota { get; set; }

        /// <summary>
        /// Starting every string at "" means a caller reading any text property of a fresh instance
        /// never gets null.
        /// </summary>
        public LivroEntradaDAO() {
            this.SeqNota = 0;
            this.Entrada = "";
            this.Especie = "";
            this.Serie = "";
            this.Numero = 0;
            this.Emissao = "";
            this.Emitente = "";
            this.Uf = "";
            this.ValorContabil = 0;
            this.Contabil = "";
            this.Fiscal = "";
            this.CFOP = "";
            this.CodigoFiscalICMS = "";
            this.BaseCalculoICMS = 0;
            this.AliquotaICMS = 0;
            this.ImpostoCreditadoICMS = 0;
            this.CodigoFiscalIPI = "";
            this.BaseCalculoIPI = 0;
            this.AliquotaIPI = 0;
            this.ImpostoCreditadoIPI = 0;
            this.Observacoes = "";
            this.NomeCli = "";
            this.CNPJ = "";
            this.IE = "";
            this.EstadoCli = "";
            // FimDeNota is the one string seeded with a non-empty default, "N"; callers wanting
            // another value must set it.
            this.FimDeNota = "N";
        }

        public string XMLReport() {
            // For this class the SeqNota line is <Column Name="SeqNota" DataType="System.Int32"
            // />, and a decimal such as ValorContabil yields DataType="System.Decimal"; lines are
            // joined with Environment.NewLine and no newline follows the last one.
            var props = GetType().GetProperties();
            // e = element (linq). Retorna uma linha para cada propriedade em forma de funcao lambda
            var join = String.Join(Environment.NewLine, props.Select(
                e => $"<Column Name=\"{e.Name}\" DataType=\"{e.PropertyType.FullName}\" />"));
            return join;
        }
    }
}
