/*
 * Keeps contract types in an FmCadastroGrade grid. The list and the existence check come from
 * ContratoTipoDAL, while insert, update and delete run their own SQL on ContratosTipos through
 * Executar.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Comercial;
using Modelo.Configuracao;
using Persistencia.Comercial;
using TortaVio.Dialogos2;

namespace TortaVio.Comercial
{
    /// <summary>
    /// Contract types (ContratosTipos: Codigo, Denominacao). ContratoTipoDAL only reads them, so
    /// the three writes are made here.
    /// </summary>
    public class FmContratosTipos : FmCadastroGrade
    {
        public FmContratosTipos()
        {
            Name = "FmContratosTipos";
            Text = "Tipos de Contratos          [FmContratosTipos]";
        }

        /// <summary>
        /// The filter is ignored, so every type in the combo source is listed.
        /// </summary>
        protected override IList Carregar(string filtro)
        {
            List<ContratoTipo> lista = new List<ContratoTipo>();
            foreach (DataRow linha in ContratoTipoDAL.GetCombo().Tables[0].Rows)
            {
                string nome = linha["Nome"].ToString();
                // The combo's Nome carries the denomination followed by a bracketed part; the text
                // before the last " [" is kept, e.g. "Venda [01]" gives "Venda". Without " ["
                // LastIndexOf is -1, Max makes it 0, and the denomination is empty.
                lista.Add(new ContratoTipo { Codigo = linha["Codigo"].ToString(), Denominacao = nome.Substring(0, System.Math.Max(0, nome.LastIndexOf(" [")))});
            }
            return lista;
        }
        protected override object Novo(string filtro) => new ContratoTipo();
        protected override bool Existe(object item) => ContratoTipoDAL.Existe(((ContratoTipo)item).Codigo);
        protected override string Incluir(object item) => Executar("insert into ContratosTipos (Codigo, Denominacao) values (@Codigo, @Denominacao)", (ContratoTipo)item);
        protected override string Alterar(object item) => Executar("update ContratosTipos set Denominacao = @Denominacao where Codigo = @Codigo", (ContratoTipo)item);
        protected override string Excluir(object item) => Executar("delete from ContratosTipos where Codigo = @Codigo", (ContratoTipo)item);
        protected override string Codigo(object item) => ((ContratoTipo)item).Codigo;

        private static string Executar(string sql, ContratoTipo tipo)
        {
            // A blank code is refused before any connection is opened.
            if (string.IsNullOrWhiteSpace(tipo.Codigo)) return "Código do tipo inválido. ";
            using SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao);
            conexao.Open();
            using SqlCommand command = conexao.CreateCommand();
            command.CommandText = sql;
            command.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Denominacao", tipo.Denominacao ?? ""));
            command.ExecuteNonQuery();
            return "";
        }
    }
}
