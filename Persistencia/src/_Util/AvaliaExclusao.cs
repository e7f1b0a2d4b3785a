/*
 * Checks, once at construction, whether a record with the given code is still referenced by other
 * tables, using UtilPersistencia.AvaliaExclusaoLista for the lookup. It keeps the outcome for
 * later reads through the accessor methods. Any exception from the lookup is caught and stored as
 * an error flag and message instead of being thrown.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Persistencia._Util{
    public class AvaliaExclusao{

        private List<String> listaTabelasEmUso;
        private String mensagemTabelasEmUso;

        private bool temErro;
        private string mensagemErro;
        private bool podeExcluir;

        public AvaliaExclusao(String tabela, String codigo,string[]? colunasFKVerificar = null) {

            this.temErro = false;
            this.mensagemErro = "";
            this.mensagemTabelasEmUso = "";
            try {

                this.listaTabelasEmUso = UtilPersistencia.AvaliaExclusaoLista(tabela,codigo,colunasFKVerificar);
                // Deletion is allowed only when the lookup returns no referencing tables.
                this.podeExcluir = listaTabelasEmUso.Count == 0;
                if (!podeExcluir) {
                    this.mensagemTabelasEmUso =
                        $"Valor '{codigo}' em uso em uma ou mais tabelas do sistema. " +
                        $"{Environment.NewLine} - {string.Join(Environment.NewLine+"-", listaTabelasEmUso)}";
                }

            }
            catch (Exception xe) {
                // When the lookup throws, podeExcluir keeps its default false, so an error also
                // reads as not deletable.
                this.temErro = true;
                this.mensagemErro = xe.Message;
            }

        }

        public String MensagemTabelasEmUso() { return this.mensagemTabelasEmUso; }

        public bool PodeExcluir() { return this.podeExcluir; }

        public bool TemErro() { return this.temErro; }

        public string MensagemErro() { return this.mensagemErro; }

    }

}
