/*
 * Runs one SQL query against an Access file through OleDb and returns every row it yields as a
 * DataTable, opening and closing a connection for each call.
 */
using System.Data;
using System.Data.OleDb;

namespace App
{
    /// <summary>
    /// Reads an Access MDB file through the Jet provider.
    /// </summary>
    public static class Database
    {
        public static DataTable ToDataTable(string strSQL, string strMDBFile)
        {
            DataTable objTable = new DataTable();
            using (OleDbConnection objConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strMDBFile + ";"))
            {
                objConn.Open();
                // DataTable.Load reads all rows while the connection is still open, so the
                // returned table keeps its data after the using block closes the connection.
                using (OleDbCommand objCommand = new OleDbCommand(strSQL, objConn))
                    objTable.Load(objCommand.ExecuteReader());
            }
            return objTable;
        }
    }
}
