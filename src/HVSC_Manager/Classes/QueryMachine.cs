using System;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace HVSC_Manager.Classes
{
    /// <summary>
    /// Runs the SIDID updates of a scan against a list: UpateSIDID finds the tune's rows by RelPath
    /// and ExecQuery writes the signature into them, on the thread that owns the list's grid. Each
    /// update is logged in QueryBuffer.
    /// </summary>
    public class QueryMachine
    {
        private readonly DataTable objTable;
        private readonly ISynchronizeInvoke objOwner;
        private string strSignature;
        private DataRow[] objRows = new DataRow[0];

        public StringWriter QueryBuffer = new StringWriter();
        public bool Closed;

        public QueryMachine(DataTable objTable, ISynchronizeInvoke objOwner)
        {
            this.objTable = objTable;
            this.objOwner = objOwner;
        }

        public DataRow[] UpateSIDID(string strSignature, string strRelPath)
        {
            this.strSignature = strSignature;
            objRows = Array.FindAll(objTable.Select(), row => string.Equals(row["RelPath"].ToString(), strRelPath, StringComparison.OrdinalIgnoreCase));
            return objRows;
        }

        public int ExecQuery()
        {
            Action update = delegate
            {
                foreach (DataRow row in objRows)
                    row["SIDID"] = strSignature;
            };
            if (objOwner != null && objOwner.InvokeRequired) objOwner.Invoke(update, null); else update();
            foreach (DataRow row in objRows)
                QueryBuffer.WriteLine(strSignature + " -> " + row["RelPath"]);
            return objRows.Length;
        }

        public void Close()
        {
            QueryBuffer.Close();
            Closed = true;
        }
    }
}
