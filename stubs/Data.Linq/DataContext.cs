/*
 * Stand-in for LINQ to SQL on the phone's SQL CE (System.Data.Linq), over SQLite through
 * Microsoft.Data.Sqlite. "Data Source=isostore:/NAME" is the file NAME in the folder IsolatedStore
 * under the program's folder. Every value goes in as a parameter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace System.Data.Linq.Mapping
{
    public enum AutoSync
    {
        Default,
        Always,
        Never,
        OnInsert,
        OnUpdate
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
        // SQL CE's column type; SQLite takes its type from the property's.
        public string DbType { get; set; }
        public bool CanBeNull { get; set; }
        public AutoSync AutoSync { get; set; }
    }
}

namespace System.Data.Linq
{
    internal interface ITable
    {
        string CreateSql { get; }
        void Submit(SqliteTransaction transaction);
    }

    public class DataContext
    {
        private const string IsolatedStore = "isostore:/";
        private readonly string path;
        private readonly List<ITable> tables = new List<ITable>();

        /// <summary>
        /// Fills each public Table field of the context.
        /// </summary>
        public DataContext(string connectionString)
        {
            string source = new SqliteConnectionStringBuilder(connectionString).DataSource;
            if (source.StartsWith(IsolatedStore))
                source = Path.Combine(AppContext.BaseDirectory, "IsolatedStore", source.Substring(IsolatedStore.Length));
            path = source;
            foreach (FieldInfo field in GetType().GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Table<>)))
            {
                ITable table = (ITable)Activator.CreateInstance(field.FieldType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this }, null);
                field.SetValue(this, table);
                tables.Add(table);
            }
        }

        public bool DatabaseExists()
        {
            return File.Exists(path);
        }

        public void CreateDatabase()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (SqliteConnection connection = Open())
            {
                foreach (ITable table in tables)
                {
                    using (SqliteCommand command = new SqliteCommand(table.CreateSql, connection))
                        command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Only entities queued through InsertOnSubmit and DeleteAllOnSubmit are written here; a
        /// property changed on a row read earlier is never saved, whereas LINQ to SQL tracks loaded
        /// entities and updates the changed ones.
        /// </summary>
        public void SubmitChanges()
        {
            using (SqliteConnection connection = Open())
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (ITable table in tables)
                    table.Submit(transaction);
                transaction.Commit();
            }
        }

        internal SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            connection.Open();
            return connection;
        }
    }

    /// <summary>
    /// A table named after its class, one column per [Column] property; each enumeration reads the
    /// rows afresh.
    /// </summary>
    public sealed class Table<TEntity> : IEnumerable<TEntity>, ITable where TEntity : class, new()
    {
        private readonly DataContext context;
        private readonly string name;
        private readonly PropertyInfo[] columns;
        private readonly PropertyInfo key;
        private readonly List<TEntity> inserts = new List<TEntity>();
        private readonly List<TEntity> deletes = new List<TEntity>();

        internal Table(DataContext context)
        {
            this.context = context;
            TableAttribute table = typeof(TEntity).GetCustomAttribute<TableAttribute>();
            name = table != null && table.Name != null ? table.Name : typeof(TEntity).Name;
            columns = typeof(TEntity).GetProperties().Where(p => Column(p) != null).ToArray();
            key = columns.FirstOrDefault(p => Column(p).IsPrimaryKey);
        }

        string ITable.CreateSql
        {
            get
            {
                return string.Format("CREATE TABLE [{0}] ({1})", name, string.Join(", ", columns.Select(p =>
                    string.Format("[{0}] {1}{2}", p.Name, SqlType(p.PropertyType),
                        !Column(p).IsPrimaryKey ? "" : Column(p).IsDbGenerated ? " PRIMARY KEY AUTOINCREMENT" : " PRIMARY KEY"))));
            }
        }

        public void InsertOnSubmit(TEntity entity)
        {
            inserts.Add(entity);
        }

        public void DeleteAllOnSubmit(IEnumerable<TEntity> entities)
        {
            deletes.AddRange(entities);
        }

        /// <summary>
        /// Inserts with the generated columns left out, then deletes by primary key.
        /// </summary>
        void ITable.Submit(SqliteTransaction transaction)
        {
            SqliteConnection connection = transaction.Connection;
            PropertyInfo[] written = columns.Where(p => !Column(p).IsDbGenerated).ToArray();
            foreach (TEntity entity in inserts)
            {
                using (SqliteCommand command = new SqliteCommand(string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", name,
                    string.Join(", ", written.Select(p => "[" + p.Name + "]")), string.Join(", ", written.Select(p => "$" + p.Name))), connection, transaction))
                {
                    foreach (PropertyInfo p in written)
                        command.Parameters.AddWithValue("$" + p.Name, p.GetValue(entity) ?? DBNull.Value);
                    command.ExecuteNonQuery();
                }
                if (key != null && Column(key).IsDbGenerated && Column(key).AutoSync == AutoSync.OnInsert)
                {
                    using (SqliteCommand command = new SqliteCommand("SELECT last_insert_rowid()", connection, transaction))
                        key.SetValue(entity, System.Convert.ChangeType(command.ExecuteScalar(), key.PropertyType));
                }
            }
            foreach (TEntity entity in deletes)
            {
                // A row is matched by its key value alone, so an entity from any earlier
                // enumeration, or one built anew with the same key, deletes that row.
                using (SqliteCommand command = new SqliteCommand(string.Format("DELETE FROM [{0}] WHERE [{1}] = $key", name, key.Name), connection, transaction))
                {
                    command.Parameters.AddWithValue("$key", key.GetValue(entity));
                    command.ExecuteNonQuery();
                }
            }
            inserts.Clear();
            deletes.Clear();
        }

        /// <summary>
        /// Every enumeration builds new objects for all rows, so two reads give different instances
        /// for the same key, unlike LINQ to SQL's identity tracking; query operators then run in
        /// memory over the whole table, since this Table is only IEnumerable and not IQueryable.
        /// </summary>
        public IEnumerator<TEntity> GetEnumerator()
        {
            List<TEntity> rows = new List<TEntity>();
            using (SqliteConnection connection = context.Open())
            using (SqliteCommand command = new SqliteCommand(string.Format("SELECT {0} FROM [{1}]", string.Join(", ", columns.Select(p => "[" + p.Name + "]")), name), connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    TEntity entity = new TEntity();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        if (!reader.IsDBNull(i))
                            columns[i].SetValue(entity, System.Convert.ChangeType(reader.GetValue(i), columns[i].PropertyType, CultureInfo.InvariantCulture));
                    }
                    rows.Add(entity);
                }
            }
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static ColumnAttribute Column(PropertyInfo property)
        {
            return property.GetCustomAttribute<ColumnAttribute>();
        }

        private static string SqlType(Type type)
        {
            // The model holds ints and dates; SQLite keeps dates as text.
            return type == typeof(int) ? "INTEGER" : "TEXT";
        }
    }
}
