/*
 * Stores quality-form headers (code, name, elaborator, reviewer, approver, version) as name/value
 * pairs in the generic memory store, not in the PcpCQFormularios table that Ler and Incluir use.
 * Each form sits under the key "LaudoFormulario" plus its code. GravarCriterios validates with
 * Consistir and writes six pairs. LerCriterios and ListarCriterios rebuild PcpCQFormularios
 * objects through a switch on the pair name. ExcluirCriterios removes one key, and
 * GetComboCriterios wraps the listing in a DataSet.
 */
using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Producao;
using System;
using System.Collections.Generic;
using System.Data;

using Util = Modelo._Util.Util;

namespace Persistencia.Producao
{
    public partial class PcpCQFormularioDAL
    {
        /// <summary>
        /// The DDL text declares six not-null columns: Codigo up to 20 characters, which is what
        /// ConsistirCodigo's pattern allows, the four name columns up to 60, and Versao up to 10.
        /// </summary>
        public static void CriaTabela()
        {
            string sqlSelect = @"                
create table PcpCQFormularios (
	Codigo varchar(20) not null,
	Nome varchar(60) not null,
	Elaborado varchar(60) not null,
	Revisado varchar(60) not null,
	Aprovado varchar(60) not null,
	Versao varchar(10) not null
 );";
        }


        public static PcpCQFormularios LerCriterios(string codigo)
        {
            Memoria memoria = new();
            // The key is the literal prefix plus the code, so code "F01" reads the entry
            // "LaudoFormularioF01" of the current user; GravarCriterios and ExcluirCriterios build
            // the same key.
            memoria.Funcionalidade = "LaudoFormulario" + codigo;
            memoria.CodUsuario = Comum.CodUsuario;
            // The loop below reads whatever pairs this call left in memoria.Memorias; the returned
            // message is not checked.
            string strResultado = Cadastro.MemoriaDAL.Ler(memoria);
            PcpCQFormularios formulario = new PcpCQFormularios();
            foreach (Tupla tupla in memoria.Memorias)
            {
                // Pair names that match no case are ignored, and if a name repeats, the last value
                // read wins.
                switch (tupla.C1)
                {
                    case "Codigo":
                        formulario.Codigo = tupla.C2;
                        break;
                    case "Nome":
                        formulario.Nome = tupla.C2;
                        break;
                    case "Elaborado":
                        formulario.Elaborado = tupla.C2;
                        break;
                    case "Revisado":
                        formulario.Revisado = tupla.C2;
                        break;
                    case "Aprovado":
                        formulario.Aprovado = tupla.C2;
                        break;
                    case "Versao":
                        formulario.Versao = tupla.C2;
                        break;
                }
            }
            return formulario;
        }

        public static bool GravarCriterios(PcpCQFormularios formulario)
        {
            // Validation runs before anything is written; any non-blank message from Consistir
            // aborts with that text as the exception message.
            string strResultado = Consistir(formulario);
            if (!Util.StringVaziaNulaEmBranco(strResultado))
                throw new Exception(strResultado);

            Memoria memoria = new(Comum.CodUsuario, "LaudoFormulario" + formulario.Codigo);
            // These six pair names must match the switch labels in LerCriterios and
            // ListarCriterios exactly, or the value is dropped when reading.
            memoria.Memorias.Add(new Tupla() { C1 = "Codigo", C2 = formulario.Codigo });
            memoria.Memorias.Add(new Tupla() { C1 = "Nome", C2 = formulario.Nome });
            memoria.Memorias.Add(new Tupla() { C1 = "Elaborado", C2 = formulario.Elaborado });
            memoria.Memorias.Add(new Tupla() { C1 = "Revisado", C2 = formulario.Revisado });
            memoria.Memorias.Add(new Tupla() { C1 = "Aprovado", C2 = formulario.Aprovado });
            memoria.Memorias.Add(new Tupla() { C1 = "Versao", C2 = formulario.Versao });
            // Failures come back as a non-blank message and are thrown, so the method only ever
            // returns true.
            strResultado = Cadastro.MemoriaDAL.Gravar(memoria);
            if (!Util.StringVaziaNulaEmBranco(strResultado))
                throw new Exception(strResultado);
            return true;
        }

