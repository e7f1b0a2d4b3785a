/*
 * Plain data models for a user of this API, with no validation. The default constructor fills most
 * fields with empty strings, Status "I" and the current time. The second constructor copies its
 * arguments and leaves the remaining fields at their type defaults. Two static methods list the
 * user function codes, built from EnumRegraAcesso names.
 */
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using Modelo.API.Bradatro.CalteTorAPI.Enums;

namespace Modelo.API.Bradatro.CalteTorAPI
{
    public class UsuarioCalteTorAPI
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// EmpresaCNPJ
        /// </summary>
        public string EmpresaCNPJ { get; set; }

        /// <summary>
        /// EmpresaNome
        /// </summary>
        public string EmpresaNome { get; set; }

        /// <summary>
        /// Codigo
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// CPF
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Telefone
        /// </summary>
        public string Telefone { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string EMail { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Funcao
        /// </summary>
        public string Funcao { get; set; }

        /// <summary>
        /// Operador
        /// </summary>
        public string Operador { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays null until assigned.
        /// </summary>
        public string Liberacao { get; set; }

        /// <summary>
        /// Null after the default constructor; the user's login record has to be attached
        /// separately.
        /// </summary>
        public LoginCalteTorAPI Login { get; set; }

        public string Token { get; set; }


        public UsuarioCalteTorAPI()
        {
            Id = 0;

            EmpresaCNPJ = "";
            EmpresaNome = "";

            Funcao = "";
            // Operador defaults to the fixed text "1313", not to an empty string like the other
            // text fields.
            Operador = "1313";

            Codigo = "";
            Nome = "";
            CPF = "";
            Telefone = "";
            EMail = "";
            DataCadastro = DateTime.Now;
            Status = "I";

            Login = null;

            Token = "";
        }

        /// <summary>
        /// Id stays 0, Token and Liberacao stay null, and DataCadastro stays DateTime.MinValue.
        /// This differs from the default constructor, which sets Token to "" and DataCadastro to
        /// DateTime.Now.
        /// </summary>
        public UsuarioCalteTorAPI(string empresaCNPJ, string codigoVendedor, string nome, string cPF, string telefone, string eMail, string status, string funcao, string operador)
        {
            EmpresaCNPJ = empresaCNPJ;
            EmpresaNome = String.Empty;
            Codigo = codigoVendedor;
            Nome = nome;
            CPF = cPF;
            Telefone = telefone;
            EMail = eMail;
            Status = status;
            Funcao = funcao;
            Operador = operador;
        }

        #region códigos das Funções de Usuários

        /// <summary>
        /// Builds a new list on each call holding only "VEN" and "DIR", in the same order as
        /// ListaFuncoes. The other EnumRegraAcesso members are not included.
        /// </summary>
        public static List<string> ListaCodigosFuncao()
        { 
            List<string> listaFuncoes = new List<string>();

            listaFuncoes.Add(EnumRegraAcesso.VEN.ToString());
            listaFuncoes.Add(EnumRegraAcesso.DIR.ToString());

            return listaFuncoes;
        }

        /// <summary>
        /// Pairs the same two codes with display labels. A code added here should also be added to
        /// ListaCodigosFuncao so the two lists stay in step.
        /// </summary>
        public static List<CodigoNomeModelo> ListaFuncoes()
        {
            List<CodigoNomeModelo> listaFuncoes = new List<CodigoNomeModelo>();

            listaFuncoes.Add(new CodigoNomeModelo(EnumRegraAcesso.VEN.ToString(), "Vendedor / Representante"));
            listaFuncoes.Add(new CodigoNomeModelo(EnumRegraAcesso.DIR.ToString(), "Diretor / Gerente"));

            return listaFuncoes;
        }

        #endregion códigos das Funções de Usuários
    }
}
