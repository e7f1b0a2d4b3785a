/*
 * Supplies FmCadastroGrade with the data calls for clifor profiles. Each hook casts the grid's
 * object to CliForPerfil and passes it to CliforPerfilDAL, with Id serving as the key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Customer/supplier profiles (CliforPerfis), kept with CliforPerfilDAL.
    /// </summary>
    public class FmCliforPerfis : FmCadastroGrade
    {
        public FmCliforPerfis()
        {
            Name = "FmCliforPerfis";
            Text = "Perfis de Clifor          [FmCliforPerfis]";
        }

        /// <summary>
        /// The filter is ignored: every profile is loaded.
        /// </summary>
        protected override IList Carregar(string filtro) => CliforPerfilDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new CliForPerfil();
        /// <summary>
        /// Existence is checked by Id only, and the same Id is returned as the item's code.
        /// </summary>
        protected override bool Existe(object item) => CliforPerfilDAL.Existe(((CliForPerfil)item).Id);
        protected override string Incluir(object item) => CliforPerfilDAL.Incluir((CliForPerfil)item);
        protected override string Alterar(object item) => CliforPerfilDAL.Alterar((CliForPerfil)item);
        protected override string Excluir(object item) => CliforPerfilDAL.Excluir((CliForPerfil)item);
        protected override string Codigo(object item) => ((CliForPerfil)item).Id;
    }
}
