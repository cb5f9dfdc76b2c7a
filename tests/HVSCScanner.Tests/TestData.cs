/*
 * Builds a throwaway C64Music collection on disk and sets up the program's saved settings to point
 * at it, then opens, scans and reads the main window for the tests. NewCollection writes the three
 * SID files and the two text files under a new temporary folder. Settings saves the paths and
 * flags that a run starts from. OpenScanned chains Settings, Open and a scan, then waits until the
 * grid holds the collection's three rows. The grid readers run on the window thread through Ui.Run
 * and find rows by their Filename cell.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Configuration;

namespace HVSCScanner.Tests
{
    /// <summary>
    /// A small collection made for the tests: C64Music with three tunes in three folders (real
    /// PSID headers and a few bytes of 6502 code), DOCUMENTS\STIL.txt and DOCUMENTS\Songlengths.txt.
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// Found once, when the class is first used. It anchors the paths of the stub tools in
        /// Settings.
        /// </summary>
        public static readonly string Repo = FindRepo();

        public static string NewCollection()
        {
            // A GUID in "N" format (32 hex digits) gives every call its own folder, so no test
            // sees files from another test. The method returns the C64Music folder, not this root.
            string root = Path.Combine(Path.GetTempPath(), "hvsc-test-" + Guid.NewGuid().ToString("N"));
            string c64 = Path.Combine(root, "C64Music");
            // Alpha plays with the stand-in's Test_Player code, Beta also holds Rob_Hubbard bytes,
            // Gamma's code matches no signature.
            WriteSid(Path.Combine(c64, "DEMOS", "A", "Alpha.sid"), "Alpha Tune", "Anne Author", "1987 Demo Group", 2, 1, 0x0F, "");
            WriteSid(Path.Combine(c64, "GAMES", "B", "Beta.sid"), "Beta Tune", "Bob Builder (Game Co)", "1989 Game Co", 1, 1, 0x0F, "BD 00 10 99 00 D4 BD 01 10 99 01 D4");
            WriteSid(Path.Combine(c64, "MUSICIANS", "H", "Gamma.sid"), "Gamma Tune", "Hank Composer", "1991 Hank", 3, 2, 0x0E, "");
            string docs = Path.Combine(c64, "DOCUMENTS");
            Directory.CreateDirectory(docs);
            StringBuilder stil = new StringBuilder();
            // Thirty-one filler lines come before the first entry.
            for (int i = 0; i < 31; i++) stil.Append("### STIL header line " + i + "\r\n");
            stil.Append("\r\n/DEMOS/A/Alpha.sid\r\n   TITLE: Alpha (demo theme)\r\n  ARTIST: Anne Author\r\n\r\n");
            stil.Append("/MUSICIANS/H/Gamma.sid\r\n   TITLE: Gamma (remix)\r\n COMMENT: Made for the test.\r\n");
            File.WriteAllText(Path.Combine(docs, "STIL.txt"), stil.ToString());
            // Each tune's line lists as many times as WriteSid gives it songs: two for Alpha, one
            // for Beta and three for Gamma.
            File.WriteAllText(Path.Combine(docs, "Songlengths.txt"),
                "[Database]\r\n; /DEMOS/A/Alpha.sid\r\n0123456789abcdef0123456789abcdef=0:05 0:07\r\n" +
                "; /GAMES/B/Beta.sid\r\nfedcba9876543210fedcba9876543210=0:04\r\n" +
                "; /MUSICIANS/H/Gamma.sid\r\naaaabbbbccccddddaaaabbbbccccdddd=0:06 0:03 0:09\r\n");
            return c64;
        }

        private static void WriteSid(string path, string name, string author, string released, int songs, int startSong, byte volume, string extraHex)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            MemoryStream s = new MemoryStream();
            // Writes a 16-bit value high byte first.
            Action<int> word = v => { s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); };
            // Each text field is cut or zero-padded to 32 bytes.
            Action<string> text = v => { byte[] b = new byte[32]; Encoding.ASCII.GetBytes(v).CopyTo(b, 0); s.Write(b, 0, 32); };
            s.Write(Encoding.ASCII.GetBytes("PSID"), 0, 4);
            // The header so far: 4 magic bytes, then 7 words (14 bytes). After the next two words,
            // the three 32-byte texts, two more words and two bytes, the header reaches 124 bytes,
            // which is the 0x7C written as the second word.
            word(2); word(0x7C); word(0); word(0x1000); word(0x1006); word(songs); word(startSong);
            word(0); word(0);
            text(name); text(author); text(released);
            word(0); word(0);
            s.WriteByte(0x00); s.WriteByte(0x10);
            // The volume argument fills the second code byte. Alpha and Beta pass 0x0F and Gamma
            // passes 0x0E.
            byte[] code = { 0xA9, volume, 0x8D, 0x18, 0xD4, 0x60, 0x60 };
            s.Write(code, 0, code.Length);
            // Each space-separated hex pair becomes one byte after the code. An empty string adds
            // nothing.
            foreach (string hex in extraHex.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                s.WriteByte(Convert.ToByte(hex, 16));
            // Padding: the header fields GetInfoFromSid reads reach byte 224.
            s.Write(new byte[120], 0, 120);
            File.WriteAllBytes(path, s.ToArray());
        }

        /// <summary>The settings a run starts from: the test collection and the real player.</summary>
        public static void Settings(string c64, bool stil = true, bool songLengths = true)
        {
            // Flags are stored as the strings "true" and "false". Save writes them to disk, so a
            // window opened afterwards, or after Reload, starts from them.
            ApplicationSettingsBase s = Store;
            s["HVSCPath"] = c64;
            s["SidPlayPath"] = "/usr/bin/sidplayfp";
            s["SidPlayDOSPath"] = Path.Combine(Repo, "stubs", "sid2wav", "sid2wav");
            s["SIDDUMPPath"] = Path.Combine(Repo, "stubs", "siddump", "siddump");
            s["SIDIDPath"] = Path.Combine(Repo, "stubs", "sidid", "sidid");
            s["SCANSTIL"] = stil ? "true" : "false";
            s["SCANSNGlength"] = songLengths ? "true" : "false";
            // Every listed option is switched off, so earlier tests or runs leave no autoload,
            // random play, fade or similar behaviour behind.
            foreach (string flag in new[] { "AUTOLOADPLAYLIST", "PLAYDEFLENGTH", "RANDOMPLAY", "FADEOUT", "HARDRESTART", "JUKEBOXMODE", "SCANSIDID", "SHOWRASTERBARS" })
                s[flag] = "false";
            s["REPEATTIMES"] = "0";
            s["MAINPANEL"] = "SCROLLER";
            s.Save();
        }

        /// <summary>The program's Properties.Settings.Default.</summary>
        public static ApplicationSettingsBase Store
        {
            // Reached by reflection through the program assembly's Settings type and its static
            // Default property.
            get { return (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("HVSC_Manager.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>Creates and shows the window as Main does.</summary>
        public static Form1 Open()
        {
            // Created and shown on the shared window thread, because controls must be used on the
            // thread that made them.
            return Ui.Run(() => { Form1 f = new Form1(); f.Show(); return f; });
        }

        public static void Close(Form1 form)
        {
            Ui.Run(() => form.Close());
        }

        /// <summary>Scans the test collection into the main grid.</summary>
        public static Form1 OpenScanned(string c64, bool stil = true, bool songLengths = true)
        {
            Settings(c64, stil, songLengths);
            Form1 form = Open();
            Ui.Run(() => Ui.Click(form, "scanHVSC_Click"));
            // Three rows is the whole test collection. The wait gives up after Ui.WaitFor's
            // default time and turns into a TimeoutException.
            if (!Ui.WaitFor(() => Grid(form).Rows.Count == 3)) throw new TimeoutException("scan did not fill the grid");
            return form;
        }

        public static DataGridView Grid(Form1 form, string name = "dataGridView1")
        {
            return Ui.Field<DataGridView>(form, name);
        }

        public static string Cell(Form1 form, string file, string column)
        {
            // Runs on the window thread. Row throws if no row has that file name.
            return Ui.Run(() => Row(Grid(form), file).Cells[column].Value.ToString());
        }

        /// <summary>The grid's row of that file.</summary>
        public static DataGridViewRow Row(DataGridView grid, string file)
        {
            // First throws InvalidOperationException when no row matches.
            return grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["Filename"].Value.ToString() == file);
        }

        /// <summary>A column's values, in the grid's order.</summary>
        public static string[] Column(Form1 form, string column, string grid = "dataGridView1")
        {
            // Each cell's Value is read through ToString, so an empty cell with a null value would
            // throw here.
            return Ui.Run(() => Grid(form, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[column].Value.ToString()).ToArray());
        }

        private static string FindRepo()
        {
            // Walks up from the test binaries until a folder holds HVSCScanner.sln. If none up to
            // the root does, GetDirectoryName yields null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "HVSCScanner.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
