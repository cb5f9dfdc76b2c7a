/*
 * Runs external command-line tools (the sidid and siddump helpers, the player and its console
 * version) and returns or shows their results, parses the collection's STIL.txt and
 * Songlengths.txt into DataTables keyed by relative path, exports grid rows to an Access MDB file,
 * and loads the main grid from an MDB file or a playlist. Playback state is kept in form fields
 * shared by these methods: PlaySid returns the new player's process ID, while intSidPlayProcessID
 * is reset to zero by KillProcess and StopAllPlaying, and PausePlayer and ResumePlayer work as a
 * pair through bolPlayerPaused. Long loads run on BackgroundWorker threads and hand grid updates
 * back through Invoke. The parsing loops poll bolStopAction and throw to abort.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using ADOX;
using Csv;

namespace HVSCScanner
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// returns output of sidid
        /// </summary>
        /// <param name="strFolder"></param>
        /// <returns></returns>
        public string GetSIDIDOutput(string strFolder)
        {
            // The folder is wrapped in double quotes so a path containing spaces reaches the tool
            // as a single argument.
            strFolder = "\"" + strFolder + "\"";
            Process p = new Process();
            p.StartInfo.FileName = SIDIDPath;
            p.StartInfo.Arguments = strFolder;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            // Standard output is redirected so the tool's console text can be captured and
            // returned as a string, and no console window appears.
            p.StartInfo.RedirectStandardOutput = true;
            p.Start();
            // Reading to the end before WaitForExit lets the tool finish writing, because waiting
            // first could stall once the pipe buffer fills. The caller's thread is blocked until
            // the tool exits.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>
        /// returns output of siddump utility
        /// </summary>
        /// <param name="strFilename"></param>
        /// <returns></returns>
        public string GetSIDDUMPOutput(string strFilename)
        {
            // Without a configured path, the user is told and the literal text "error" is returned
            // in place of tool output, so callers always receive a string.
            if (SIDDUMPPath != null && SIDDUMPPath != "")
            {
                // GetDefaultTune supplies the subtune for -a. The -t length, however, is read from
                // the grid's current row and not from strFilename, so the current row must be the
                // tune being dumped.
                int resultSDP = GetDefaultTune(strFilename);

                strFilename = "\"" + strFilename + "\"";

                // For default tune 2 and a Runtime of "3:05", the arguments become -a2 -s -t185
                // "path". GetCurrentTuneSonglength returns 100 seconds when the runtime cannot be
                // parsed.
                string strarg = "-a" + resultSDP + " -s -t" + GetCurrentTuneSonglength(dataGridView1.CurrentRow.Index) + " " + strFilename;

                Process p = new Process();
                p.StartInfo.FileName = SIDDUMPPath;
                p.StartInfo.Arguments = strarg;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
            else
            {
                MessageBox.Show("No Siddump path defined");
                return "error";
            }
        }

        /// <summary>
        /// Replaces every control character (tab, CR, LF and the like) with a space, so the length
        /// stays the same. Null or empty input is returned unchanged.
        /// </summary>
        private string CleanString(string s)
        {
            if (s != null && s.Length > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
                foreach (char c in s)
                {
                    sb.Append(char.IsControl(c) ? ' ' : c);
                }
                s = sb.ToString();
            }
            return s;
        }

        /// <summary>
        /// Returns the chosen file's full path, or null when the dialog is cancelled.
        /// </summary>
        private string SelectFile(string strBasepath)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = strBasepath;
            fd.Title = "please choose ..";
            return (fd.ShowDialog() == DialogResult.OK) ? fd.FileName : null;
        }

        /// <summary>
        /// Takes the first four characters, so "1987 Some Group" yields "1987". Input shorter than
        /// four characters makes Substring throw.
        /// </summary>
        private string GetYear(string strString)
        {
            return strString.Substring(0, 4);
        }

        /// <summary>
        /// Builds a table of STIL text keyed by relative path. It reads DOCUMENTS\STIL.txt under
        /// the root up to "C64Music", filters the lines, and joins them into records: a line
        /// starting with "/" opens a new record, and any other line is appended to the current one.
        /// Records containing "TITLE:" are then split at their first space into path and content.
        /// Any exception, including the abort request, ends loading silently and returns whatever
        /// was built so far.
        /// </summary>
        private DataTable LoadSTILtoDatatable()
        {
            DataTable dTable = new DataTable();
            dTable.Clear();
            if (this.HVSCBasePath == "")
            {
                MessageBox.Show("HSVC Path not defined");
                return dTable;
            }

            try
            {
                lbl_info.Text = "Loading STIL";
                // LastIndexOf finds the last "C64Music" and +8 keeps that word, so
                // D:\HVSC\C64Music\MUSICIANS becomes D:\HVSC\C64Music.
                string strBaseDir = this.HVSCBasePath.Substring(0, this.HVSCBasePath.LastIndexOf("C64Music") + 8);
                // DoEvents pumps pending window messages, so the label change is painted and a
                // stop request can set bolStopAction while the loops run.
                Application.DoEvents();
                StringBuilder sb = new StringBuilder();

                using (StreamReader reader = new StreamReader(strBaseDir + @"\DOCUMENTS\STIL.txt"))
                {
                    string tLine = "";
                    int iLineCounter = 0;
                    ArrayList strList = new ArrayList();

                    lbl_info.Text = "Parsing STIL";
                    System.Windows.Forms.Application.DoEvents();

                    // tLine starts out empty so the loop runs at least once. It ends after
                    // ReadLine returns null at the end of the file.
                    while (tLine != null)
                    {
                        if (bolStopAction == true)
                            throw new ArgumentException("Aborted!");
                        
                        tLine = reader.ReadLine();
                        //ignore first lines
                        if (iLineCounter > 30 && tLine != null && tLine.Contains("##") == false && tLine.Length > 1)
                        {
                            strList.Add(tLine.Replace("'", "'"));
                        }
                        iLineCounter++;
                    }

                    reader.Close();

                    for (int j = 0; j < strList.Count; j++)
                    {
                        //handle multiple author lines...
                        if (strList[j] != null && strList[j].ToString().Substring(0, 1).ToString() == "/")
                        {
                            string otherAuthor = strList[j].ToString().Substring(1).Trim();
                            sb.Append("<newline>" + otherAuthor);
                        }
                        else
                        {
                            // Any other line joins the current record after a single space, so
                            // each record ends up as one line: its path first, then all of its
                            // text.
                            sb.Append(" " + strList[j].ToString().Trim());
                        }
                    }
                    string strFile = sb.ToString();
                    // Every forward slash becomes a backslash, including slashes inside text
                    // fields, so record paths match the backslash form of RelPath used by the
                    // grid.
                    strFile = strFile.Replace(@"/", @"\");

                    //split into array
                    arrSTIL.Clear();
                    // arrSTIL is a form field that is cleared and refilled on each load, so it
                    // holds the raw records of the latest load. Any text before the first marker
                    // becomes element 0.
                    arrSTIL.AddRange(Regex.Split(strFile, "<newline>"));
                    dTable.Columns.Add("STIL", typeof(string));
                    dTable.Columns.Add("RelPath", typeof(string));

                    //we search for identifier later
                    dTable.PrimaryKey = new DataColumn[] { dTable.Columns["RelPath"] };

                    for (int i = 0; i < arrSTIL.Count; i++)
                    {
                        if (bolStopAction == true)
                            throw new ArgumentException("Aborted!");

                        if (arrSTIL[i].ToString().Contains("TITLE:"))
                        {
                            if (bolStopAction == true)
                                throw new ArgumentException("Aborted!");

                            // The record "A\Abc\Tune.sid TITLE: X" splits at its first space into
                            // the path A\Abc\Tune.sid and the content "TITLE: X".
                            string strPath = arrSTIL[i].ToString().Substring(0, arrSTIL[i].ToString().IndexOf(" ")).Trim();
                            string strContent = arrSTIL[i].ToString().Substring(arrSTIL[i].ToString().IndexOf(" ")).Trim();

                            // The text before the first marker begins with a space, so its path
                            // comes out empty and it is not added.
                            if (strPath != "")
                                dTable.Rows.Add(strContent, strPath);
                            continue;
                        }
                    }
                    lbl_info.Text = "";
                }
            }
            catch (Exception)
            {
            }
            return dTable;
        }

        /// <summary>
        /// Builds a table of run times keyed by relative path from DOCUMENTS\Songlengths.txt under
        /// the C64Music root. All lines are concatenated and then split on ";". Each piece
        /// containing ".sid" is cut into a path and the text after its "=". Any exception outside
        /// the per-piece try, including the abort, returns the table built so far.
        /// </summary>
        private DataTable LoadSNGLengthToDatatable()
        {
            DataTable dTable = new DataTable();
            dTable.Clear();
            if (this.HVSCBasePath == "")
            {
                MessageBox.Show("Songlenght.txt Path not defined");
                return dTable;
            }

            try
            {
                if (bolStopAction == true)
                    throw new ArgumentException("Aborted!");

                lbl_Scanstatus.Text = "Loading Songlengths";
                //Load Songlengths
                string strBaseDir = this.HVSCBasePath.Substring(0, this.HVSCBasePath.LastIndexOf("C64Music") + 8);
                Application.DoEvents();
                StringBuilder sb = new StringBuilder();
                using (StreamReader reader = new StreamReader(strBaseDir + @"\DOCUMENTS\Songlengths.txt"))
                {
                    string tLine = "";
                    int iLineCounter = 0;
                    ArrayList strList = new ArrayList();

                    lbl_Scanstatus.Text = "Parsing Songlengths";
                    System.Windows.Forms.Application.DoEvents();

                    while (tLine != null)
                    {
                        if (bolStopAction == true)
                            throw new ArgumentException("Aborted!");

                        tLine = reader.ReadLine();
                        // Lines are appended with no separator, so line breaks disappear and only
                        // ";" divides the pieces.
                        if (tLine != null)
                        {
                            sb.Append(tLine);
                        }
                        iLineCounter++;
                    }
                    reader.Close();
                    strList.AddRange(Regex.Split(sb.ToString(), ";"));
                    dTable.Columns.Add("Runtime", typeof(string));
                    dTable.Columns.Add("RelPath", typeof(string));

                    //we gonna look for keys in here when numplaying..
                    dTable.PrimaryKey = new DataColumn[] { dTable.Columns["RelPath"] };

                    for (int i = 0; i < strList.Count; i++)
                    {
                        if (bolStopAction == true)
                            throw new ArgumentException("Aborted!");

                        // The test requires ".sid" beyond index 0, so a piece that begins with
                        // ".sid" is ignored.
                        if (strList[i].ToString().IndexOf(".sid") > 0)
                        {
                            if (bolStopAction == true)
                                throw new ArgumentException("Aborted!");

                            // An abort thrown inside this try is caught by the catch below and the
                            // loop continues. The check at the top of the next iteration then
                            // throws it again outside, where it ends loading.
                            try
                            {
                                if (bolStopAction == true)
                                    throw new ArgumentException("Aborted!");

                                // Starting at index 2 with length IndexOf(".sid")+2 drops the
                                // first two characters and ends the path just after ".sid". The
                                // piece " /A/B.sid=3:02" gives path A/B.sid, stored as A\B.sid,
                                // and runtime "3:02".
                                string strPath = strList[i].ToString().Substring(2, strList[i].ToString().IndexOf(".sid") + 2).Trim();
                                string strtRunLength = strList[i].ToString().Substring(strList[i].ToString().IndexOf("=") + 1).Trim();
                                dTable.Rows.Add(strtRunLength, strPath.Replace(@"/", @"\"));
                                continue;
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }
                    lbl_Scanstatus.Text = "";
                }
            }
            catch (Exception)
            {
            }
            return dTable;
        }

        /// <summary>
        /// Exports every row of the main grid into table HVSCEntries of an MDB file chosen by the
        /// user. Any existing file is deleted, then a database is created through ADOX and the
        /// eleven-column table is added; failures in either step are ignored. Rows are inserted
        /// from cells 0 to 10 in order, so the grid's first eleven columns must line up with the
        /// INSERT column list. A row whose insert throws is skipped without notice.
        /// </summary>
        public void DumpMainView()
        {
            if (dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("No entries to dump");
                return;
            }
            else
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Access (MDB) File|*.mdb";
                saveFileDialog1.Title = "Save Data to MDB File";
                // The dialog result is not read. A cancelled dialog normally leaves FileName
                // empty, which is what the test below checks.
                saveFileDialog1.ShowDialog();

                if (saveFileDialog1.FileName != "")
                {
                    if (File.Exists(saveFileDialog1.FileName))
                        File.Delete(saveFileDialog1.FileName);

                    ADOX.CatalogClass objNewDatabase = new ADOX.CatalogClass();

                    // Engine Type=5 selects the Jet 4 file format. The same string is used both
                    // for ADOX creation and for the OleDb connection.
                    string strConnectionAttribute = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + saveFileDialog1.FileName + ";Jet OLEDB:Engine Type=5;";

                    try
                    {
                        //create MDB
                        objNewDatabase.Create(strConnectionAttribute);
                    }
                    catch (Exception) //fail if it already exists
                    { }

                    OleDbConnection myAccessConn = new OleDbConnection(strConnectionAttribute);
                    myAccessConn.Open();

                    OleDbCommand myAccessCommand = myAccessConn.CreateCommand();

                    try //fail if it already exists
                    {
                        // Filename holds at most 50 characters, and every other field is a MEMO.
                        myAccessCommand.CommandText = "CREATE TABLE HVSCEntries(Filename VARCHAR(50),STIL MEMO,Author MEMO,Songname MEMO,ReleaseYear MEMO,Copyright MEMO,SIDData MEMO,SIDID MEMO,Path MEMO,RelPath MEMO,Runtime MEMO)";
                        myAccessCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    { }

                    long rows = dataGridView1.Rows.Count;
                    long i = 1;

                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        try
                        {
                            lbl_info.Text = "Dumping row " + i + " of " + rows;

                            // OLE DB binds "?" markers by position, so the @p names carry no
                            // meaning and only the order of the AddWithValue calls matters. A null
                            // cell makes Value.ToString() throw, and that row is skipped.
                            myAccessCommand.CommandText = @"INSERT INTO HVSCEntries (Filename, STIL, Author, Songname, ReleaseYear, Copyright, SIDData, SIDID, Path, RelPath, Runtime)" +
                                                            @"VALUES (?,?,?,?,?,?,?,?,?,?,?)";
                            // The same command object is reused for every row, so its parameters
                            // are cleared first; otherwise each row would add eleven more.
                            myAccessCommand.Parameters.Clear();
                            for (int c = 0; c <= 10; c++)
                                myAccessCommand.Parameters.AddWithValue("@p" + c, c == 6 ? StripString(row.Cells[c].Value.ToString()) : row.Cells[c].Value.ToString());

                            myAccessCommand.ExecuteNonQuery();
                            // DoEvents lets the "Dumping row i of n" label repaint between
                            // inserts.
                            Application.DoEvents();
                        }
                        catch (Exception)
                        { }

                        i++;
                    }
                    myAccessConn.Close();
                    lbl_info.Text = "";
                }
            }
        }

        /// <summary>
        /// Performs the same export as DumpMainView but reads rows from dataGridView2, whose
        /// columns 0 to 10 must follow the same INSERT order.
        /// </summary>
        public void DumpSecondaryView()
        {
            if (dataGridView2.Rows.Count < 1)
            {
                MessageBox.Show("No entries to dump");
                return;
            }
            else
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Access (MDB) File|*.mdb";
                saveFileDialog1.Title = "Save Data to MDB File";
                saveFileDialog1.ShowDialog();

                if (saveFileDialog1.FileName != "")
                {
                    if (File.Exists(saveFileDialog1.FileName))
                        File.Delete(saveFileDialog1.FileName);

                    ADOX.CatalogClass objNewDatabase = new ADOX.CatalogClass();

                    string strConnectionAttribute = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + saveFileDialog1.FileName + ";Jet OLEDB:Engine Type=5;";

                    try
                    {
                        //create MDB
                        objNewDatabase.Create(strConnectionAttribute);
                    }
                    catch (Exception) //fail if it already exists
                    { }

                    OleDbConnection myAccessConn = new OleDbConnection(strConnectionAttribute);
                    myAccessConn.Open();

                    OleDbCommand myAccessCommand = myAccessConn.CreateCommand();

                    try //fail if it already exists
                    {
                        myAccessCommand.CommandText = "CREATE TABLE HVSCEntries(Filename VARCHAR(50),STIL MEMO,Author MEMO,Songname MEMO,ReleaseYear MEMO,Copyright MEMO,SIDData MEMO,SIDID MEMO,Path MEMO,RelPath MEMO,Runtime MEMO)";
                        myAccessCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    { }

                    long rows = dataGridView2.Rows.Count;
                    long i = 1;

                    foreach (DataGridViewRow row in dataGridView2.Rows)
                    {
                        try
                        {
                            lbl_info.Text = "Dumping row " + i + " of " + rows;

                            myAccessCommand.CommandText = @"INSERT INTO HVSCEntries (Filename, STIL, Author, Songname, ReleaseYear, Copyright, SIDData, SIDID, Path, RelPath, Runtime)" +
                                                            @"VALUES (?,?,?,?,?,?,?,?,?,?,?)";
                            myAccessCommand.Parameters.Clear();
                            for (int c = 0; c <= 10; c++)
                                myAccessCommand.Parameters.AddWithValue("@p" + c, c == 6 ? StripString(row.Cells[c].Value.ToString()) : row.Cells[c].Value.ToString());

                            myAccessCommand.ExecuteNonQuery();
                            Application.DoEvents();
                        }
                        catch (Exception)
                        { }

                        i++;
                    }
                    myAccessConn.Close();
                    lbl_info.Text = "";
                }
            }
        }

        public string StripString(string targetString)
        {
            // \W* matches runs of non-word characters, including empty matches, so everything
            // other than letters, digits and underscore is removed: "A-1 b!" becomes "A1b".
            return Regex.Replace(targetString, @"\W*", "");
        }

        /// <summary>
        /// Loads HVSCEntries from an MDB file chosen by the user into the main grid and objBACKUP
        /// on a worker thread. When the worker finishes, the main view is marked active, rows are
        /// colored and the composer list is refilled. Cancelling the dialog leaves the path empty
        /// and nothing is loaded.
        /// </summary>
        private void ConnectMDB()
        {
            string strMDBFile = "";
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "Access MDB (*.mdb)|*.mdb";

            if (op.ShowDialog() == DialogResult.OK)
                strMDBFile = op.FileName;

            if (strMDBFile == "")
                return;

            DataTable dTable = new DataTable();
            var backgroundWorker_LOADMDB = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            backgroundWorker_LOADMDB.ProgressChanged += (sender, e) =>
            {
                lbl_info.Text = (string)e.UserState;
            };

            backgroundWorker_LOADMDB.DoWork += (sender, e) =>
            {
                // Lcase lowers Runtime before comparing, so rows with "99" or "unknown" in any
                // letter case are left out.
                var dt = App.Database.ToDataTable("select * from HVSCEntries where (Lcase(Runtime) <> \"99\" and Lcase(Runtime) <>\"unknown\")", strMDBFile);

                // DoWork runs off the UI thread, so the grid assignment goes through Invoke when
                // the grid requires it.
                if (dataGridView1.InvokeRequired)
                {
                    dataGridView1.Invoke((MethodInvoker)(() => dataGridView1.DataSource = objBACKUP = dt));
                }
                else
                    dataGridView1.DataSource = objBACKUP = dt;
                // Rows are sorted newest first by the CreateDate column, which the loaded table
                // must contain.
                dataGridView1.Sort(dataGridView1.Columns["CreateDate"], ListSortDirection.Descending);
            };

            backgroundWorker_LOADMDB.RunWorkerCompleted += (sender, e) =>
            {
                lbl_info.Text = "";
                bolSecondViewActive = false;
                ColorDataGridRows(dataGridView1);
                FillComposersDDL();
            };

            backgroundWorker_LOADMDB.RunWorkerAsync();
        }

        private string RemoveWhitespaces(string strString)
        {
            // Each run of whitespace becomes a single ";": "a  b\tc" gives "a;b;c", and "Song
            // Name" becomes "Song;Name".
            Regex r = new Regex(@"\s+");
            return r.Replace(strString, ";");
        }

        /// <summary>
        /// Lists the distinct folders of the main grid's tunes. A RelPath of A\Abc\Tune.sid yields
        /// HVSCBasePath + "\A\Abc". A RelPath with no backslash makes LastIndexOf return -1 and
        /// Substring throw.
        /// </summary>
        private ArrayList EnumerateHVSCFolders()
        {
            ArrayList arr = new ArrayList();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {

                arr.Add(this.HVSCBasePath + @"\" + row.Cells["RelPath"].Value.ToString().Substring(0, row.Cells["RelPath"].Value.ToString().LastIndexOf(@"\")));

            }
            return RemoveDups(arr);

        }

        /// <summary>
        /// Returns a new, sorted list of the trimmed items without duplicates, so [" b", "a", "b "]
        /// gives ["a", "b"]. The comparison is case-sensitive. Null input is returned as null, and
        /// a null item throws inside the try and is skipped.
        /// </summary>
        public ArrayList RemoveDups(ArrayList items)
        {
            ArrayList result = new ArrayList();
            if (items == null)
                return items;
            foreach (string item in items)
            {
                try
                {
                    if (!result.Contains(item.Trim()))
                    {
                        result.Add(item.Trim());
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Reads a playlist file into an eleven-column table on a worker thread and binds it to
        /// dataGridView1 and objBACKUP. A path containing ".csv" is parsed with the Csv library by
        /// header name; any other file is split into lines and then on ";". Every field passes
        /// through RemoveWhitespaces.
        /// </summary>
        private void LoadPlaylist(string strPlaylist, System.Windows.Forms.DataGridView objDataGridView)
        {
            DataTable dTable = new DataTable();
            var backgroundWorker_LOADPLAYLIST = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            backgroundWorker_LOADPLAYLIST.ProgressChanged += (sender, e) =>
            {
                this.lbl_info.Text = (string)e.UserState;
            };

            backgroundWorker_LOADPLAYLIST.DoWork += (sender, e) =>
            {
                dTable = new DataTable();
                string strData = File.ReadAllText(strPlaylist);

                dTable.Columns.Add("Filename", typeof(string));
                dTable.Columns.Add("STIL", typeof(string));
                dTable.Columns.Add("Author", typeof(string));
                dTable.Columns.Add("Songname", typeof(string));
                dTable.Columns.Add("ReleaseYear", typeof(string));
                dTable.Columns.Add("Copyright", typeof(string));
                dTable.Columns.Add("SIDData", typeof(string));
                dTable.Columns.Add("SIDID", typeof(string));
                dTable.Columns.Add("Path", typeof(string));
                dTable.Columns.Add("Relpath", typeof(string));
                dTable.Columns.Add("Runtime", typeof(string));

                // The worker thread cannot set the label directly, so the change goes through
                // Invoke.
                lbl_info.Invoke((MethodInvoker)delegate
                {
                    lbl_info.Text = "Loading Playlist";
                });

                // The test looks for ".csv" anywhere in the lowercased path, not only at its end.
                if (strPlaylist.ToLower().Contains(".csv"))
                {
                    // Each CSV row is read by header name, so the file's headers must match the
                    // names used below, including "Relpath".
                    var lines = CsvReader.ReadFromText(strData);


                    foreach (var line in lines)
                    {
                        dTable.Rows.Add(RemoveWhitespaces(line["Filename"]), RemoveWhitespaces(line["STIL"]),
                        RemoveWhitespaces(line["Author"]), RemoveWhitespaces(line["Songname"]), RemoveWhitespaces(line["ReleaseYear"]), RemoveWhitespaces(line["Copyright"]), RemoveWhitespaces(line["SIDData"]), RemoveWhitespaces(line["SIDID"]), RemoveWhitespaces(line["Path"]), RemoveWhitespaces(line["Relpath"]), RemoveWhitespaces(line["Runtime"]));
                    }

                    dataGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataGridView1.DataSource = objBACKUP = dTable;
                        ColorDataGridRows(dataGridView1);
                        FillComposersDDL();
                    });
                }
                else
                {
                    // Splitting on all three line-ending forms handles files written with Windows,
                    // Unix or old Mac line endings.
                    string[] strLines = strData.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

                    foreach (string line in strLines)
                    {
                        // Only lines containing ";" are read as rows, and such a line needs at
                        // least eleven fields because indices 0 to 10 are used. For example,
                        // "a;b;c;d;e;f;g;h;i;A\x.sid;3:02" fills one row. A row with an empty
                        // tenth field (RelPath) is skipped.
                        if (line.Contains(";"))
                        {

                            string[] strValues = line.Split(new[] { ";" }, StringSplitOptions.None);
                            if (strValues[9] != "")
                            {
                                dTable.Rows.Add(RemoveWhitespaces(strValues[0]), RemoveWhitespaces(strValues[1]),
                                RemoveWhitespaces(strValues[2]), RemoveWhitespaces(strValues[3]), RemoveWhitespaces(strValues[4]), RemoveWhitespaces(strValues[5]), RemoveWhitespaces(strValues[6]), RemoveWhitespaces(strValues[7]), RemoveWhitespaces(strValues[8]), RemoveWhitespaces(strValues[9]), RemoveWhitespaces(strValues[10]));
                            }
                        }
                    }

                }

                dataGridView1.Invoke((MethodInvoker)delegate
                {

                    dataGridView1.DataSource = objBACKUP = dTable;
                    ColorDataGridRows(dataGridView1);
                    FillComposersDDL();
                });
            };

            backgroundWorker_LOADPLAYLIST.RunWorkerCompleted += (sender, e) =>
            {
                // Once loading ends, the first tab is shown and the status label is cleared.
                tabControl1.SelectedIndex = 0;
                lbl_info.Text = "";
            };

            // At start the window has no handle yet for the worker's Invoke: start it on Load.
            if (IsHandleCreated) backgroundWorker_LOADPLAYLIST.RunWorkerAsync();
            else Load += (sender, e) => backgroundWorker_LOADPLAYLIST.RunWorkerAsync();
        }

        /// <summary>
        /// Stores each column as "Header,DisplayIndex,Width;" in the registry value
        /// DataGridViewSettings, for example "Author,2,120;Songname,3,200;". Nothing is saved while
        /// the grid has no data source.
        /// </summary>
        private void SaveDataGridSettings()
        {
            string strGridSetup = "";
            if (dataGridView1.DataSource != null)
            {
                foreach (DataGridViewColumn dc in dataGridView1.Columns)
                {
                    strGridSetup = strGridSetup + dc.HeaderText + "," + dc.DisplayIndex.ToString() + "," + dc.Width.ToString() + ";";
                }
                SettingsRegKey.SetValue("DataGridViewSettings", strGridSetup);
            }

        }

        /// <summary>
        /// Reverses that format by splitting on ";" and then ",". Each entry whose header matches a
        /// column sets that column's display index and width. Entries that match no column, usually
        /// including the empty one after the trailing ";", are ignored. A missing value or a bad
        /// number ends the method quietly.
        /// </summary>
        private void LoadDataGridSettings()
        {
            try
            {
                string strDataGridSettings = SettingsRegKey.GetValue("DataGridViewSettings").ToString();
                ArrayList arrAllColumns = new ArrayList();
                arrAllColumns.AddRange(strDataGridSettings.Split(new char[] { ';' }));

                for (int i = 0; i < arrAllColumns.Count; i++)
                {
                    ArrayList arrSingleSetting = new ArrayList();
                    arrSingleSetting.AddRange(arrAllColumns[i].ToString().Split(new char[] { ',' }));

                    foreach (DataGridViewColumn dc in dataGridView1.Columns)
                    {
                        if (dc.HeaderText == arrSingleSetting[0].ToString())
                        {
                            dc.DisplayIndex = Convert.ToInt32(arrSingleSetting[1].ToString());
                            dc.Width = Convert.ToInt32(arrSingleSetting[2].ToString());
                        }
                    }

                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Returns true if the process was found and Kill was called, and false if the lookup or
        /// the kill threw, for example because the process had already exited. Either way
        /// intSidPlayProcessID is reset to 0, even when intProcessID named some other process.
        /// </summary>
        private bool KillProcess(int intProcessID)
        {
            try
            {
                Process p = Process.GetProcessById(intProcessID);
                p.Kill();
                intSidPlayProcessID = 0;
                return true;
            }

            catch (Exception)
            {
                intSidPlayProcessID = 0;
                return false;
            }
        }

        private int GetCurrentRowAfterSorting(string strLastRelPath)
        {

            // Finds the row whose RelPath equals strCurrentRelPathPlaying and returns its index.
            // When no row matches, 0 is returned, which is the first row.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["RelPath"].Value.ToString() == strCurrentRelPathPlaying)
                    return row.Index;
            }
            return 0;
        }

        /// <summary>
        /// Converts the given row's Runtime into seconds. For "3:05 1:20(G)" with trackBar2 at 2,
        /// it picks "1:20(G)", cuts it to "1:20", pads it to "01:20" and parses "00:01:20" as 80
        /// seconds. Any failure, including a track bar value past the list, returns 100.
        /// </summary>
        private int GetCurrentTuneSonglength(int intIndex)
        {
            try
            {
                string strRunTime = dataGridView1.Rows[intIndex].Cells["RunTime"].Value.ToString();
                string strRuntime = dataGridView1.Rows[intIndex].Cells["Runtime"].Value.ToString();

                Array arrRuntime = strRuntime.Split(new char[] { ' ' });
                
                // Several space-separated times stand for several subtunes. trackBar2 counts from
                // 1, hence the -1.
                if (arrRuntime.Length > 1)
                {
                    strRunTime = arrRuntime.GetValue(trackBar2.Value - 1).ToString();
                }

                if (strRunTime.Contains("("))
                {
                    strRunTime = strRunTime.Substring(0, strRunTime.IndexOf('('));
                }
                else if (strRunTime.Contains(" "))
                {
                    strRunTime = strRunTime.Substring(0, strRunTime.IndexOf(' ')).Trim();
                }

                if (strRunTime.IndexOf(':') == 1)
                    strRunTime = strRunTime = "0" + strRunTime;

                // The "00:" prefix makes TimeSpan.Parse read minutes:seconds; "3:05" alone would
                // be read as hours:minutes.
                strRunTime = "00:" + strRunTime; //fix h necessary for timespan
                double songLengthInSeconds = TimeSpan.Parse(strRunTime).TotalSeconds;

                // Convert.ToInt32 rounds fractional seconds to the nearest whole number, sending
                // .5 to the even neighbour.
                return Convert.ToInt32(songLengthInSeconds);
            }
            catch (Exception)
            {
                return 100; //default
            }
        }

        /// <summary>
        /// Parses a full time string such as "00:03:05" into 185 seconds. A bare "3:05" would parse
        /// as 3 hours 5 minutes (11100 seconds), so callers must include the hours. Failure returns
        /// 100.
        /// </summary>
        private int GetCurrentTuneSonglength(string strValue)
        {
            try
            {
                double songLengthInSeconds = TimeSpan.Parse(strValue).TotalSeconds;
                return Convert.ToInt32(songLengthInSeconds);
            }
            catch (Exception)
            {
                return 100; //default
            }
        }

        private string FormatSecondsToString(int seconds)
        {
            // 185 gives "00:03:05". Values of 86400 seconds or more roll over into days, which the
            // format leaves out, so 90061 prints as "01:01:01".
            TimeSpan duration = new TimeSpan(0, 0, 0, seconds, 0);
            return String.Format("{0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
        }

        /// <summary>
        /// Copies the row at intCurrentTuneInDataGridView into CurrentSidTune, so that index must
        /// be valid before anything else happens. The method then switches to the first tab, kills
        /// any previous player and starts the player on strFile. It returns the new process ID, or
        /// 0 when the file is missing or the start fails, with the reason shown in lbl_info.
        /// </summary>
        private int PlaySid(string strFile, int intTune)
        {
            CurrentSidTune.author = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Author"].Value.ToString();
            CurrentSidTune.copyright = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Copyright"].Value.ToString();
            CurrentSidTune.filename = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Filename"].Value.ToString();
            CurrentSidTune.path = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Path"].Value.ToString();
            CurrentSidTune.releaseyear = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["ReleaseYear"].Value.ToString();
            CurrentSidTune.relpath = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["RelPath"].Value.ToString();
            CurrentSidTune.runtime = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Runtime"].Value.ToString();
            CurrentSidTune.sidid = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["SIDID"].Value.ToString();
            CurrentSidTune.songname = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Songname"].Value.ToString();
            CurrentSidTune.stil = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["STIL"].Value.ToString();

            tabControl1.SelectedIndex = 0;

            if (intSidPlayProcessID > 0)
                KillProcess(intSidPlayProcessID);

            intTimesPlayed = 1;
            string strtune = "";

            // A tune above 0 adds "-o<n> ", so tune 3 with C:\x.sid gives -o3 "C:\x.sid". With 0
            // the player picks its own default.
            if (intTune > 0)
                strtune = "-o" + intTune.ToString() + " ";

            if (!File.Exists(strFile))
            {
                lbl_info.Text = "SidFile not found";
                return 0;
            }
            else
            {
                try
                {
                    iScroll = 0;
                    // The player is started through a helper that takes the player path, the
                    // arguments and the desktop name "sidplaydesktop". The volume is reset once
                    // the process exists.
                    Process p = Onyeyiri.Desktop.CreateProcess(SIDPLAYPath, strtune + "\"" + strFile + "\"", "sidplaydesktop");
                    ResetVolume();
                    return p.Id;
                }
                catch (Exception ex)
                {
                    lbl_info.Text = ex.Message;
                    return 0;

                }
            }
        }

        private void Sid2Wav(string strFile)
        {
            // The console player must exist at SIDPLAYDOSPath before anything is asked of the
            // user.
            if (!System.IO.File.Exists(SIDPLAYDOSPath))
            {
                System.Windows.Forms.MessageBox.Show("Sidplay commandline version not found!");
                return;
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Filter = "WAVE (WAV) File|*.WAV";
            saveFileDialog1.Title = "Save SID to WAV File";
            // The suggested name is the tune's with ".wav" for ".sid" in any case, so saving it
            // never writes over the tune. Cancel converts nothing.
            saveFileDialog1.FileName = Path.ChangeExtension(strFile, ".wav");
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            // For output C:\t.wav and tune C:\t.sid, the arguments are -t:"C:\t.wav" "C:\t.sid".
            string strarg = "-t:\"" + saveFileDialog1.FileName + "\" \"" + strFile + "\"";
          
            if (saveFileDialog1.FileName != "")
            {
                //wrapper hack to get progress bar
                var backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                backgroundWorker.ProgressChanged += (sender, e) =>
                {
                    lbl_status.Text = (string)e.UserState;
                };

                backgroundWorker.DoWork += (sender, e) =>
                {
                    Process p = new Process();
                    p.StartInfo.FileName = SIDPLAYDOSPath;
                    p.StartInfo.Arguments = strarg;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.Start();

                    // The completion message appears once the converter exits, whatever its exit
                    // code. Its output is read to the end, so a full pipe cannot stall it.
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                };

                backgroundWorker.RunWorkerCompleted += (sender, e) =>
                {
                    lbl_status.Text = "";
                    MessageBox.Show(saveFileDialog1.FileName + " created..");
                };

                // This report happens before the worker starts, so the label is set at once on the
                // calling thread.
                backgroundWorker.ReportProgress(0, "Converting to WAV ..");
                backgroundWorker.RunWorkerAsync();
            }

        }

        private void Sid2MP3(string strFile)
        {
            if (!System.IO.File.Exists(SIDPLAYDOSPath))
            {
                System.Windows.Forms.MessageBox.Show("Sidplay commandline version not found!");
                return;
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Filter = "WAVE (WAV) File|*.WAV";
            saveFileDialog1.Title = "Save SID to WAV File";
            // String.Replace is case-sensitive and replaces every ".sid" in the path, unlike
            // Path.ChangeExtension, which touches only the extension.
            saveFileDialog1.FileName = strFile.Replace(".sid", ".wav");
            saveFileDialog1.ShowDialog();

            if (saveFileDialog1.FileName != "")
            {
                //wrapper hack to get progress bar
                var backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                backgroundWorker.ProgressChanged += (sender, e) =>
                {
                    lbl_status.Text = (string)e.UserState;
                };

                backgroundWorker.DoWork += (sender, e) =>
                {
                };

                backgroundWorker.RunWorkerCompleted += (sender, e) =>
                {
                    lbl_status.Text = "";
                    MessageBox.Show(saveFileDialog1.FileName + " created..");
                };

                backgroundWorker.ReportProgress(0, "Converting to WAV ..");
                backgroundWorker.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Ends playback: kills the recorded player if there is one, zeroes the play time and
        /// process ID, stops timerPlaySong, clears the labels, repaints picBack, and shows the play
        /// button in place of pause. Both branches reset the same state, so the method can be
        /// called when nothing is playing.
        /// </summary>
        private void StopAllPlaying()
        {

            if (intSidPlayProcessID != 0)
            {
                KillProcess(intSidPlayProcessID);
                intPlayingsince = 0;
                intSidPlayProcessID = 0;
                timerPlaySong.Enabled = false;
                bolTimerActive = false;
                lbl_status.Text = "";
                lbl_playtime.Text = "";
                lbl_info.Text = "";
                picBack.Refresh();
            }
            else
            {
                intPlayingsince = 0;
                intSidPlayProcessID = 0;
                timerPlaySong.Enabled = false;
                bolTimerActive = false;
                lbl_status.Text = "";
                lbl_playtime.Text = "";
                picBack.Refresh();
            }
            lbl_info.Text = "";
            lbl_miscinfo.Text = "";
            lbl_playtime.Text = "";
            lbl_status.Text = "";
            lbl_subtune.Text = "";
            btn_pause.Visible = false;
            btn_play.Visible = true;
        }

        /// <summary>
        /// Suspends a process by opening each of its threads with suspend/resume access, calling
        /// SuspendThread and closing the handle. If a thread cannot be opened, the loop stops and
        /// the remaining threads keep running. GetProcessById throws when no such process exists.
        /// </summary>
        private void SuspendProcess(int PID)
        {
            var process = System.Diagnostics.Process.GetProcessById(PID);

            if (process.ProcessName == string.Empty)
                return;

            IntPtr pOpenThread;

            foreach (System.Diagnostics.ProcessThread thread in process.Threads)
            {
                // SuspendThread raises a thread's suspend count, so each suspend must be matched
                // by exactly one resume before the thread runs again.
                pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)thread.Id);

                if (pOpenThread == IntPtr.Zero)
                {
                    break;
                }

                SuspendThread(pOpenThread);
                CloseHandle(pOpenThread);
            }
        }

        /// <summary>
        /// Mirrors SuspendProcess, calling ResumeThread on each thread, which lowers its suspend
        /// count by one.
        /// </summary>
        public void ResumeProcess(int PID)
        {
            var process = System.Diagnostics.Process.GetProcessById(PID);

            if (process.ProcessName == string.Empty)
                return;

            IntPtr pOpenThread;

            foreach (System.Diagnostics.ProcessThread thread in process.Threads)
            {
                pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)thread.Id);

                if (pOpenThread == IntPtr.Zero)
                {
                    break;
                }

                ResumeThread(pOpenThread);
                CloseHandle(pOpenThread);
            }
        }

        //Player pausieren + starten
        private void PausePlayer()
        {
            // The player is suspended only when one is recorded and it is not already paused, so
            // repeated calls don't stack suspend counts. bolPlayerPaused is set only after a
            // suspend that did not throw.
            if (intSidPlayProcessID != 0 && !bolPlayerPaused)
            {
                try
                {
                    SuspendProcess(intSidPlayProcessID);
                    bolPlayerPaused = true;
                }
                catch (Exception)
                {
                }
            }
        }

        private void ResumePlayer()
        {
            // Only a paused player is resumed. If resuming throws, for example because the process
            // is gone, the user is told and playback is stopped completely.
            if (intSidPlayProcessID != 0 && bolPlayerPaused)
            {
                try
                {
                    ResumeProcess(intSidPlayProcessID);
                    bolPlayerPaused = false;
                }
                catch
                {
                    lbl_info.Text = "Couldnt restart Sidplay";
                    StopAllPlaying();
                }
            }
        }

        private void ActivateMainView()
        {
            // Shows the main grid, hides the secondary one and switches to the first tab.
            this.dataGridView1.Visible = true;
            this.dataGridView2.Visible = false;
            bolSecondViewActive = false;
            this.tabControl1.SelectedIndex = 0;
        }

        private void KillOrphantSidPlay()
        {
            try
            {
                // Kills every process whose ToString(), which includes the process name, contains
                // "sidplay" in any case. The first failure, such as access being denied, ends the
                // whole loop through the catch.
                var procs = Process.GetProcesses();
                for (int i = 0; i < procs.Length; i++)
                {
                    Process p = procs[i];
                    if (p.ToString().ToLower().Contains("sidplay"))
                        p.Kill();
                }
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// reads out the data in the first datagrid and loads all composers (author) 
        /// by splitting it at certain characters
        /// </summary>
        private void FillComposersDDL()
        {
            if (dataGridView1.DataSource == null)
                return;

            try
            {
                DataTable dataTable1;

                // In search view the grid is bound to a DataView, which is converted with
                // DVtoDatatable. Otherwise the bound DataTable goes through
                // ComposersInCurrentDataView. A data source of any other type makes the cast
                // throw, and the method returns quietly.
                if (bolSearchViewActive)
                {
                    dataTable1 = DVtoDatatable((DataView)dataGridView1.DataSource);
                }
                else
                    dataTable1 = ComposersInCurrentDataView((DataTable)dataGridView1.DataSource);

                if (dataTable1.Rows.Count < 1)
                {
                    ddl_composers.Visible = false;
                    return;
                }

                string strComposer = "";
                ddl_composers.Visible = true;
                // A scan binds the composer table; items can only be added once it is unbound.
                if (ddl_composers.DataSource != null) ddl_composers.DataSource = null;
                for (int i = 0; i < dataTable1.Rows.Count; i++)
                {
                    string strSingleComposer = dataTable1.Rows[i].Field<string>("Author");

                    // The name is cut before "(" or, failing that, "&", but only when the mark
                    // sits beyond index 2. The -1 also drops the character before the mark: "Abc
                    // (Xyz)" gives "Abc", and "Abc & Def" gives "Abc". A null Author throws and
                    // ends the fill through the catch.
                    if (strSingleComposer.Contains("(") && strSingleComposer.IndexOf("(") > 2)
                    {
                        strComposer = strSingleComposer.Substring(0, strSingleComposer.IndexOf("(") - 1).Trim();
                    }
                    else if (strSingleComposer.Contains("&") && strSingleComposer.IndexOf("&") > 2)
                    {
                        strComposer = strSingleComposer.Substring(0, strSingleComposer.IndexOf("&") - 1).Trim();
                    }
                    else
                        strComposer = strSingleComposer.Trim();

                    // Each name is added only once, and the list is sorted after all names have
                    // been added.
                    if (!ddl_composers.Items.Contains(strComposer))
                        ddl_composers.Items.Add(strComposer);
                }


                ddl_composers.Sorted = true;
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
