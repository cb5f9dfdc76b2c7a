// Stand-in for the Jet engine's database file (what an Access MDB holds), shared by the
// ADOX and System.Data.OleDb stand-ins. A database is a DataSet kept as XML with its schema
// in the file named by the connection string's "Data Source=".
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace JetStandIn
{
    internal static class JetStore
    {
        // The "Data Source=" value of a connection string such as
        // "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=/tmp/x.mdb;Jet OLEDB:Engine Type=5;".
        public static string DataSource(string connectionString)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                if (string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Trim('"', '\'');
            }
            throw new ArgumentException("The connection string has no Data Source: " + connectionString);
        }

        public static DataSet Load(string path)
        {
            var ds = new DataSet("Jet");
            try
            {
                var settings = new XmlReaderSettings { CheckCharacters = false };
                using (var reader = XmlReader.Create(path, settings))
                    ds.ReadXml(reader, XmlReadMode.ReadSchema);
            }
            catch (XmlException e)
            {
                throw new InvalidOperationException("Unrecognized database format '" + path + "'.", e);
            }
            ds.CaseSensitive = false;
            return ds;
        }

        // Entitize keeps "\r" and CheckCharacters=false keeps control characters, so every
        // string comes back exactly as it was stored.
        public static void Save(DataSet ds, string path)
        {
            var settings = new XmlWriterSettings { CheckCharacters = false, Indent = true, NewLineHandling = NewLineHandling.Entitize };
            using (var writer = XmlWriter.Create(path, settings))
                ds.WriteXml(writer, XmlWriteMode.WriteSchema);
        }
    }
}
