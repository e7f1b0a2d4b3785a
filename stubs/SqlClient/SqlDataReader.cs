// Stand-in for Microsoft.Data.SqlClient.SqlDataReader: reads the result sets that SqlCommand has
// already read in full from PostgreSQL. Columns are found by name without regard to case, as SQL
// Server's; the typed getters convert between numeric types (PostgreSQL's count/sum types differ
// from SQL Server's). Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlDataReader : DbDataReader
    {
        readonly List<Resultado> _resultados;
        readonly int _afetados;
        SqlConnection _fecharAoFim;
        int _atual;
        int _linha = -1;
        bool _fechado;

        internal SqlDataReader(List<Resultado> resultados, int afetados, SqlConnection fecharAoFim)
        {
            _resultados = resultados;
            _afetados = afetados;
            _fecharAoFim = fecharAoFim;
        }

        Resultado R
        {
            get
            {
                if (_fechado) throw new InvalidOperationException("Invalid attempt to call the reader when reader is closed.");
                return _atual < _resultados.Count ? _resultados[_atual] : null;
            }
        }

        object[] Linha
        {
            get
            {
                var r = R;
                if (r == null || _linha < 0 || _linha >= r.Linhas.Count) throw new InvalidOperationException("Invalid attempt to read when no data is present.");
                return r.Linhas[_linha];
            }
        }

        public override bool Read()
        {
            var r = R;
            if (r == null) return false;
            if (_linha < r.Linhas.Count) _linha++;
            return _linha < r.Linhas.Count;
        }

        public override bool NextResult()
        {
            if (_fechado) throw new InvalidOperationException("Invalid attempt to call NextResult when reader is closed.");
            if (_atual < _resultados.Count) _atual++;
            _linha = -1;
            return _atual < _resultados.Count;
        }

        public override void Close()
        {
            if (_fechado) return;
            _fechado = true;
            _fecharAoFim?.Close();
            _fecharAoFim = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override int Depth => 0;
        public override bool IsClosed => _fechado;
        public override int RecordsAffected => _afetados;
        public override bool HasRows => R != null && R.Linhas.Count > 0;
        public override int FieldCount => R?.Nomes.Length ?? 0;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override string GetName(int ordinal) => R.Nomes[ordinal];
        public override Type GetFieldType(int ordinal) => R.Tipos[ordinal];
        public override string GetDataTypeName(int ordinal) => R.TiposPg[ordinal];

        public override int GetOrdinal(string name)
        {
            var r = R;
            if (r != null)
            {
                for (int i = 0; i < r.Nomes.Length; i++) if (r.Nomes[i] == name) return i;
                for (int i = 0; i < r.Nomes.Length; i++) if (string.Equals(r.Nomes[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            }
            throw new IndexOutOfRangeException(name);
        }

        public override object GetValue(int ordinal) => Linha[ordinal];
        public override int GetValues(object[] values)
        {
            var l = Linha;
            int n = Math.Min(values.Length, l.Length);
            Array.Copy(l, values, n);
            return n;
        }
        public override bool IsDBNull(int ordinal) => Linha[ordinal] is DBNull;

        object NaoNulo(int ordinal)
        {
            object v = Linha[ordinal];
            if (v is DBNull) throw new System.Data.SqlTypes.SqlNullValueException();
            return v;
        }

        static readonly IFormatProvider Inv = CultureInfo.InvariantCulture;
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(NaoNulo(ordinal), Inv);
        public override byte GetByte(int ordinal) => Convert.ToByte(NaoNulo(ordinal), Inv);
        /// <summary>
        /// A string gives its first character and other values go through Convert.ToChar, whereas
        /// SqlClient's reader throws NotSupportedException for GetChar.
        /// </summary>
        public override char GetChar(int ordinal) => Convert.ToChar(NaoNulo(ordinal) is string s && s.Length > 0 ? s[0] : NaoNulo(ordinal), Inv);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(NaoNulo(ordinal), Inv);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(NaoNulo(ordinal), Inv);
        public override double GetDouble(int ordinal) => Convert.ToDouble(NaoNulo(ordinal), Inv);
        public override float GetFloat(int ordinal) => Convert.ToSingle(NaoNulo(ordinal), Inv);
        /// <summary>
        /// Accepts any value whose text parses as a Guid, whereas SqlClient's reader throws
        /// InvalidCastException unless the column holds a uniqueidentifier.
        /// </summary>
        public override Guid GetGuid(int ordinal) => NaoNulo(ordinal) is Guid g ? g : Guid.Parse(NaoNulo(ordinal).ToString());
        public override short GetInt16(int ordinal) => Convert.ToInt16(NaoNulo(ordinal), Inv);
        public override int GetInt32(int ordinal) => Convert.ToInt32(NaoNulo(ordinal), Inv);
        public override long GetInt64(int ordinal) => Convert.ToInt64(NaoNulo(ordinal), Inv);
        public override string GetString(int ordinal) => NaoNulo(ordinal) is string s ? s : Convert.ToString(NaoNulo(ordinal), Inv);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var b = (byte[])NaoNulo(ordinal);
            if (buffer == null) return b.Length;
            int n = (int)Math.Max(0, Math.Min(length, b.Length - dataOffset));
            Array.Copy(b, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var s = GetString(ordinal);
            if (buffer == null) return s.Length;
            int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, false);

        /// <summary>
        /// Built from column names and types alone, with fixed values for every row: ColumnSize -1,
        /// AllowDBNull true, the key, unique, auto-increment, read-only and long flags false, and
        /// BaseTableName null. SqlClient fills these from server metadata.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            var r = R;
            if (r == null) return null;
            if (r.Esquema != null) return r.Esquema;
            var t = new DataTable("SchemaTable");
            t.Columns.Add("ColumnName", typeof(string));
            t.Columns.Add("ColumnOrdinal", typeof(int));
            t.Columns.Add("ColumnSize", typeof(int));
            t.Columns.Add("DataType", typeof(Type));
            t.Columns.Add("DataTypeName", typeof(string));
            t.Columns.Add("AllowDBNull", typeof(bool));
            t.Columns.Add("IsKey", typeof(bool));
            t.Columns.Add("IsUnique", typeof(bool));
            t.Columns.Add("IsAutoIncrement", typeof(bool));
            t.Columns.Add("IsReadOnly", typeof(bool));
            t.Columns.Add("IsLong", typeof(bool));
            t.Columns.Add("BaseColumnName", typeof(string));
            t.Columns.Add("BaseTableName", typeof(string));
            for (int i = 0; i < r.Nomes.Length; i++)
                t.Rows.Add(r.Nomes[i], i, -1, r.Tipos[i], r.TiposPg[i], true, false, false, false, false, false, r.Nomes[i], DBNull.Value);
            return t;
        }
    }
}
