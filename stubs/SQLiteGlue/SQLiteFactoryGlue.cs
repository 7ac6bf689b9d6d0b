// Stand-in: the glue that Entity Framework 4 on Mono needs to run over System.Data.SQLite 2.0.4.
// Registered in <DbProviderFactories> as the System.Data.SQLite provider, it hands out the SQLite
// factory itself and, before the first context is made, mends two faults of that stack.
using System;
using System.Data.SQLite;
using System.Reflection;

namespace SQLiteGlue
{
    public static class SQLiteFactoryGlue
    {
        /// <summary>
        /// DbProviderFactories reads this field; the factory's services come from
        /// SQLiteProviderServicesGlue through the setting in System.Data.SQLite.dll.config.
        /// </summary>
        public static readonly SQLiteFactory Instance;

        static SQLiteFactoryGlue()
        {
            // Mono's System.Data.Entity lacks the schema resources that it asks for;
            // EntityFramework.dll holds them under the same names.
            AppDomain.CurrentDomain.ResourceResolve += (sender, e) => Assembly.Load("EntityFramework");

            // The SQL that the provider writes after an insert calls last_rows_affected(), which
            // only SQLite's own interop build defines.
            SQLiteConnection.Changed += (sender, e) =>
            {
                var connection = sender as SQLiteConnection;
                if (e.EventType == SQLiteConnectionEventType.Opened && connection != null)
                {
                    connection.BindFunction(
                        new SQLiteFunctionAttribute("last_rows_affected", 0, FunctionType.Scalar),
                        new LastRowsAffected(connection));
                }
            };

            Instance = SQLiteFactory.Instance;
        }

        private sealed class LastRowsAffected : SQLiteFunction
        {
            private readonly SQLiteConnection connection;

            public LastRowsAffected(SQLiteConnection connection)
            {
                this.connection = connection;
            }

            public override object Invoke(object[] args)
            {
                return this.connection.Changes;
            }
        }
    }
}
