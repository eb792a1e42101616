// Stand-in for System.Data.OleDb: Jet/Access cannot run here and Mono's own OleDb only throws
// "OleDb is not implemented". Only the members the pages call; the work is handed to SQLite
// (Mono.Data.Sqlite) on the file that the connection string's Data Source names, with the Jet
// habits the pages rely on: placeholders bound by position, now(), "delete * from", Count as Int32.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Char, VarChar, VarWChar, Integer, SmallInt, Date }

	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection inner;

		/// <summary>
		/// Only Data Source is read; the provider and every other key are ignored, unlike the
		/// library, which hands them to the named OLE DB provider.
		/// </summary>
		public OleDbConnection(string connectionString)
		{
			string file = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
			inner = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL;Default Timeout=10");
		}

		public ConnectionState State { get { return inner.State; } }

		public void Open() { inner.Open(); }

		public void Close() { inner.Close(); }

		// Dispose only closes: the pages open a connection again after disposing it.
		public void Dispose() { inner.Close(); }
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public object Value;

		public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
		/// <summary>
		/// The type is dropped, unlike the library, which keeps it as the parameter's OleDbType.
		/// </summary>
		public OleDbParameter(string name, OleDbType type) { ParameterName = name; }
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		public new OleDbParameter Add(OleDbParameter p) { base.Add(p); return p; }
		public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
		public OleDbParameter this[string name] { get { return Find(p => p.ParameterName == name); } }
	}

	public class OleDbCommand : IDisposable
	{
		private string sql;
		private OleDbConnection connection;
		public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand(string sql, OleDbConnection connection) { this.sql = sql; this.connection = connection; }

		// Jet SQL to SQLite: every ? and @name outside quotes and brackets is bound by position.
		internal SqliteCommand ToSqlite()
		{
			string text = Regex.Replace(sql, @"\bnow\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"^\s*delete\s+\*\s+from\b", "delete from", RegexOptions.IgnoreCase);
			StringBuilder sb = new StringBuilder();
			SqliteCommand cmd = new SqliteCommand(connection.inner);
			int n = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if (ch == '\'' || ch == '[')
				{
					int end = text.IndexOf(ch == '[' ? ']' : '\'', i + 1);
					if (end < 0) end = text.Length - 1;
					sb.Append(text, i, end - i + 1);
					i = end;
				}
				else if (ch == '?' || ch == '@')
				{
					if (ch == '@')
						while (i + 1 < text.Length && (char.IsLetterOrDigit(text[i + 1]) || text[i + 1] == '_')) i++;
					object value = n < Parameters.Count ? Parameters[n].Value : null;
					if (value is DateTime) value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
					cmd.Parameters.Add(new SqliteParameter("@p" + n, value ?? DBNull.Value));
					sb.Append("@p" + n++);
				}
				else sb.Append(ch);
			}
			cmd.CommandText = sb.ToString();
			return cmd;
		}

		public OleDbDataReader ExecuteReader() { return new OleDbDataReader(ToSqlite().ExecuteReader()); }

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = ToSqlite()) return cmd.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand cmd = ToSqlite())
			{
				object o = cmd.ExecuteScalar();
				return o is long && (long)o <= int.MaxValue && (long)o >= int.MinValue ? (object)(int)(long)o : o;
			}
		}

		/// <summary>
		/// Does nothing, unlike the library, where Dispose releases the command.
		/// </summary>
		public void Dispose() { }
	}

	public class OleDbDataReader
	{
		private SqliteDataReader inner;

		internal OleDbDataReader(SqliteDataReader inner) { this.inner = inner; }

		public bool Read() { return inner.Read(); }
		public object GetValue(int i) { return inner.GetValue(i); }
		public bool IsDBNull(int i) { return inner.IsDBNull(i); }
		public object this[string name] { get { return inner[name]; } }
		public void Close() { inner.Close(); }
	}

	public class OleDbDataAdapter : IDisposable
	{
		public readonly OleDbCommand SelectCommand;

		public OleDbDataAdapter(string sql, OleDbConnection connection) { SelectCommand = new OleDbCommand(sql, connection); }

		public int Fill(DataSet ds, string table) { return Fill(ds, 0, 0, table); }

		public int Fill(DataSet ds, int start, int max, string table)
		{
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.ToSqlite()))
				return adapter.Fill(ds, start, max, table);
		}

		public void Dispose() { }
	}
}
