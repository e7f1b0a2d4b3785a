/*
 * Service for links between a user and a vendor, keyed by CodUsuario, which serves as both the
 * identifier and the description. Reads and validation go through UsuarioVendedorDAL, while the
 * base receives a generic PersistenciaBase<UsuarioVendedor>. LerPorVendedor is the lookup
 * UsuarioServico.LoginEmailVendedor uses to go from a vendor code to the user code that is then
 * logged in.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using Servico.Base;
using System;
using System.Collections.Generic;
using static Modelo._Util.Util;

namespace Servico.Cadastro
{
    public class UsuarioVendedorServico : ServicoCRUDBase<UsuarioVendedor>
    {
        public UsuarioVendedorServico(string tela ="FmUsuariosVendedores")
            : base(tela, new Persistencia.Base.PersistenciaBase<UsuarioVendedor>(), true, false, false)
        {
        }
        internal override UsuarioVendedor PersistenciaLer(object idCodigoEntidade)
        {
            // Builds the entity from the id and returns it when Ler returns blank; a message from
            // Ler is recorded and gives null.
            UsuarioVendedor entidade = new UsuarioVendedor(idCodigoEntidade.ToString());
            var leitura = Persistencia.Cadastro.UsuarioVendedorDAL.Ler(entidade);
            if (!StringVaziaNulaEmBranco(leitura))
            {
                Notificacoes.AdicionaErro(leitura ?? "", "PersistenciaLer");
                return null;
            }
            return entidade;
        }



        public override bool Valida(UsuarioVendedor entidade)
        {
            string nomeAcao = "Valida";
            try
            {
                // Only an exactly empty validation string counts as valid; a null result throws on
                // Equals and ends in the catch.
                var validacao = Persistencia.Cadastro.UsuarioVendedorDAL.Consistir(entidade);
                if (!validacao.Equals(""))
                {
                    Notificacoes.AdicionaErro(validacao);
                    return false;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }
        internal override string RetornaCodigoIDEntidade(UsuarioVendedor entidade)
        {
            return entidade.CodUsuario;
        }
        internal override string RetornaNomeDescricaoEntidade(UsuarioVendedor entidade)
        {
            return entidade.CodUsuario;
        }

        public List<UsuarioVendedor> Listar(ParametrosPesquisaUsuarioVendedor parametros = null)
        {
            string nomeAcao = "Listar";

            try
            {
                // Denied access returns null, the same as a failed query.
                if (!PodeAcessar()) return null;
                return Persistencia.Cadastro.UsuarioVendedorDAL.Listar(parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public UsuarioVendedor LerPorVendedor(string codigoVendedor)
        {
            string nomeAcao = "Listar";

            try
            {
                if (!PodeAcessar()) return null;
                ParametrosPesquisaUsuarioVendedor filtros = new ParametrosPesquisaUsuarioVendedor();
                // Exact match on the vendor code, with the third ValorClausulaSQL argument passed
                // empty.
                filtros.CodigoVendedor = new ValorClausulaSQL(codigoVendedor, EnumSQLClausulaOperador.Equals, "");
                var retorno = Persistencia.Cadastro.UsuarioVendedorDAL.Listar(filtros);
                // A null list is reported as having no linked user. An empty list makes retorno[0]
                // throw, which the catch records as an exception; with several links only the
                // first is returned.
                if (retorno is null)
                {
                    Notificacoes.AdicionaErro("Nenhum usuário associado para o vendedor código " + codigoVendedor + ".");
                    return null;
                }
                return retorno[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }


    } 
}