        public static bool ExcluirCriterios(string codigo)
        {
            // Uses the same user and key as GravarCriterios; a non-blank result is thrown rather
            // than returned.
            string strResultado = Cadastro.MemoriaDAL.Excluir(Comum.CodUsuario, "LaudoFormulario" + codigo);
            if (!Util.StringVaziaNulaEmBranco(strResultado))
                throw new Exception(strResultado);
            return true;
        }

        public static List<PcpCQFormularios> ListarCriterios()
        {
            List<PcpCQFormularios> saida = new List<PcpCQFormularios>();
            List<Modelo.Cadastro.Memoria> lista = new List<Memoria>();
            string strResultado = string.Empty;
            // Reads the memory table directly so every stored form comes back in one query: the
            // current user's rows plus shared rows with an empty user. Ordering by Usuario puts
            // the empty-user rows first.
            string strSQL = @"select 
    Funcionalidade,
    Codigo, 
    Valor 
 from Recentes 
where (Usuario = @Usuario or Usuario = '') 
  and Funcionalidade like 'LaudoFormulario%'
order by Usuario, Funcionalidade ";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = conexao.CreateCommand())
                {
                    comando.Connection = conexao;
                    // passa o select para o comando
                    comando.CommandText = strSQL;
                    // limpa o pameter
                    comando.Parameters.Clear();
                    comando.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario));
                    // executa a consulta
                    try
                    {
                        conexao.Open();
                        using (SqlDataReader leitor = comando.ExecuteReader())
                        {
                            // le o proximo item
                            while (leitor.Read())
                            {
                                string funcionalidade = Util.ConverteParaString(leitor["Funcionalidade"]);
                                Tupla tupla = new Tupla();
                                tupla.C1 = leitor["Codigo"].ToString().Trim();
                                tupla.C2 = leitor["Valor"].ToString().Trim();
                                // Rows are grouped by key alone, so a shared entry and the user's
                                // entry for the same form merge into one Memoria. Because shared
                                // rows come first, the user's values reach the switch later and
                                // override them. For example, shared Nome "A" and user Nome "B"
                                // under LaudoFormularioF01 yield one form named "B".
                                Memoria mem = lista.Find(m => m.Funcionalidade == funcionalidade);
                                if (mem == null)
                                {
                                    mem = new Memoria(Comum.CodUsuario, funcionalidade);
                                    mem.Memorias.Add(tupla);
                                    lista.Add(mem);
                                }
                                else
                                {
                                    mem.Memorias.Add(tupla);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure while opening or reading is rethrown with a prefix plus the
                        // original message.
                        throw new Exception("MemoriaDAL - Falha na leitura de memória. \n" + e.Message);
                    }
                }
            }
            // Each distinct key becomes one form, in the order its first row was read.
            foreach (Memoria memoria in lista)
            {
                PcpCQFormularios formulario = new PcpCQFormularios();
                foreach (Tupla tupla in memoria.Memorias)
                {
                    switch (tupla.C1)
                    {
                        case "Codigo":
                            formulario.Codigo = tupla.C2;
                            break;
                        case "Nome":
                            formulario.Nome = tupla.C2;
                            break;
                        case "Elaborado":
                            formulario.Elaborado = tupla.C2;
                            break;
                        case "Revisado":
                            formulario.Revisado = tupla.C2;
                            break;
                        case "Aprovado":
                            formulario.Aprovado = tupla.C2;
                            break;
                        case "Versao":
                            formulario.Versao = tupla.C2;
                            break;
                    }
                }
                saida.Add(formulario);
            }
            return saida;
        }

        public static DataSet GetComboCriterios()
        {
            DataSet ds = new DataSet();
            List<PcpCQFormularios> lresultado = ListarCriterios();
            // The converted list becomes the only table of the returned DataSet.
            ds.Tables.Add(Util.ConverteListaParaTable(lresultado));
            return ds;
        }


    }
}
