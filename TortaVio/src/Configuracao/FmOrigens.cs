/*
 * Keeps order origins in an FmCadastroGrade grid, each override a thin call into OrigemDAL on an
 * item cast to Origem. The filter text is ignored when loading and creating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Configuracao
{
    /// <summary>
    /// Order origins, kept with OrigemDAL.
    /// </summary>
    public class FmOrigens : FmCadastroGrade
    {
        public FmOrigens()
        {
            Name = "FmOrigens";
            Text = "Origens          [FmOrigens]";
        }

        /// <summary>
        /// GetTable is copied into a list to give the grid an IList.
        /// </summary>
        protected override IList Carregar(string filtro) => OrigemDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new Origem();
        protected override bool Existe(object item) => OrigemDAL.Existe(((Origem)item).Codigo);
        protected override string Incluir(object item) => OrigemDAL.Incluir((Origem)item);
        protected override string Alterar(object item) => OrigemDAL.Alterar((Origem)item);
        protected override string Excluir(object item) => OrigemDAL.Excluir((Origem)item);
        /// <summary>
        /// The origin's Codigo is the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((Origem)item).Codigo;
    }
}
