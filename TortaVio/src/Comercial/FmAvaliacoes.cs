/*
 * Binds the shared grid-editing screen to supplier evaluations. Each override casts the row object
 * to Avaliacao and passes it to AvaliacaoDAL. The filter value is the supplier code, used both to
 * load rows and to create new ones.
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
    /// Supplier evaluations of one supplier (Avaliacoes), kept with AvaliacaoDAL.
    /// </summary>
    public class FmAvaliacoes : FmCadastroGrade
    {
        public FmAvaliacoes()
        {
            Name = "FmAvaliacoes";
            Text = "Avaliações          [FmAvaliacoes]";
        }

        protected override string Filtro => "Fornecedor";
        protected override IList Carregar(string filtro) => AvaliacaoDAL.GetTable(filtro).ToList();
        /// <summary>
        /// A new row starts already tied to the filtered supplier, so it belongs with the rows
        /// Carregar returned for that filter.
        /// </summary>
        protected override object Novo(string filtro) => new Avaliacao { CodFornecedor = filtro };
        /// <summary>
        /// Rows are identified by Seq, both in the existence check and in the code the base screen
        /// shows for an item.
        /// </summary>
        protected override bool Existe(object item) => AvaliacaoDAL.Existe(((Avaliacao)item).Seq);
        protected override string Incluir(object item) => AvaliacaoDAL.Incluir((Avaliacao)item);
        protected override string Alterar(object item) => AvaliacaoDAL.Alterar((Avaliacao)item);
        protected override string Excluir(object item) => AvaliacaoDAL.Excluir((Avaliacao)item);
        protected override string Codigo(object item) => ((Avaliacao)item).Seq.ToString();
    }
}
