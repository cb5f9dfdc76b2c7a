using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CoreAudioApi;
using HVSC_Manager.Classes;

namespace HVSCScanner
{
    public partial class Form1 : Form
    {
        #region "Scan members"

        string PLAYLENGTH;
        private DataTable objDBTable = new DataTable();
        int intNumberCurrentFilenames;
        string LastFileScanned;
        string strConvertedSize;
        int intTotalScannedFiles;
        string strCurrentPathScanningForInformation;
        private DatabaseHandling thisDatabaseHandling = new DatabaseHandling();
        private string strCurrentHVSCAPP = Path.Combine(Application.StartupPath, "HVSCScanner.xml");
        private (string Name, string Reason) _s;

        int intSIDIDsongcount;
        private DataRow[] objQuery;
        private QueryMachine objConn;

        /// <summary>
        /// The composers of the scanned table, one row per author.
        /// </summary>
        private DataTable objDBComposerTable
        {
            get { return objDBTable.DefaultView.ToTable(true, "Author"); }
        }

        /// <summary>
        /// Updates the list the grid shows; a closed one is replaced by a new one on the next use.
        /// </summary>
        private QueryMachine querymachine
        {
            get
            {
                if (objConn == null || objConn.Closed)
                    objConn = new QueryMachine((DataTable)dataGridView1.DataSource, this);
                return objConn;
            }
        }

        private TextWriter objSIDIDQueryBuffer
        {
            get { return querymachine.QueryBuffer; }
        }

        /// <summary>
        /// Adds one scanned tune to objDBTable, with its STIL text and song lengths when those were
        /// loaded. RelPath is relative to the C64Music folder and '\'-separated, as STIL.txt and
        /// Songlengths.txt key it.
        /// </summary>
        private void DisplayInfo(string strFolder, string strFile, int intGroup, int intFolder, ArrayList list, string strGroupFolderInfo)
        {
            string strRelPath = strFile.Substring(strFile.ToLower().LastIndexOf("c64music") + 9).Replace('/', '\\');
            string strStil = "";
            string strRuntime = "";
            DataRow found;

            if (objSTIL.PrimaryKey.Length > 0 && (found = objSTIL.Rows.Find(strRelPath)) != null)
                strStil = found["STIL"].ToString();
            if (objRUNTIMES.PrimaryKey.Length > 0 && (found = objRUNTIMES.Rows.Find(strRelPath)) != null)
                strRuntime = found["Runtime"].ToString();

            objDBTable.Rows.Add(Path.GetFileName(strFile), strStil, list[0], list[1], list[2], list[3], list[4], "",
                Path.GetDirectoryName(strFile), strRelPath, strRuntime);

            LastFileScanned = strFile;
            intTotalScannedFiles++;
            strCurrentPathScanningForInformation = strRelPath;
        }

        private string GetMd5Hash(MD5 md5Hash, byte[] input)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in md5Hash.ComputeHash(input))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        private string ConvertToFileSize(long size, int unit)
        {
            return new FileSizeInfo(size, unit).Format;
        }

        /// <summary>
        /// A STIL.txt lying in the scanned folder: the collection's STIL entries go into the
        /// scanned list by RelPath.
        /// </summary>
        private void ImportStil(string strFolder, string strFile)
        {
            foreach (DataRow stil in LoadSTILtoDatatable().Rows)
            {
                DataRow tune = objBACKUP.Rows.Find(stil["RelPath"]);
                if (tune != null) tune["STIL"] = stil["STIL"];
            }
        }

        private string GetStilIP(string strFolder, string strFile)
        {
            string strStilIP = Path.Combine(strFolder, strFile);
            return File.Exists(strStilIP) ? File.ReadAllText(strStilIP) : "";
        }

        private void SaveTablesInFile(string strFile)
        {
            DataSet objTables = new DataSet("HVSCScanner");
            DataTable objEntries = objBACKUP.Copy();
            objEntries.TableName = "HVSCEntries";
            objTables.Tables.Add(objEntries);
            objTables.WriteXml(strFile, XmlWriteMode.WriteSchema);
        }

        #endregion

        #region "Lists"

        private DataTable GetDataTableFromMDB(string strMDBFile, BackgroundWorker worker)
        {
            worker.ReportProgress(0, "Loading " + strMDBFile);
            return App.Database.ToDataTable("select * from HVSCEntries", strMDBFile);
        }

        private void ColorDataGridRows(DataGridView objDataGridView)
        {
            foreach (DataGridViewRow row in objDataGridView.Rows)
                row.DefaultCellStyle.BackColor = (row.Index % 2 == 0) ? Color.White : Color.Gainsboro;
        }

        /// <summary>
        /// Gives the table the main list's columns.
        /// </summary>
        private DataTable CreateDataTableStructure(DataTable objTable)
        {
            foreach (DataColumn column in objBACKUP.Columns)
                objTable.Columns.Add(column.ColumnName, column.DataType);
            return objTable;
        }

        #endregion

        #region "Host"

        /// <summary>
        /// The Windows version's name, such as "Windows XP" or "Windows 7"; other platforms give
        /// their platform name only.
        /// </summary>
        private string getOSInfo()
        {
            if (osInfo.Platform != PlatformID.Win32NT)
                return osInfo.Platform.ToString();

            Version v = osInfo.Version;
            if (v.Major == 5 && v.Minor > 0) return "Windows XP";
            if (v.Major == 5) return "Windows 2000";
            if (v.Major == 6 && v.Minor == 0) return "Windows Vista";
            if (v.Major == 6 && v.Minor == 1) return "Windows 7";
            if (v.Major == 6 && v.Minor == 2) return "Windows 8";
            if (v.Major == 6 && v.Minor == 3) return "Windows 8.1";
            return "Windows " + v.Major;
        }

        /// <summary>
        /// The endpoint's volume changed: the volume slider follows it.
        /// </summary>
        private void AudioEndpointVolume_OnVolumeNotification(AudioVolumeNotificationData data)
        {
            MethodInvoker follow = delegate { trackBar1.Value = (int)Math.Round(data.MasterVolume * 100f); };
            if (InvokeRequired) BeginInvoke(follow); else follow();
        }

        #endregion
    }
}
