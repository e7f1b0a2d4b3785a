/*
 * Keeps price table headings in an FmCadastroGrade grid. Each override is a thin call into
 * TabelaPrecoDAL that casts the grid's object to TabelaPreco, and the filter text is ignored when
 * loading and creating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Comercial
{
    /// <summary>
    /// Price tables (their heading: code, name, validity), kept with TabelaPrecoDAL.
    /// </summary>
    public class FmTabelasPrecos : FmCadastroGrade
    {
        public FmTabelasPrecos()
        {
            Name = "FmTabelasPrecos";
            Text = "Tabelas de Preços          [FmTabelasPrecos]";
        }

        /// <summary>
        /// GetTable is copied into a list, which gives the grid an IList.
        /// </summary>
        protected override IList Carregar(string filtro) => TabelaPrecoDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new TabelaPreco();
        protected override bool Existe(object item) => TabelaPrecoDAL.Existe(((TabelaPreco)item).Id);
        protected override string Incluir(object item) => TabelaPrecoDAL.Incluir((TabelaPreco)item);
        protected override string Alterar(object item) => TabelaPrecoDAL.Alterar((TabelaPreco)item);
        protected override string Excluir(object item) => TabelaPrecoDAL.Excluir((TabelaPreco)item);
        /// <summary>
        /// The table's Id is what the grid uses as the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((TabelaPreco)item).Id;
    }
}
