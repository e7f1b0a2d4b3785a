using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo._Util;
using System;
namespace Persistencia.Cadastro
{
    /// <summary>
    /// VALIDA DADOS NA PERSISTÊNCIA DE CADASTRO ENDEREÇO
    /// </summary>
    public class EnderecoDAL
    {
        /// <summary>
        /// CONSISTÊNCIA GERAL
        /// </summary>
        /// <param name="endereco">OBJETO Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string Consistir(Modelo.Cadastro.Endereco endereco)
        {
            string msg = "";
            try
            {
                msg += EnderecoDAL.ConsistirLogradouro(endereco.Logradouro);
                msg += EnderecoDAL.ConsistirNumero(endereco.Numero.ToString());
                msg += EnderecoDAL.ConsistirComplemento(endereco.Complemento);
                msg += EnderecoDAL.ConsistirBairro(endereco.Bairro);
                msg += EnderecoDAL.ConsistirCidade(endereco.Cidade);
                msg += EnderecoDAL.ConsistirEstado(endereco.Estado);
                msg += EnderecoDAL.ConsistirCEP(endereco.CEP);
                msg += EnderecoDAL.ConsistirDistrito(endereco.Distrito);
                msg += EnderecoDAL.ConsistirPontoReferencia(endereco.PontoReferencia);
                msg += EnderecoDAL.ConsistirHorarioEntrega(endereco.HorarioEntrega);
                msg += EnderecoDAL.ConsistirCodigoMunicipio(endereco.CodigoMunicipio);
                msg += EnderecoDAL.ConsistirContato(endereco.Contato);
                msg += EnderecoDAL.ConsistirTelefone(endereco.Telefone);
                msg += EnderecoDAL.ConsistirTaxaEntrega(endereco.TaxaEntrega.ToString());
                // A null Rota raises NullReferenceException, which is rethrown as a general
                // Exception with the prefix.
                msg += EnderecoDAL.ConsistirRota(endereco.Rota.Id);
                return msg;
            }
            catch (System.Exception ex)
            {
                // No separator is placed between the prefix and the inner message.
                throw new System.Exception("EnderecoDAL - Falha na consistência geral" + ex.Message);
            }
        }
        /// <summary>
        /// CONSISTÊNCIA TIPO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirTipo(string x)
        {
            string msg = "";
            // The allowed values are those listed in Endereco.Tipos.
            if (Util.ConsistirFaixa(x, Modelo.Cadastro.Endereco.Tipos) != "")
                msg = "Tipo de endereço inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA LOGRADOURO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirLogradouro(string x)
        {
            string msg = "";
            // ConsistirAlfa is used for required text up to 60 characters. Fields checked with
            // ConsistirAlfaBranco may also be blank.
            if (Util.ConsistirAlfa(x, 60) != "")
                msg = "Logradouro inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA NÚMERO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirNumero(string x)
        {
            string msg = "";
            // A whole number from 0 to 99999 with no decimals.
            if (Util.ConsistirNum(x, 0, 0, 99999) != "")
                msg = "Número do endereço inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA COMPLEMENTO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirComplemento(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                msg = "Complemento de endereço inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA BAIRRO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirBairro(string x)
        {
            string msg = "";
            // Bairro may be blank, up to 35 characters. Cidade, checked with ConsistirAlfa, shares
            // the 35-character limit.
            if (Util.ConsistirAlfaBranco(x, 35) != "")
                msg = "Bairro inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA CIDADE
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirCidade(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfa(x, 35) != "")
                msg = "Cidade inválida. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA CEP
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirCEP(string x)
        {
            string msg = "";
            // Valid only if CEPDAL.Existe finds the value, so the format alone is not enough.
            if (!Persistencia.Cadastro.CEPDAL.Existe(x))
                msg = "CEP inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA ESTADO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirEstado(string x)
        {
            string msg = "";
            if (!Util.IsEstado(x))
                msg = "Estado inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA PAÍS
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirPais(string x)
        {
            string msg = "";
            if (!Cadastro.PaisDAL.Existe(x))
                msg = "Pais inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA PONTOREFERÊNCIA
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirPontoReferencia(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                msg = "Ponto de Referência inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA DISTRITO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirDistrito(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                msg = "Distrito inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA HORÁRIO DE ENTREGA
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirHorarioEntrega(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
                msg = "Horário de Entrega inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA CÓDIGO DO MUNICÍPIO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirCodigoMunicipio(string x)
        {
            string msg = "";
            // Checked against stored municipalities through MunicipioDAL.Existe.
            if (!Persistencia.Cadastro.MunicipioDAL.Existe(x))
                msg = "Código de Município inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA TAXA DE ENTREGA
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirTaxaEntrega(string x)
        {
            string msg = "";
            // Up to 2 decimals, between 0 and 99999999.
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "")
                msg = "Taxa de entrega inválida. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA CONTATO
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirContato(string x)
        {
            string msg = "";
            // Contato allows up to 512 characters and may be blank.
            if (Util.ConsistirAlfaBranco(x, 512) != "")
                msg = "Contato inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA Telefone
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirTelefone(string x)
        {
            string msg = "";
            // Telefone is kept as free text up to 48 characters, so it may hold several numbers or
            // separators.
            if (Util.ConsistirAlfaBranco(x, 48) != "")
                msg = "Telefone inválido. " + x + System.Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// CONSISTÊNCIA Rota
        /// </summary>
        /// <param name="x">VALOR Cadastro.endereco</param>
        /// <returns>mensagem de inconsistências encontradas, se for "" não foi encontrada inconsistência</returns>
        public static string ConsistirRota(string x)
        {
            string msg = "";
            // The route id must exist through RotaDAL.Existe.
            if (!Persistencia.Comercial.RotaDAL.Existe(x))
                msg = "Rota inválida. " + x + System.Environment.NewLine;
            return msg;
        }
    }
}
