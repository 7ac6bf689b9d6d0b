// Stand-in: the Entity Framework provider services for SQLite. They hand all on to those of
// System.Data.SQLite.Linq 1.0.115.5 but build the provider manifest themselves, since the Linq
// one calls a parser overload that System.Data.SQLite 2.0.4 no longer has.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.SQLite;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace SQLiteGlue
{
    public sealed class SQLiteProviderServicesGlue : DbProviderServices
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        private static readonly Type LinqServicesType = Type.GetType("System.Data.SQLite.Linq.SQLiteProviderServices, System.Data.SQLite.Linq", true);

        private static readonly Type ManifestType = Type.GetType("System.Data.SQLite.Linq.SQLiteProviderManifest, System.Data.SQLite.Linq", true);

        /// <summary>
        /// SQLiteFactory reads this field, set after the types above, of the type that its setting names.
        /// </summary>
        private static readonly SQLiteProviderServicesGlue Instance = new SQLiteProviderServicesGlue();

        private readonly DbProviderServices linqServices = (DbProviderServices)LinqServicesType.GetField("Instance", Hidden).GetValue(null);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return this.linqServices.CreateCommandDefinition(providerManifest, commandTree);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return this.linqServices.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // Does what the manifest's constructor does, but parses the token with the
            // four-argument ParseConnectionString.
            object manifest = FormatterServices.GetUninitializedObject(ManifestType);
            var reader = (XmlReader)ManifestType.GetMethod("GetProviderManifest", Hidden).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Hidden, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new object[] { reader });
            MethodInfo parse = typeof(SQLiteConnection).GetMethod("ParseConnectionString", Hidden, null, new[] { typeof(string), typeof(bool), typeof(bool), typeof(bool) }, null);
            var options = (SortedList<string, string>)parse.Invoke(null, new object[] { manifestToken, false, true, false });
            ManifestType.GetMethod("SetFromOptions", Hidden).Invoke(manifest, new object[] { options });
            return (DbProviderManifest)manifest;
        }
    }
}
