// Stand-in for Microsoft.Data.SqlClient.SqlParameter and SqlParameterCollection: the members the data
// layer calls. Values go on to PostgreSQL as untyped text (bytes as bytea), so the server infers each
// parameter's type from the query, as SQL Server converts them. Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlParameter : DbParameter
    {
        SqlDbType? _tipo;
        string _nome = "";

        public SqlParameter() { }
        public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public SqlParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; _tipo = dbType; }
        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { Size = size; }
        public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn) : this(parameterName, dbType, size) { SourceColumn = sourceColumn; }

        public SqlDbType SqlDbType
        {
            get => _tipo ?? Inferir(Value);
            set => _tipo = value;
        }

        public override DbType DbType
        {
            get
            {
                switch (SqlDbType)
                {
                    case SqlDbType.BigInt: return DbType.Int64;
                    case SqlDbType.Int: return DbType.Int32;
                    case SqlDbType.SmallInt: return DbType.Int16;
                    case SqlDbType.TinyInt: return DbType.Byte;
                    case SqlDbType.Bit: return DbType.Boolean;
                    case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return DbType.Decimal;
                    case SqlDbType.Float: return DbType.Double;
                    case SqlDbType.Real: return DbType.Single;
                    case SqlDbType.Date: return DbType.Date;
                    case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.DateTime2: return DbType.DateTime;
                    case SqlDbType.Time: return DbType.Time;
                    case SqlDbType.UniqueIdentifier: return DbType.Guid;
                    case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: return DbType.Binary;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int64: _tipo = SqlDbType.BigInt; break;
                    case DbType.Int32: _tipo = SqlDbType.Int; break;
                    case DbType.Int16: _tipo = SqlDbType.SmallInt; break;
                    case DbType.Byte: _tipo = SqlDbType.TinyInt; break;
                    case DbType.Boolean: _tipo = SqlDbType.Bit; break;
                    case DbType.Decimal: case DbType.Currency: _tipo = SqlDbType.Decimal; break;
                    case DbType.Double: _tipo = SqlDbType.Float; break;
                    case DbType.Single: _tipo = SqlDbType.Real; break;
                    case DbType.Date: _tipo = SqlDbType.Date; break;
                    case DbType.DateTime: case DbType.DateTime2: _tipo = SqlDbType.DateTime; break;
                    case DbType.Time: _tipo = SqlDbType.Time; break;
                    case DbType.Guid: _tipo = SqlDbType.UniqueIdentifier; break;
                    case DbType.Binary: _tipo = SqlDbType.VarBinary; break;
                    // Several DbTypes collapse here: DateTime2 becomes DateTime, Currency becomes
                    // Decimal, and AnsiString and every other unlisted type become NVarChar.
                    // SqlClient maps these to DateTime2, Money and VarChar.
                    default: _tipo = SqlDbType.NVarChar; break;
                }
            }
        }

        static SqlDbType Inferir(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return SqlDbType.NVarChar;
                case long _: return SqlDbType.BigInt;
                case int _: case ushort _: return SqlDbType.Int;
                case short _: case sbyte _: return SqlDbType.SmallInt;
                case byte _: return SqlDbType.TinyInt;
                case bool _: return SqlDbType.Bit;
                case decimal _: return SqlDbType.Decimal;
                case double _: return SqlDbType.Float;
                case float _: return SqlDbType.Real;
                case DateTime _: return SqlDbType.DateTime;
                case TimeSpan _: return SqlDbType.Time;
                case Guid _: return SqlDbType.UniqueIdentifier;
                case byte[] _: return SqlDbType.VarBinary;
                default: return SqlDbType.NVarChar;
            }
        }

        public override void ResetDbType() => _tipo = null;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get => _nome; set => _nome = value ?? ""; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        /// <summary>The value as PostgreSQL receives it: text, bytes, or DBNull.</summary>
        internal object ValorPg(out bool bytes)
        {
            bytes = false;
            object v = Value;
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is byte[] b) { bytes = true; return b; }
            if (v is System.Data.SqlTypes.INullable n && n.IsNull) return DBNull.Value;
            var tipo = SqlDbType;
            string s;
            switch (v)
            {
                case string str: s = str; break;
                case char c: s = c.ToString(); break;
                case bool bo: s = bo ? "1" : "0"; break;
                case DateTime d:
                    s = tipo == SqlDbType.Date ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                        : d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
                    break;
                case DateTimeOffset dto: s = dto.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture); break;
                case TimeSpan ts: s = ts.ToString("c", CultureInfo.InvariantCulture); break;
                case double db: s = db.ToString("R", CultureInfo.InvariantCulture); break;
                case float f: s = f.ToString("R", CultureInfo.InvariantCulture); break;
                case Enum e: s = Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture); break;
                // no trailing zeros: 12.00 also goes into an integer column, as SQL Server converts it
                case decimal de: s = de.ToString("0.############################", CultureInfo.InvariantCulture); break;
                case IFormattable fo: s = fo.ToString(null, CultureInfo.InvariantCulture); break;
                default: s = v.ToString(); break;
            }
            if (tipo == SqlDbType.Bit && (s == "True" || s == "False")) s = s == "True" ? "1" : "0";
            bool texto = tipo == SqlDbType.VarChar || tipo == SqlDbType.NVarChar || tipo == SqlDbType.Char || tipo == SqlDbType.NChar;
            if (texto && Size > 0 && s.Length > Size) s = s.Substring(0, Size);
            return s;
        }
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        readonly List<SqlParameter> _itens = new List<SqlParameter>();

        public new SqlParameter this[int index] { get => _itens[index]; set => _itens[index] = value; }
        public new SqlParameter this[string parameterName] { get => _itens[Indice(parameterName)]; set => _itens[Indice(parameterName)] = value; }

        /// <summary>
        /// Adds null, and adds a parameter already held by this or another collection, without
        /// complaint; SqlClient's collection throws ArgumentNullException or ArgumentException in
        /// these cases.
        /// </summary>
        public SqlParameter Add(SqlParameter value) { _itens.Add(value); return value; }
        public override int Add(object value) { _itens.Add((SqlParameter)value); return _itens.Count - 1; }
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) => Add(new SqlParameter(parameterName, sqlDbType));
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size) => Add(new SqlParameter(parameterName, sqlDbType, size));
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size, string sourceColumn) => Add(new SqlParameter(parameterName, sqlDbType, size, sourceColumn));
        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public void AddRange(SqlParameter[] values) { foreach (var v in values) Add(v); }

        public override int Count => _itens.Count;
        public override object SyncRoot => ((ICollection)_itens).SyncRoot;
        public override void Clear() => _itens.Clear();
        public override bool Contains(object value) => _itens.Contains(value as SqlParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_itens).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _itens.GetEnumerator();
        public override int IndexOf(object value) => _itens.IndexOf(value as SqlParameter);
        public override int IndexOf(string parameterName)
        {
            string n = Limpo(parameterName);
            return _itens.FindIndex(p => string.Equals(Limpo(p.ParameterName), n, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) => _itens.Insert(index, (SqlParameter)value);
        public override void Remove(object value) => _itens.Remove(value as SqlParameter);
        public override void RemoveAt(int index) => _itens.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _itens.RemoveAt(Indice(parameterName));
        protected override DbParameter GetParameter(int index) => _itens[index];
        protected override DbParameter GetParameter(string parameterName) => _itens[Indice(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => _itens[index] = (SqlParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => _itens[Indice(parameterName)] = (SqlParameter)value;

        int Indice(string nome)
        {
            int i = IndexOf(nome);
            if (i < 0) throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + nome + "' is not contained by this SqlParameterCollection.");
            return i;
        }

        internal static string Limpo(string nome) => (nome ?? "").TrimStart('@');

        internal SqlParameter Achar(string nome)
        {
            int i = IndexOf(nome);
            return i < 0 ? null : _itens[i];
        }

    }
}
