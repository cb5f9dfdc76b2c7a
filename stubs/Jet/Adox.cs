// Stand-in for ADOX.CatalogClass (Microsoft ADO Ext. COM library), which creates an
// empty Access database. Here the database is the XML file described in JetStore.cs.
using System;
using System.Data;
using System.IO;
using JetStandIn;

namespace ADOX
{
    public class CatalogClass
    {
        // Creates the empty database file; fails if it already exists, like the real one.
        public object Create(string connectionString)
        {
            string path = JetStore.DataSource(connectionString);
            if (File.Exists(path))
                throw new InvalidOperationException("Database already exists: " + path);
            JetStore.Save(new DataSet("Jet"), path);
            return null;
        }
    }
}
