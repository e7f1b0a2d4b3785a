/*
 * Service for user records and the login flows that start a session. Login (by code),
 * LoginPorEmail and LoginEmailVendedor differ only in how they find the Usuario. The vendor route
 * resolves a Vendedor by email, then its UsuarioVendedor link, and finally calls Login with the
 * linked user code. Every route ends in ConsisteLogin, which checks the password, the release flag
 * and the security rule in that order, and only when all three pass writes user, menu and branch
 * data into Comum. Errors are collected in Notificacoes, and the login methods also stop when
 * Notificacoes already holds errors.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Modelo._Util.Enums;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using static Modelo._Util.Util;

namespace Servico.Cadastro
{
    public class UsuarioServico : Base.ServicoCRUDBase<Usuario>, IUsuarioServico
    {
        public UsuarioServico(string tela = "FmIdent")
            : base(tela, new UsuarioDAL(), true, false, false)
        {
        }
        internal override Usuario PersistenciaLer(object idCodigoEntidade)
        {
            // The entity is created from the code and handed to Ler. A non-blank return is an
            // error message; on success the same instance is returned with whatever Ler set on it.
            // There is no try here, so exceptions go to the caller of this hook.
            Usuario entidade = new Usuario(idCodigoEntidade.ToString());
            var leitura = UsuarioDAL.Ler(entidade);
            if (!StringVaziaNulaEmBranco(leitura))
            {
                Notificacoes.AdicionaErro(leitura ?? "", "PersistenciaLer");
                return null;
            }
            return entidade;
        }



        public override bool Valida(Usuario entidade)
        {
            string nomeAcao = "Valida";
            try
            {
                // Only an exactly empty string passes; a null result throws on Equals and is
                // reported through the catch.
                var validacao = UsuarioDAL.Consistir(entidade);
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
        internal override string RetornaCodigoIDEntidade(Usuario entidade)
        {
            return entidade.Codigo;
        }
        internal override string RetornaNomeDescricaoEntidade(Usuario entidade)
        {
            return entidade.Nome;
        }
        public Usuario LerPorEmail(string email)
        {
            string nomeAcao = "LerPorEmail";

            try
            {
                if (StringVaziaNulaEmBranco(email))
                {
                    Notificacoes.AdicionaErro("Parametro 'email' não pode ser nulo, vazio ou com espaço em branco.");
                    return null;
                }
                // Filters users by an exact email match.
                var usuarios = UsuarioDAL.Listar(ParametrosPesquisaUsuario.FiltrarPorEmail(email, EnumSQLClausulaOperador.Equals));

                // A null list is reported as not found, while an empty list returns null with no
                // notification. With several matches the first one is used.
                if (usuarios is null)
                {
                    Notificacoes.AdicionaErro("Usuário não localizado com email " + email + ".");
                    return null;
                }
                return usuarios.Count > 0 ? usuarios[0] : null;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public Usuario Login(string codigoUsuario, string senhaDigitada)
        {
            string nomeAcao = "Login";

            if (StringVaziaNulaEmBranco(codigoUsuario))
            {
                Notificacoes.AdicionaErro("Parametro 'CodigoUsuario' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            if (StringVaziaNulaEmBranco(senhaDigitada))
            {
                Notificacoes.AdicionaErro("Parametro 'SenhaDigitada' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            try
            {
                // Ler comes from the base class. The TemErros check covers any error already in
                // this instance's Notificacoes, so an error left from an earlier call also blocks
                // the login.
                var usuario = Ler(codigoUsuario);
                if(usuario is null || Notificacoes.TemErros())
                    return null;
                return ConsisteLogin(usuario, senhaDigitada);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public Usuario LoginPorEmail(string emailUsuario, string senhaDigitada)
        {
            string nomeAcao = "LoginPorEmail";

            if (StringVaziaNulaEmBranco(emailUsuario))
            {
                Notificacoes.AdicionaErro("Parametro 'emailUsuario' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            if (StringVaziaNulaEmBranco(senhaDigitada))
            {
                Notificacoes.AdicionaErro("Parametro 'SenhaDigitada' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            try
            {
                // LerPorEmail handles not-found cases differently: an empty result gives null with
                // no message, and the null check here then ends the login.
                var usuario = LerPorEmail(emailUsuario);
                if (usuario is null || Notificacoes.TemErros())
                    return null;
                return ConsisteLogin(usuario, senhaDigitada);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }
        public Usuario LoginEmailVendedor(string emailVendedor, string senhaDigitada)
        {
            string nomeAcao = "Login";

            if (StringVaziaNulaEmBranco(emailVendedor))
            {
                Notificacoes.AdicionaErro("Parametro 'EmailVendedor' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            if (StringVaziaNulaEmBranco(senhaDigitada))
            {
                Notificacoes.AdicionaErro("Parametro 'SenhaDigitada' não pode ser nulo, vazio ou com espaço em branco.");
                return null;
            }
            try
            {
                // Each helper service is created with this service's ProgramaExecucao as its
                // screen name and keeps its own Notificacoes. Their errors are therefore copied
                // into this one as a single formatted string before returning.
                VendedorServico servico = new VendedorServico(ProgramaExecucao);
                var vendedor = servico.LerPorEmail(emailVendedor);
                if(servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro($"{servico.Notificacoes.ListaNotificacoes}");
                    return null;
                }
                if(vendedor is null)
                {
                    Notificacoes.AdicionaErro("Vendedor não localizado com email " + emailVendedor + ".");
                    return null;
                }

                UsuarioVendedorServico servicoUsuarioVendedor = new UsuarioVendedorServico(ProgramaExecucao);
                // The vendor code leads to the user link, whose CodUsuario identifies the account
                // that is actually logged in.
                var usuarioVendedor = servicoUsuarioVendedor.LerPorVendedor(vendedor.Codigo);
                if (servicoUsuarioVendedor.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro($"{servicoUsuarioVendedor.Notificacoes.ListaNotificacoes}");
                    return null;
                }
                if(usuarioVendedor is null)
                {
                    Notificacoes.AdicionaErro($"Usuário não localizado com email {emailVendedor} - código {vendedor.Codigo}.");
                    return null;
                }
                // The ordinary Login re-reads the user by code and applies the full ConsisteLogin
                // checks, so the password is compared against the linked user, not the vendor
                // record.
                return Login(usuarioVendedor.CodUsuario, senhaDigitada);
                
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }


        /// <summary>
        /// Order matters: password, then release flag, then security rule. Each check adds its own
        /// notification on failure, so only the first failing reason is reported.
        /// ConsisteRegraSeguranca already writes the release level and menu into Comum before the
        /// remaining fields below.
        /// </summary>
        private Usuario ConsisteLogin(Usuario usuario, string senhaDigitada)
        {
            if (!ConsisteSenha(usuario, senhaDigitada))
                return null;
            if (!ConsisteLiberacao(usuario))
                return null;

            if (!ConsisteRegraSeguranca(usuario))
                return null;

            // Session state is written only after all three checks pass, and Prosseguir is set to
            // true along with it.
            Comum.CodUsuario = usuario.Codigo;
            Comum.UsuarioNome = usuario.Nome;
            Comum.RegraSeguranca = usuario.CodRegraSeguranca;
            Comum.Prosseguir = true;

            // Branch lists are loaded after the user fields are set. The current branch CNPJ comes
            // from the entry whose Codigo equals Comum.CodFilial, and with no match FilialCNPJ
            // becomes null. Exceptions here propagate to the calling login method's catch.
            FilialServico entFilial = new FilialServico(ProgramaExecucao);
            Comum.ListaFiliaisCNPJ = entFilial.ListarCNPJsFiliais();
            Comum.ListaCodigoCNPJNomeFiliais = entFilial.ListarCodigoNomeCNPJsFiliais();
            Comum.FilialCNPJ = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.Codigo == Comum.CodFilial)?.CNPJ;

            return usuario;
        }

        /// <summary>
        /// Can be called on its own, since it writes nothing to Comum.
        /// </summary>
        public bool ConsisteSenha(Usuario usuario, string senhaDigitada)
        {
            string nomeAcao = "ConsisteSenha";
            if (usuario is null)
            {
                Notificacoes.AdicionaErro("Parametro usuario não pode ser nulo.");
                return false;
            }
            if (StringVaziaNulaEmBranco(senhaDigitada))
            {
                Notificacoes.AdicionaErro("Parametro senha não pode ser nulo, vazio ou com espaço em branco.");
                return false;
            }
            try
            {
                // The typed password is run through Crypto together with the user code, and the
                // result is compared by plain string inequality with the stored Senha.
                string senha = Crypto(usuario.Codigo, senhaDigitada);
                if (usuario.Senha != senha)
                {
                    Notificacoes.AdicionaErro("A senha informada não confere.");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }

        private bool ConsisteLiberacao(Usuario usuario)
        {
            string nomeAcao = "ConsisteLiberacao";
            try
            {
                // Traced by value: for 'G' the expiry check runs, so a DataValidadeSenha of
                // yesterday fails with 'Senha Expirada' while today or later passes. 'T' skips the
                // expiry check but then fails the 'G' test below, and any other value fails one of
                // the two. Only 'G' with an unexpired date returns true, and since only the date
                // part is compared, the validity day itself still counts.
                if (!usuario.Liberacao.Equals("T"))
                {
                    if (usuario.DataValidadeSenha.Date < DateTime.Now.Date)
                    {
                        Notificacoes.AdicionaErro("Senha Expirada.");
                        return false;
                    }
                }
                if (!usuario.Liberacao.Equals("G"))
                {
                    Notificacoes.AdicionaErro("Usuário sem permissão. ");
                    return false;
                }
                return true;
            }
            catch (Exception ex) 
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false;
            }
        }
        private bool ConsisteRegraSeguranca(Usuario usuario)
        {
            string nomeAcao = "ConsisteRegraSeguranca";
            try
            {
                Modelo.Configuracao.RegraSeguranca regraSeguranca = new Modelo.Configuracao.RegraSeguranca();
                regraSeguranca.Codigo = usuario.CodRegraSeguranca;
                // The rule is read by the user's CodRegraSeguranca. The 'B' block check runs
                // before the read result is examined, so a blocked group is reported as such even
                // when the read also returned a message.
                var leitura = Persistencia.Configuracao.RegraSegurancaDAL.Ler(regraSeguranca);
                if (regraSeguranca.Liberacao.Equals("B"))
                {
                    Notificacoes.AdicionaErro("Grupo de usuários " + regraSeguranca.Liberacao + " sem permissão.");
                    return false;
                }
                if (!StringVaziaNulaEmBranco(leitura))
                {
                    Notificacoes.AdicionaErro($"Falha na leitura de regra de segurança - {usuario.CodRegraSeguranca}. {Environment.NewLine}{leitura}");
                    return false;
                }
                // On success the rule's release level and menu become the session values in Comum.
                Comum.UsuarioLiberacao = regraSeguranca.Liberacao;
                Comum.MenuAtivo = regraSeguranca.CodMenu;
                return true;
            }
            catch (Exception ex) 
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return false; 
            }
        }
        public List<Modelo.Configuracao.RegraNegocio> CarregaDefaultsCadastro()
        {
            string nomeAcao = "CarregaDefaultsCadastro";
            try
            {
                // Fetches exactly these four business rules by code.
                List<string> codigosRegrasNegocio = new List<string>() {"InicialCarteira", "InicialCatCredito", "InicialGrupoPreco", "InicialGrupoImposto" };
                return Persistencia.Configuracao.RegraNegocioDAL.ListaRegras(codigosRegrasNegocio);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public List<Usuario> Listar(ParametrosPesquisaUsuario filtros = null)
        {
            string nomeAcao = "Listar";

            try
            {
                // PodeAcessar from the base gates the query; when it fails, the method returns
                // null.
                if (!PodeAcessar()) return null;
                var entidades = UsuarioDAL.Listar(filtros);
                return entidades;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }

        public List<Usuario> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaUsuario filtros = null)
        {
            string nomeAcao = "ListarAPartirLogg";
            // The out value starts as the input number, so a denied access or an exception hands
            // the caller the unchanged position. Only a successful DAL call replaces it.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;
                return UsuarioDAL.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeAcao);
                return null;
            }
        }


    }
}
