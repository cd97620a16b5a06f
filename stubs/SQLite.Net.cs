// Replacement for SQLite.Net-PCL, which the NuGet registry here does not serve: only the members
// that src/ calls, doing the real work on the SQLite file through Microsoft.Data.Sqlite. It is
// compiled into the tests alone; the UWP app uses the real package.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using SQLite.Net.Attributes;
using SQLite.Net.Platform.WinRT;

namespace SQLite.Net.Attributes
{
    /// <summary>
    /// Unlike the real connection, which opens the database file at construction, this one only
    /// keeps the path and ignores the platform argument, so the file first appears on the first
    /// command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }
}

namespace SQLite.Net.Platform.WinRT
{
    public class SQLitePlatformWinRT
    {
    }
}

namespace SQLite.Net
{
    public class SQLiteConnection : IDisposable
    {
        private readonly string mRetezec;
        private readonly bool mTicks;

        public SQLiteConnection(SQLitePlatformWinRT sqlitePlatform, string databasePath, bool storeDateTimeAsTicks = true)
        {
            mRetezec = new SqliteConnectionStringBuilder { DataSource = databasePath, Pooling = false }.ToString();
            mTicks = storeDateTimeAsTicks;
        }

        public int CreateTable<T>()
        {
            IEnumerable<string> lSloupce = Sloupce(typeof(T)).Select(p => "\"" + p.Name + "\" " + TypSloupce(p)
                + (p.IsDefined(typeof(PrimaryKeyAttribute)) ? " primary key" : "")
                + (p.IsDefined(typeof(AutoIncrementAttribute)) ? " autoincrement" : ""));
            // Unlike the real CreateTable, an existing table is left as it is, with no columns
            // added for new properties.
            return Proved("create table if not exists \"" + typeof(T).Name + "\" (" + string.Join(", ", lSloupce) + ")", null);
        }

        /// <summary>
        /// The real Table&lt;T&gt; returns a TableQuery that is read lazily; this one reads every
        /// row into a list at once.
        /// </summary>
        public IEnumerable<T> Table<T>() where T : new()
        {
            List<T> lRadky = new List<T>();
            PropertyInfo[] lSloupce = Sloupce(typeof(T));
            using (SqliteConnection lSpojeni = Otevri())
            {
                SqliteCommand lPrikaz = lSpojeni.CreateCommand();
                lPrikaz.CommandText = "select * from \"" + typeof(T).Name + "\"";
                using (SqliteDataReader lCtecka = lPrikaz.ExecuteReader())
                {
                    while (lCtecka.Read())
                    {
                        T lRadek = new T();
                        foreach (PropertyInfo lVlastnost in lSloupce)
                        {
                            lVlastnost.SetValue(lRadek, ZHodnoty(lCtecka[lVlastnost.Name], lVlastnost.PropertyType));
                        }
                        lRadky.Add(lRadek);
                    }
                }
            }
            return lRadky;
        }

        public int Insert(object obj)
        {
            PropertyInfo lKlic = Sloupce(obj.GetType()).FirstOrDefault(p => p.IsDefined(typeof(AutoIncrementAttribute)));
            PropertyInfo[] lSloupce = Sloupce(obj.GetType()).Where(p => p != lKlic).ToArray();
            string lSql = "insert into \"" + obj.GetType().Name + "\" (" + string.Join(", ", lSloupce.Select(p => "\"" + p.Name + "\""))
                + ") values (" + string.Join(", ", lSloupce.Select(p => "@" + p.Name)) + "); select last_insert_rowid()";
            using (SqliteConnection lSpojeni = Otevri())
            {
                SqliteCommand lPrikaz = Prikaz(lSpojeni, lSql, obj, lSloupce);
                long lId = (long)lPrikaz.ExecuteScalar();
                if (lKlic != null)
                {
                    lKlic.SetValue(obj, Convert.ChangeType(lId, lKlic.PropertyType));
                }
            }
            return 1;
        }

        public int Delete(object objectToDelete)
        {
            PropertyInfo lKlic = Klic(objectToDelete.GetType());
            // A type with no primary key makes First throw InvalidOperationException here, where
            // the real Delete throws NotSupportedException.
            return Proved("delete from \"" + objectToDelete.GetType().Name + "\" where \"" + lKlic.Name + "\" = @" + lKlic.Name,
                objectToDelete, lKlic);
        }

        public int Update(object obj)
        {
            PropertyInfo lKlic = Klic(obj.GetType());
            PropertyInfo[] lSloupce = Sloupce(obj.GetType()).Where(p => p != lKlic).ToArray();
            return Proved("update \"" + obj.GetType().Name + "\" set " + string.Join(", ", lSloupce.Select(p => "\"" + p.Name + "\" = @" + p.Name))
                + " where \"" + lKlic.Name + "\" = @" + lKlic.Name, obj, lSloupce.Append(lKlic).ToArray());
        }

        // Each call above opens and closes a connection of its own, so none is left to release.
        public void Dispose()
        {
        }

        private SqliteConnection Otevri()
        {
            SqliteConnection lSpojeni = new SqliteConnection(mRetezec);
            lSpojeni.Open();
            return lSpojeni;
        }

        private int Proved(string aSql, object aObjekt, params PropertyInfo[] aSloupce)
        {
            using (SqliteConnection lSpojeni = Otevri())
            {
                return Prikaz(lSpojeni, aSql, aObjekt, aSloupce).ExecuteNonQuery();
            }
        }

        private SqliteCommand Prikaz(SqliteConnection aSpojeni, string aSql, object aObjekt, IEnumerable<PropertyInfo> aSloupce)
        {
            SqliteCommand lPrikaz = aSpojeni.CreateCommand();
            lPrikaz.CommandText = aSql;
            foreach (PropertyInfo lVlastnost in aSloupce)
            {
                lPrikaz.Parameters.AddWithValue("@" + lVlastnost.Name, DoHodnoty(lVlastnost.GetValue(aObjekt)));
            }
            return lPrikaz;
        }

        private static PropertyInfo[] Sloupce(Type aTyp)
        {
            return aTyp.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToArray();
        }

        private static PropertyInfo Klic(Type aTyp)
        {
            return Sloupce(aTyp).First(p => p.IsDefined(typeof(PrimaryKeyAttribute)));
        }

        private string TypSloupce(PropertyInfo aVlastnost)
        {
            Type lTyp = aVlastnost.PropertyType;
            if (lTyp == typeof(int))
            {
                return "integer";
            }
            if (lTyp == typeof(DateTime))
            {
                return mTicks ? "bigint" : "datetime";
            }
            // Every type other than int and DateTime becomes varchar here, while the real mapping
            // gives long, bool, double and others their own SQL types.
            return "varchar";
        }

        private object DoHodnoty(object aHodnota)
        {
            if (aHodnota is DateTime lDatum)
            {
                return mTicks ? (object)lDatum.Ticks : lDatum.ToString("o");
            }
            return aHodnota ?? DBNull.Value;
        }

        private object ZHodnoty(object aHodnota, Type aTyp)
        {
            if (aHodnota is DBNull)
            {
                return null;
            }
            if (aTyp == typeof(DateTime))
            {
                return mTicks ? new DateTime((long)aHodnota) : DateTime.Parse((string)aHodnota, null, System.Globalization.DateTimeStyles.RoundtripKind);
            }
            return Convert.ChangeType(aHodnota, aTyp);
        }
    }
}
