/*
 * Carries the four database connection settings: user, password, server instance and database.
 * They are either set one by one or taken from a connection string parsed by BancoStringConexao.
 * TemErros reports whether any of them fails the blank check.
 */
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Configuracao
{
    public class InstanciaBancoDadosConfigs
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public string ServidorInstancia { get; set; }
        public string Banco { get; set; }

        public InstanciaBancoDadosConfigs()
        {
            
        }

        public InstanciaBancoDadosConfigs(string stringConexao)
        {
            BancoStringConexao bancoDadosStringConexao = new BancoStringConexao(stringConexao);

            if (bancoDadosStringConexao == null)
            {
                return;
            }

            this.Usuario = bancoDadosStringConexao.Usuario;
            this.Senha = bancoDadosStringConexao.Senha;
            this.ServidorInstancia = bancoDadosStringConexao.Instancia;
            this.Banco = bancoDadosStringConexao.Banco;
        }


        /// <summary>
        /// Returns true as soon as Util.StringVaziaNulaEmBranco flags any of the four settings, and
        /// false only when all four pass.
        /// </summary>
        public bool TemErros()
        {
            if (Util.StringVaziaNulaEmBranco(Usuario) || Util.StringVaziaNulaEmBranco(Senha) || Util.StringVaziaNulaEmBranco(ServidorInstancia) || Util.StringVaziaNulaEmBranco(Banco))
            {
                return true;
            }

            return false;
        }
    }
}
