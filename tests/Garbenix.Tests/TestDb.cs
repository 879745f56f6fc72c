using System;
using System.IO;
using Garbenix;
using MjLib.DB;
using Xunit;

// The tests share the program's static state (GVar.Db, GVar.ConfigDB, Settings): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garbenix.Tests
{
    /// <summary>
    /// The CI database, opened the way App.OpenMainDb opens it (DbMySQL with the same extra connection text).
    /// Address and account come from the GARBENIX_DB_* variables that .ci/run sets.
    /// </summary>
    internal static class TestDb
    {
        public static string Env(string _name, string _default)
        {
            string value = Environment.GetEnvironmentVariable(_name);
            return string.IsNullOrEmpty(value) ? _default : value;
        }

        public static string Name => Env("GARBENIX_DB_NAME", "garbenix_test");

        /// <summary>Opens the shared test database and makes it GVar.Db.</summary>
        public static Database Open()
        {
            return Open(Name);
        }

        public static Database Open(string _dbName)
        {
            if (GVar.Db != null && GVar.Db.IsOpenedDB && GVar.Db.DbName == _dbName)
                return GVar.Db;
            if (GVar.Db != null)
                GVar.Db.CloseDB(true);

            Database db = new DbMySQL();
            bool opened = db.OpenDB(Env("GARBENIX_DB_HOST", "127.0.0.1"), _dbName, Env("GARBENIX_DB_USER", "test_vid"),
                Env("GARBENIX_DB_PASSWD", "testpw"),
                ";port=" + Env("GARBENIX_DB_PORT", "3306") + ";allow user variables=true;CharSet=utf8;default command timeout=0;");
            Assert.True(opened, "the CI database does not answer");
            GVar.Db = db;
            return db;
        }

        /// <summary>Creates (or re-creates) a database from src/Database/schema.sql and makes it GVar.Db.</summary>
        public static Database OpenFresh(string _dbName)
        {
            Database db = Open();
            db.ExecuteNonQuerySilent("DROP DATABASE IF EXISTS " + _dbName);
            db.ExecuteNonQuerySilent("CREATE DATABASE " + _dbName + " CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci");
            db = Open(_dbName);
            Assert.True(db.ExecuteNonQuerySilent(File.ReadAllText(SchemaPath())) >= 0, "schema.sql does not load");
            return db;
        }

        public static string SchemaPath()
        {
            string dir = AppContext.BaseDirectory;
            while (dir != null && File.Exists(Path.Combine(dir, "src", "Database", "schema.sql")) == false)
                dir = Path.GetDirectoryName(dir);
            Assert.NotNull(dir);
            return Path.Combine(dir, "src", "Database", "schema.sql");
        }
    }
}
