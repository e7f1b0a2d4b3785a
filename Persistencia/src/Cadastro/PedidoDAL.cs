/*
 * Opens a connection from RegraNegocio.Conexao, builds a command with a 180-second timeout and
 * passes it to the two-argument Ler overload, whose string is returned.
 */
using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : Base.PersistenciaBase<Pedido>
    {
        public static string Ler(Pedido pedido)
        {
            string r = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();

                using (SqlCommand comando = conexao.CreateCommand())
                {
                    comando.Connection = conexao;
                    comando.CommandTimeout = 180;

                    // The command and the connection are both disposed once this call returns.
                    r = Ler(pedido, comando);
                }
            }

            return r;
        }
    }
}
