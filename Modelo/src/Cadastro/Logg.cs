/*
 * Holds one log entry (number, user, edit time, table, record code, operation and complement)
 * alongside paired Inf/Sup values that start as wide defaults. Existe is not filled by the object
 * itself.
 */
using System;

namespace Modelo.Cadastro {
    public class Logg {
        public Decimal Numero { get; set; }
        public string Usuario { get; set; }
        public DateTime Edicao { get; set; }
        public string Tabela { get; set; }
        public string Codigo { get; set; }
        public string Operacao { get; set; }
        public string Complemento { get; set; }
        /// <summary>
        /// Este valor informa apenas a existência do registro.
        /// O mesmo não é informado pelo Objeto.
        /// Uma consulta deve ser feita para se obter o valor.
        /// </summary>
        public bool Existe { get; set; }
        public string UsuarioInf { get; set; }
        public string UsuarioSup { get; set; }
        /// <summary>
        /// DataInf and DataSup are computed by separate DateTime.Now calls. For example, built at
        /// 10:00 on day 10, DataInf is 10:00 on day 7 and DataSup is 10:00 on day 10.
        /// </summary>
        public DateTime DataInf { get; set; }
        public DateTime DataSup { get; set; }
        /// <summary>
        /// EdicaoInf and EdicaoSup are strings, while Edicao is a DateTime.
        /// </summary>
        public string EdicaoInf { get; set; }
        public string EdicaoSup { get; set; }
        public string TabelaInf { get; set; }
        public string TabelaSup { get; set; }
        public string OperacaoInf { get; set; }
        public string OperacaoSup { get; set; }

        /// <summary>
        /// Operacao defaults to "INCL", and every string Sup value starts as "z" with its Inf value
        /// as "".
        /// </summary>
        public Logg() {
            Numero = 0;
            Usuario = "";
            Edicao = DateTime.Now;
            Tabela = "";
            Codigo = "";
            Operacao = "INCL";
            Complemento = "";
            UsuarioInf = "";
            UsuarioSup = "z";
            DataInf = DateTime.Now.AddDays(-3);
            DataSup = DateTime.Now;
            EdicaoInf = "";
            EdicaoSup = "z";
            TabelaInf = "";
            TabelaSup = "z";
            OperacaoInf = "";
            OperacaoSup = "z";
        }
        /// <summary>
        /// Joins number, operation, table, edit time, user and complement with " - ". Edicao is
        /// formatted with the current culture's default DateTime format.
        /// </summary>
        public override string ToString() {
            return $"{Numero} - {Operacao} - {Tabela} - {Edicao} - {Usuario} - {Complemento}";
        }
    }
}
