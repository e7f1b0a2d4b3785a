/*
 * Builds the filter set for customer and supplier searches. Each text criterion is a
 * ValorClausulaSQL that pairs a value or list with an EnumSQLClausulaOperador, and four flags pick
 * active, inactive, individual and company records. Callers either start from a static factory
 * that returns a fresh instance with one criterion set, or create an instance and adjust it with
 * the instance Filtrar methods. Converte maps the string-based ParametrosPesquisaCliforAPI into
 * this shape.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa
{
    /// <summary>
    /// Inherits Ordenacao and the paging settings, which the constructor fills with concrete
    /// defaults.
    /// </summary>
    public class ParametrosPesquisaClifor : ParametrosPesquisaBase
    {
        /// <summary>
        /// Each criterion is replaced wholesale by the filter methods rather than edited in place.
        /// </summary>
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }
        public ValorClausulaSQL NomeReduzido { get; set; }
        public ValorClausulaSQL Telefone { get; set; }
        public ValorClausulaSQL CNPJ { get; set; }
        public ValorClausulaSQL InscEstadual { get; set; }
        public ValorClausulaSQL Endereco { get; set; }
        public ValorClausulaSQL Bairro { get; set; }
        public ValorClausulaSQL Cidade { get; set; }
        public ValorClausulaSQL Estado { get; set; }
        public ValorClausulaSQL Territorio { get; set; }
        public ValorClausulaSQL GrupoImpostos { get; set; }
        public ValorClausulaSQL GrupoPrecos { get; set; }
        public ValorClausulaSQL CategoriaCredito { get; set; }
        public ValorClausulaSQL Vendedor { get; set; }
        public ValorClausulaSQL Carteira { get; set; }
        public ValorClausulaSQL Centralizadora { get; set; }
        public ValorClausulaSQL DataInclusao { get; set; }
        public ValorClausulaSQL Perfil { get; set; }



        /// <summary>
        /// All four flags start true, so a new instance includes every status and person type until
        /// a method narrows it.
        /// </summary>
        public bool MostrarAtivos { get; set; }
        public bool MostrarInativos { get; set; }
        public bool MostrarPessoaFisica { get; set; }
        public bool MostrarPessoaJuridica { get; set; }

        /// <summary>
        /// Every criterion gets its own empty ValorClausulaSQL, so none of the nineteen properties
        /// is null after construction.
        /// </summary>
        public ParametrosPesquisaClifor()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
            NomeReduzido = new ValorClausulaSQL();
            CNPJ = new ValorClausulaSQL();
            Telefone = new ValorClausulaSQL();
            InscEstadual = new ValorClausulaSQL();
            Endereco = new ValorClausulaSQL();
            Bairro = new ValorClausulaSQL();
            Cidade = new ValorClausulaSQL();
            Estado = new ValorClausulaSQL();
            Territorio = new ValorClausulaSQL();
            GrupoImpostos = new ValorClausulaSQL();
            GrupoPrecos = new ValorClausulaSQL();
            CategoriaCredito = new ValorClausulaSQL();
            Vendedor = new ValorClausulaSQL();
            Carteira = new ValorClausulaSQL();
            Centralizadora = new ValorClausulaSQL();
            DataInclusao = new ValorClausulaSQL();
            Perfil = new ValorClausulaSQL();
            
            MostrarAtivos = true;
            MostrarInativos = true;
            MostrarPessoaFisica = true;
            MostrarPessoaJuridica = true;
            // Paging is off by default. PaginaAtual 1 and ItensPorPagina 100 only take effect if
            // AtivaPaginacao is switched on.
            Ordenacao = "";
            AtivaPaginacao = false;
            PaginaAtual = 1;
            ItensPorPagina = 100;
        }

        /// <summary>
        /// Static factory for a list of codes, defaulting to an In comparison. The third argument
        /// "" is passed exactly as the instance overload passes it.
        /// </summary>
        public static ParametrosPesquisaClifor FIltrarPorCodigoCliente(List<string> listaCodigosClientes, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.In)
        {
            ParametrosPesquisaClifor filtros = new ParametrosPesquisaClifor();
            filtros.Codigo = new ValorClausulaSQL(listaCodigosClientes, tipoClausula, "");
            return filtros;
        }

        /// <summary>
        /// A null code becomes "" and surrounding spaces are trimmed before the criterion is built,
        /// so " C01 " is matched as "C01".
        /// </summary>
        public static ParametrosPesquisaClifor FIltrarPorCodigoCliente(string codigoCliente, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaClifor filtros = new ParametrosPesquisaClifor();
            filtros.Codigo = new ValorClausulaSQL((codigoCliente?.Trim() ?? ""), tipoClausula);
            return filtros;
        }

        /// <summary>
        /// Sets the salesperson criterion using the same trim and null-to-empty handling as the
        /// single-code factory, and leaves the code criterion empty.
        /// </summary>
        public static ParametrosPesquisaClifor FIltrarPorCodigoVendedor(string codigoVendedor, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaClifor filtros = new ParametrosPesquisaClifor();
            filtros.Vendedor = new ValorClausulaSQL((codigoVendedor?.Trim() ?? ""), tipoClausula);
            return filtros;
        }


        /// <summary>
        /// The three status methods only toggle the two flags and never touch the criteria, so they
        /// can be called before or after any code filter.
        /// </summary>
        public void FiltrarSomenteAtivos()
        {
            MostrarAtivos = true;
            MostrarInativos = false;
        }

        public void FiltrarSomenteInativos()
        {
            MostrarAtivos = false;
            MostrarInativos = true;
        }

        public void FiltrarAtivosInativos()
        {
            MostrarAtivos = true;
            MostrarInativos = true;
        }

        /// <summary>
        /// Resets both person-type flags to their constructor value; no method here narrows to one
        /// type, so that is done by setting the properties directly.
        /// </summary>
        public void FiltrarPessoaFisicaEJuridica()
        {
            MostrarPessoaFisica = true;
            MostrarPessoaJuridica = true;
        }

        #region Codigo

        /// <summary>
        /// Instance counterpart of the static list factory; it overwrites any earlier code
        /// criterion on this object.
        /// </summary>
        public void FiltrarPorCodigoCliente(List<string> listaCodigosClientes, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.In)
        {
            Codigo = new ValorClausulaSQL(listaCodigosClientes, tipoClausula, "");
        }

        public void FiltrarPorCodigoCliente(string codigoCliente, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.Equals)
        {
            // Unlike the static factory of the same shape, this passes the code as given, without
            // trimming or replacing null.
            Codigo = new ValorClausulaSQL(codigoCliente, tipoClausula);
        }

        #endregion

        #region CNPJ

        /// <summary>
        /// Overwrites the CNPJ criterion with the value as given, defaulting to an equality
        /// comparison.
        /// </summary>
        public void FiltrarPorCNPJCliente(string cnpjCliente, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.Equals)
        {
            CNPJ = new ValorClausulaSQL(cnpjCliente, tipoClausula);
        }

        #endregion

        #region Vendedor

        public void FiltrarPorVendedor(string codigoVendedor, EnumSQLClausulaOperador tipoClausula = EnumSQLClausulaOperador.Equals)
        {
            // Passes the salesperson code untrimmed, whereas the static FIltrarPorCodigoVendedor
            // trims it and maps null to "".
            Vendedor = new ValorClausulaSQL(codigoVendedor, tipoClausula);
        }

        #endregion

        /// <summary>
        /// Every string becomes an Equals criterion with "" as the third argument, so partial
        /// matches cannot be requested through this path. Ordenacao and the paging values are not
        /// copied from parametrosAPI and keep the constructor defaults.
        /// </summary>
        public static ParametrosPesquisaClifor Converte(ParametrosPesquisaCliforAPI parametrosAPI)
        {
            var param = new ParametrosPesquisaClifor();

            param.Codigo = new ValorClausulaSQL(parametrosAPI.Codigo, EnumSQLClausulaOperador.Equals, "");
            param.Nome = new ValorClausulaSQL(parametrosAPI.Nome, EnumSQLClausulaOperador.Equals, "");
            param.NomeReduzido = new ValorClausulaSQL(parametrosAPI.NomeReduzido, EnumSQLClausulaOperador.Equals, "");
            param.Telefone = new ValorClausulaSQL(parametrosAPI.Telefone, EnumSQLClausulaOperador.Equals, "");
            param.CNPJ = new ValorClausulaSQL(parametrosAPI.CNPJ, EnumSQLClausulaOperador.Equals, "");
            param.InscEstadual = new ValorClausulaSQL(parametrosAPI.InscEstadual, EnumSQLClausulaOperador.Equals, "");
            param.Endereco = new ValorClausulaSQL(parametrosAPI.Endereco, EnumSQLClausulaOperador.Equals, "");
            param.Bairro = new ValorClausulaSQL(parametrosAPI.Bairro, EnumSQLClausulaOperador.Equals, "");
            param.Cidade = new ValorClausulaSQL(parametrosAPI.Cidade, EnumSQLClausulaOperador.Equals, "");
            param.Estado = new ValorClausulaSQL(parametrosAPI.Estado, EnumSQLClausulaOperador.Equals, "");
            param.Territorio = new ValorClausulaSQL(parametrosAPI.Territorio, EnumSQLClausulaOperador.Equals, "");
            param.GrupoImpostos = new ValorClausulaSQL(parametrosAPI.GrupoImpostos, EnumSQLClausulaOperador.Equals, "");
            param.GrupoPrecos = new ValorClausulaSQL(parametrosAPI.GrupoPrecos, EnumSQLClausulaOperador.Equals, "");
            param.CategoriaCredito = new ValorClausulaSQL(parametrosAPI.CategoriaCredito, EnumSQLClausulaOperador.Equals, "");
            param.Vendedor = new ValorClausulaSQL(parametrosAPI.Vendedor, EnumSQLClausulaOperador.Equals, "");
            param.Carteira = new ValorClausulaSQL(parametrosAPI.Carteira, EnumSQLClausulaOperador.Equals, "");
            param.Centralizadora = new ValorClausulaSQL(parametrosAPI.Centralizadora, EnumSQLClausulaOperador.Equals, "");
            param.DataInclusao = new ValorClausulaSQL(parametrosAPI.DataInclusao, EnumSQLClausulaOperador.Equals, "");
            param.Perfil = new ValorClausulaSQL(parametrosAPI.Perfil, EnumSQLClausulaOperador.Equals, "");
            // A null flag from the API means include. For example, MostrarInativos null gives
            // true, while an explicit false gives false.
            param.MostrarAtivos = parametrosAPI.MostrarAtivos ?? true;
            param.MostrarInativos = parametrosAPI.MostrarInativos ?? true;
            param.MostrarPessoaFisica = parametrosAPI.MostrarPessoaFisica ?? true;
            param.MostrarPessoaJuridica = parametrosAPI.MostrarPessoaJuridica ?? true;

            return param;
        }
    }
}
