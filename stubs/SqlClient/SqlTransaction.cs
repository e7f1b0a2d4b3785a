// Stand-in for Microsoft.Data.SqlClient.SqlTransaction: an Npgsql transaction on the connection;
// disposed without Commit, it rolls back. Own code.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlTransaction : DbTransaction
    {
        readonly SqlConnection _conexao;
        internal readonly NpgsqlTransaction Pg;
        readonly IsolationLevel _nivel;
        internal bool Encerrada;

        internal SqlTransaction(SqlConnection conexao, NpgsqlTransaction pg, IsolationLevel nivel)
        {
            _conexao = conexao;
            Pg = pg;
            _nivel = nivel;
        }

        public new SqlConnection Connection => Encerrada ? null : _conexao;
        protected override DbConnection DbConnection => Connection;
        public override IsolationLevel IsolationLevel => _nivel;

        public override void Commit()
        {
            Verificar();
            try { Pg.Commit(); }
            catch (NpgsqlException ex) { throw SqlException.De(ex); }
            finally { Encerrar(); }
        }

        public override void Rollback()
        {
            Verificar();
            try { Pg.Rollback(); }
            catch (NpgsqlException ex) { throw SqlException.De(ex); }
            finally { Encerrar(); }
        }

        void Verificar()
        {
            if (Encerrada) throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
        }

        void Encerrar()
        {
            Encerrada = true;
            if (_conexao.TransacaoAtual == this) _conexao.TransacaoAtual = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !Encerrada)
            {
                try { if (_conexao.State == ConnectionState.Open) Pg.Rollback(); } catch (Exception) { }
                Encerrar();
                Pg.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
