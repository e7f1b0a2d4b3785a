/*
 * Session context held entirely in static members: date, company, branch, user, security
 * restrictions, active screen, search state and service endpoints. Creating any instance runs the
 * constructor, which overwrites the shared values with fixed defaults. It must therefore run
 * before code that reads them and not after real session data has been set. Members the
 * constructor does not assign keep whatever they held, which is null at start for reference types.
 * These include ListaFiliaisCNPJ, ListaCodigoCNPJNomeFiliais, Conexao, CamposContabeis and the
 * version fields.
 */
using System;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Modelo.Cadastro
{
    public class Comum
    {
        /// <summary>
        /// Built once in the constructor from FiliaisRestritasLista. Later changes to that string
        /// do not update this array.
        /// </summary>
        public static string[] FiliaisRestritas;
        public static DateTime Data { get; set; }
        public static string Empresa { get; set; }
        public static string RazaoSocial { get; set; }
        public static List<CodigoNomeModelo> ListaFiliaisCNPJ { get; set; }
        public static List<CodigoCNPJNomeFilial> ListaCodigoCNPJNomeFiliais { get; set; }
        public static List<CodigoValorModelo> ListaLogoFiliais { get; set; }
        public static string CodFilial { get; set; }
        public static string FilialCNPJ { get; set; }
        public static string FilialNome { get; set; }
        public static string LocalFaturamento { get; set; }
        public static string CodUsuario { get; set; }
        public static string UsuarioNome { get; set; }
        public static string UsuarioLiberacao { get; set; }
        public static bool TrocaSenha { get; set; }
        public static string RegraSeguranca { get; set; }
        public static string FiliaisRestritasLista { get; set; }
        public static string CodClienteRestrito { get; set; }
        public static string CodOperadorRestrito { get; set; }
        public static string CodFornecedorRestrito { get; set; }
        public static string CodVendedorRestrito { get; set; }
        public static string Tela { get; set; }
        public static string DLL { get; set; }
        public static string Conexao { get; set; }
        public static string IPC { get; set; }
        public static string Origem { get; set; }
        public static string CamposContabeis { get; set; }
        /// <summary>
        /// Prosseguir and TrocaSenha are bools, so they read false until assigned.
        /// </summary>
        public static bool Prosseguir { get; set; }
        public static string MenuAtivo { get; set; }
        public static string ProgramaAtivo { get; set; }
        public static string Versao { get; set; }
        public static string DataVersao { get; set; }
        public static string DataCompilacao { get; set; }
        public static string CaminhoAplicacao { get; set; } = "";
        public static string PesquisaNome { get; set; }
        public static string PesquisaTela { get; set; }
        public static string PesquisaComando { get; set; }
        public static string PesquisaColuna1 { get; set; }
        public static string PesquisaColuna2 { get; set; }
        public static string PesquisaColuna3 { get; set; }
        public static string PesquisaColuna4 { get; set; }
        /// <summary>
        /// Default endpoint values used until reassigned; the first two hold the same value.
        /// </summary>
        public static string UrlApiDFE { get; set; } = "http://localhost:9000/";
        public static string UrlApiManifestacao { get; set; } = "http://localhost:9000/";
        public static string UrlApiBoleto { get; set; } = "http://localhost:9100/";
        public static string UrlApiCEP { get; set; } = "http://localhost:9200/";
        public static string UrlApiWEB { get; set; } = "https://apiv8.erp.example/";
        public static string VersaoAPIV8 { get; set; } = "20260218";
        public Comum()
        {
            // Taken from the clock with the time of day, not truncated to the date.
            Data = DateTime.Now;
            Empresa = "001";
            RazaoSocial = "Premium S.A.";
            CodFilial = "01";
            FilialNome = "Matriz";
            FilialCNPJ = "000";
            LocalFaturamento = "01";
            CodUsuario = "1313";
            UsuarioNome = "Administrador";
            UsuarioLiberacao = "T";
            TrocaSenha = false;
            RegraSeguranca = "131313";
            FiliaisRestritasLista = "";
            // Splitting the empty string yields a one-element array holding "", not an empty
            // array, so Length alone does not tell whether any branch is listed.
            FiliaisRestritas = FiliaisRestritasLista.Split(',');
            CodClienteRestrito = "";
            CodOperadorRestrito = "";
            CodFornecedorRestrito = "";
            CodVendedorRestrito = "";
            Tela = " ";         // Tela Ativa            **************************************
            DLL = " ";          // Nome da DLL nativa    **************************************
            IPC = "";           // Canal de comunicação  **************************************
            Origem = "";        // Origem da chamada     **************************************
            MenuAtivo = "";     // Menu Ativo
            ProgramaAtivo = ""; // Programa Ativo
            PesquisaNome = "";
            PesquisaTela = "";
            PesquisaComando = "";
            PesquisaColuna1 = "";
            PesquisaColuna2 = "";
            PesquisaColuna3 = "";
            PesquisaColuna4 = "";
            // Of the lists, only ListaLogoFiliais is reset here, to a new empty list.
            ListaLogoFiliais = new List<CodigoValorModelo>();
        }
    }
}
