/*
 * Fetches HTML from a remote scene database, loads stored settings into the form, runs volume
 * fades and rasterbar motion, and imports playlists into the tune grids. The web methods send
 * blocking requests and cut each page down to the text between its main-content markers. Playlist
 * imports build a DataTable keyed on RelPath, bind it to dataGridView1 and store it in both
 * objHVSC and objBACKUP. The STIL and song-length scans later merge into that table, after
 * restoring it from any active search view. UpdateVolume records the level in uintCurrVol for
 * ResetVolume to restore. FadeOutHandler enables timer3, and FadeOut lowers the volume step by
 * step; at the end it calls KillProcess and moves intCurrentTuneInDataGridView to the next row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

using System.Drawing.Design;
using ADOX;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Media;


using CoreAudioApi;

namespace HVSCScanner
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Looks up a scener by name and returns the main-content HTML of the first matching
        /// profile page, with its image paths made absolute. All work runs on the calling thread,
        /// and the Application.DoEvents calls let the form keep handling messages between the
        /// blocking network steps. Every exception is caught and its message returned, so the
        /// caller gets page HTML, "No Match", "No match" or an error text in the same string.
        /// </summary>
        string WebRequest_CSDBSearch_Scener(string strScener)
        {
            
            try
            {
                WebProxy px = new WebProxy();                

                // strFull keeps the whole input for the second search, because strScener is cut
                // down to the bracketed part below.
                string strFull = strScener;
                //Only search in the brakets for first letter-----------------------------------------------
                if (strScener.Contains("("))
                {
                    // Example: "Alpha Beta (Gamma Delta)" becomes "Gamma Delta)" here and
                    // "Gamma+Delta" on the next line, since "+" stands for a space in form-encoded
                    // data. A "(" with no later ")" makes IndexOf return -1 and Substring throw,
                    // which ends in the catch.
                    strScener = strScener.Substring(strScener.IndexOf("(") + 1);
                    strScener = strScener.Substring(0, strScener.IndexOf(")")).Replace(" ", "+");
                }

                
                Application.DoEvents();
                // First request: a form POST to the advanced search page, searching the sceners
                // category by handle.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://noname.c64.org/csdb/search/advancedresult.php");
                
                Application.DoEvents();

                //Create Post data------------------------------------------------------------------------
                string postData = string.Format("form[category]={0}&form[scener_handle]={1}&form[scener_profession]={2}&testsubmit={3}",
                    "sceners", strScener, "7", "Perform Search", "");
                // The body is sent as UTF-8 bytes, so ContentLength below is the byte count, not
                // the character count; a non-ASCII handle takes more than one byte per character.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(postData);
                Application.DoEvents();

                //Set request header------------------------------------------------------------------------
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = data.Length;
                req.Proxy = px;
                // A fresh CookieContainer lets this request take cookies from its own response;
                // nothing is shared with the later requests.
                req.CookieContainer = new CookieContainer();
                Application.DoEvents();

                //Send Post data----------------------------------------------------------------------------

                var oPostStream = req.GetRequestStream();                

                oPostStream.Write(data, 0, data.Length);
                oPostStream.Flush();
                oPostStream.Close();
                Application.DoEvents();

                //Get response------------------------------------------------------------------------------
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                Application.DoEvents();

                //Load response stream----------------------------------------------------------------------
                Stream s = response.GetResponseStream();
                StreamReader reader = new StreamReader(s);
                string st = reader.ReadToEnd();
                Application.DoEvents();
                reader.Close();
                Application.DoEvents();

                //Make it human readable----------------------------------------------------------------------
                
                st = st.Substring(0, st.IndexOf("<center><script type="));
                // The end is cut first, at the script tag, and then the start, after the
                // main-content marker. 39 is the marker's length, so the result begins right after
                // it. A missing end tag gives -1 and Substring throws; a missing start marker
                // gives -1 + 39 and only skips the first 38 characters.
                st = st.Substring(st.IndexOf("<!-- ----- START MAIN CONTENT ----- -->") + 39);
                Application.DoEvents();

                //Get first sceners homepage url------------------------------------------------------------

                if (st.Contains("/csdb/scener/?id"))
                {
                    // Keeps the first profile link, from its path start up to but not including
                    // the quote and bracket that close the href attribute; this relative path is
                    // requested at the end.
                    st = st.Substring(st.IndexOf("/csdb/scener/?id"));
                    st = st.Substring(0, st.IndexOf("\">"));
                    Application.DoEvents();
                }
                else
                {
                    // No hit for the bracketed name. A name without brackets was already searched
                    // in full, so it stops here; otherwise the part before the bracket is tried.
                    Application.DoEvents();
                    //Skip foreign chars------------------------------------------------------------------
                    if (!strFull.Contains("(")) return "No Match";
                    
                    // Example: "Alpha Beta (Gamma Delta)" gives "Alpha Beta ", which the Trim and
                    // Replace below turn into "Alpha+Beta".
                    strFull = strFull.Substring(0, strFull.IndexOf("("));
                    Application.DoEvents();

                    // Second request: the same form and headers as the first, with only the handle
                    // changed.
                    req = (HttpWebRequest)WebRequest.Create("http://noname.c64.org/csdb/search/advancedresult.php");                    
                    Application.DoEvents();

                    postData = string.Format("form[category]={0}&form[scener_handle]={1}&form[scener_profession]={2}&testsubmit={3}",
                    "sceners", strFull.Trim().Replace(" ", "+"), "7", "Perform Search", "");

                    data = System.Text.Encoding.UTF8.GetBytes(postData);
                    Application.DoEvents();

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = data.Length;
                    req.Proxy = px;
                    req.CookieContainer = new CookieContainer();
                    Application.DoEvents();

                    oPostStream = req.GetRequestStream();
                    oPostStream.Write(data, 0, data.Length);
                    oPostStream.Flush();
                    oPostStream.Close();
                    Application.DoEvents();

                    response = (HttpWebResponse)req.GetResponse();
                    Application.DoEvents();

                    

                    s = response.GetResponseStream();
                    reader = new StreamReader(s);
                    st = reader.ReadToEnd();
                    Application.DoEvents();
                    reader.Close();
                    Application.DoEvents();

                    // Same cutting as for the first response, with the same -1 cases.
                    st = st.Substring(0, st.IndexOf("<center><script type="));
                    st = st.Substring(st.IndexOf("<!-- ----- START MAIN CONTENT ----- -->") + 39);
                    Application.DoEvents();

                    
                    if (st.Contains("/csdb/scener/?id"))
                    {
                        st = st.Substring(st.IndexOf("/csdb/scener/?id"));
                        st = st.Substring(0, st.IndexOf("\">"));
                        Application.DoEvents();
                    }
                    else
                    {
                        Application.DoEvents();
                        
                        // Returned when neither form of the name gives a profile link.
                        return "No match";
                    }
                }                

                // Third request: a GET for the profile page, built by putting the relative link
                // from the search result after the site's host.
                Application.DoEvents();
                //Get actual homepage-----------------------------------------

                WebRequest wrequest = WebRequest.Create("http://noname.c64.org" + st);
                Application.DoEvents();
                
                wrequest.Proxy = px;
                var wresponse = wrequest.GetResponse();
                Application.DoEvents();

                var stream = wresponse.GetResponseStream();
                Application.DoEvents();

                // The page is read as UTF-8.
                System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                Application.DoEvents();

                StreamReader readStream = new StreamReader(stream, encode);
                Application.DoEvents();

                string tmp = readStream.ReadToEnd();
                Application.DoEvents();

                readStream.Close();
                Application.DoEvents();

                wresponse.Close();
                Application.DoEvents();

                // Keeps only the text between the start and end main-content markers. The end is
                // cut first so its index is found on the full page, and 39 again skips the start
                // marker itself.
                tmp = tmp.Substring(0, tmp.IndexOf("<!-- ----- END MAIN CONTENT ----- -->"));
                tmp = tmp.Substring(tmp.IndexOf("<!-- ----- START MAIN CONTENT ----- -->") + 39);

                Application.DoEvents();

                // Image paths in the fragment are relative to the site; prefixing the host lets
                // them resolve outside the site's own pages.
                return tmp.Replace("/csdb/gfx/", "http://noname.c64.org/csdb/gfx/");



            }
            catch (Exception ex)
            {
                // Any failure, whether in the network or in the string cutting, comes back as the
                // exception text in place of HTML.
                return ex.Message;
            }
        }
        /// <summary>
        /// Searches the site for a release by file path with one GET and returns the main-content
        /// fragment of the results page. Nothing is caught here: network errors, and a missing END
        /// marker (IndexOf -1 makes Substring throw), reach the caller.
        /// </summary>
        string WebRequest_CSDBSearch_Release(string strFilename)
        {
            // Backslashes become %2F, the encoded forward slash, and characters such as &, # and +
            // are encoded too before the path is put into the query.
            strFilename = Uri.EscapeDataString(strFilename.Replace("\\", "/"));

            // The escaped path is the search term; the other query values are the same on every
            // call.
            WebRequest wrequest = WebRequest.Create("http://noname.c64.org/csdb/search/?seinsel=all&search=" + strFilename + "&Go.x=9&Go.y=7&Go=Go");
            
            var wresponse = wrequest.GetResponse();
            var stream = wresponse.GetResponseStream();

            Encoding encode = Encoding.GetEncoding("utf-8");
            StreamReader readStream = new StreamReader(stream, encode);
            string tmp = readStream.ReadToEnd();

            // Reader and response are closed before the string work, so they are released even if
            // the cutting below throws.
            readStream.Close();
            wresponse.Close();
            //---------------------------------------------------

            tmp = tmp.Substring(0, tmp.IndexOf("<!-- ----- END MAIN CONTENT ----- -->"));
            // 39 is the length of the start marker, so the fragment starts right after it.
            tmp = tmp.Substring(tmp.IndexOf("<!-- ----- START MAIN CONTENT ----- -->") + 39);



            return tmp;
        }
        //Used for SCRAPPING HVSC RELINFO
        static string GetFirstParagraph(string file)
        {
            // RegexOptions.Singleline lets '.' match line breaks, so the content between the
            // markers may span several lines.
            Match m = Regex.Match(file, "<!-- ----- START MAIN CONTENT ----- -->\\s*(.+?)\\s*<!-- ----- END MAIN CONTENT ----- -->", RegexOptions.Singleline);
            // The lazy (.+?) stops at the first END marker after the START marker, and the \s* on
            // both sides keep surrounding whitespace out of group 1.
            if (m.Success == true)
            {
                return m.Groups[1].Value;
            }
            else
            {
                // A page without both markers gives this fixed word instead of an empty string, so
                // a miss is told apart by this exact text.
                return "shit";
            }
        }
        /// <summary>
        /// Copies each stored setting from SettingsHandler into this form's fields and, for many,
        /// into SettingsFrm as well. Each setting has its own try block, so a missing or malformed
        /// value leaves that one field as it was while the rest still load; a null string, for
        /// example, throws on ToLower.
        /// </summary>
        private void LoadSettingsFromRegistry()
        {
            RegistryKey Currentkey;
            Currentkey = Registry.CurrentUser;

            //set registry key
            Currentkey = Currentkey.CreateSubKey("Software\\SelnoZa\\HVSCScanner");
            // CreateSubKey opens the key, or creates it when absent; the handle is closed at once,
            // since the values below come through SettingsHandler.
            Currentkey.Close();

            //set SIDPlay path
            try
            {
                // The same path goes to both the settings dialog and the form, so both hold one
                // value.
                SettingsFrm.SIDPLAYPath = SettingsHandler.SidPlayPath;
                SIDPLAYPath = SettingsHandler.SidPlayPath;
                
            }
            catch (Exception)
            {
                
                
            }

            //set SIDPlayDOS path
            try
            {
                SettingsFrm.SIDPLAYDOSPath = SettingsHandler.SidPlayDOSPath;
                SIDPLAYDOSPath = SettingsHandler.SidPlayDOSPath;
            }
            catch (Exception)
            {


            }

            //set sidDump path
            try
            {
                SettingsFrm.SIDDUMPPath = SettingsHandler.SIDDUMPPath;
                SIDDUMPPath = SettingsHandler.SIDDUMPPath;
            }
            catch (Exception)
            {


            }

            //set hardrestart
            try
            {
                // The setter stores "True", the check box "true": compared without case, as the
                // other flags are.
                if (SettingsHandler.HARDRESTART.ToLower().Equals("true")) HARDRESTART = true;
                else HARDRESTART = false;
            }
            catch (Exception)
            {


            }

            //set HVSCBasepath
            try
            {
                SettingsFrm.HVSCBasePath = SettingsHandler.HVSCPath;
                HVSCBasePath = SettingsHandler.HVSCPath;
            }
            catch (Exception)
            {

            }

            //set SIDID
            try
            {
                SettingsFrm.SIDIDPath = SettingsHandler.SIDIDPath;
                SIDIDPath = SettingsHandler.SIDIDPath;
            }
            catch (Exception)
            {

            }

            //set SCANSIDID
            try
            {
                // The scan flags follow the setting both ways, so one turned off in the settings
                // is off at once.
                if (SettingsHandler.SCANSIDID.ToLower() == "true")
                {
                    SettingsFrm.SCANSIDID = true;
                    SCANSIDID = true;
                }
                else SCANSIDID = false;
            }
            catch (Exception)
            {

            }

            //set SCANSNGLENGHT
            try
            {
                if (SettingsHandler.SCANSNGlength.ToLower() == "true")
                {
                    SettingsFrm.SCANSNGLength = true;
                    SCANSNGLength = true;
                }
                else SCANSNGLength = false;
            }
            catch (Exception)
            {

            }

            //SET PLAYDEFAULTTIME
            try
            {
                // Default-time mode and song-length mode are set as opposites. "true" turns on
                // PLAYDEFTIME, with DEFTIME parsed as a whole number. Anything else turns it off,
                // zeroes DEFTIME and turns on PLAYSONGLENGTH. Convert.ToInt32 on a null string
                // gives 0.
                if (SettingsHandler.PLAYDEFLENGTH.ToLower() == "true")
                {
                    PLAYDEFTIME = true;
                    DEFTIME = Convert.ToInt32(SettingsHandler.DEFTIME);
                    PLAYSONGLENGTH = false;
                }
                else
                {
                    PLAYDEFTIME = false;
                    DEFTIME = 0;
                    PLAYSONGLENGTH = true;
                }
            }
            catch (Exception)
            {

            }

            //SHOW RASTERBARS
            try
            {
                // Only switched on here: a stored false leaves SHOWRASTERBARS as it was. FADEOUT,
                // RANDOMPLAY and JUKEBOXMODE below behave the same way.
                if (SettingsHandler.SHOWRASTERBARS.ToLower() == "true")
                {
                    SHOWRASTERBARS = true;
                    SettingsFrm.SHOWRASTERBARS = true;
                }
            }
            catch (Exception)
            {

            }

            //SET FADE OUT
            try
            {
                if (SettingsHandler.FADEOUT.ToLower() == "true")
                {
                    FADEOUT = true;
                }
            }
            catch (Exception)
            {

            }

            //SET RANDOMPLAY
            try
            {
                if (SettingsHandler.RANDOMPLAY.ToLower() == "true")
                {
                    RANDOMPLAY = true;
                }
            }
            catch (Exception)
            {

            }

            // Same pattern as SCANSIDID: true sets both the form and the dialog, false clears only
            // the form's flag.
            try
            {
                if (SettingsHandler.SCANSTIL.ToLower() == "true")
                {
                    SettingsFrm.SCANSTIL = true;
                    SCANSTIL = true;
                }
                else SCANSTIL = false;
            }
            catch (Exception)
            {

            }

            try
            {
                if (SettingsHandler.JUKEBOXMODE.ToLower() == "true")
                {
                    JUKEBOXMODE = true;
                }
            }
            catch (Exception)
            {

            }

            //SET PLAYDEFLENGTH
            try
            {
                // Sets PLAYSONGLENGTH only when the song-length flag is on and default-length mode
                // is exactly "false"; other combinations keep what the block above set.
                if (SettingsHandler.PLAYSONGLENGTH.ToLower() == "true" && SettingsHandler.PLAYDEFLENGTH.ToLower() == "false")
                {
                    PLAYSONGLENGTH = true;
                }
            }
            catch (Exception)
            {

            }

            // Playlist autoload and repeat count run once. bolFirstRun is cleared at the end, so
            // any later call reloads only the settings above.
            if (bolFirstRun)
            {
                //AUTOLOAD PLAYLIST
                try
                {
                    if (SettingsHandler.AUTOLOADPLAYLIST.ToLower() == "true")
                    {
                        SettingsFrm.AUTOLOADPLAYLIST = true;
                        SettingsFrm.AUTOLOADPLAYLISTPATH = SettingsHandler.AUTOLOADPLAYLISTPATH;

                        // The stored path is loaded straight into the main grid; a failing load is
                        // swallowed like any other setting.
                        LoadPlaylist(SettingsHandler.AUTOLOADPLAYLISTPATH, dataGridView1);
                    }
                }
                catch (Exception)
                {

                }

                //REPEATTIMES
                try
                {
                    // Only a positive count is taken. A null string converts to 0 and leaves
                    // REPEATTIMES unchanged, while non-numeric text throws and the catch sets 0.
                    if (Convert.ToInt32(SettingsHandler.REPEATTIMES) > 0)
                    {
                        REPEATTIMES = Convert.ToInt32(SettingsHandler.REPEATTIMES);
                    }
                }
                catch (Exception)
                {
                    REPEATTIMES = 0;
                }

                bolFirstRun = false;
            }
        }
        /// <summary>
        /// Fetches a URL with a plain GET and returns the whole body read as UTF-8. Nothing is
        /// caught, so network errors reach the caller.
        /// </summary>
        string WebRequest_Load(string strURL)
        {
            WebRequest wrequest = WebRequest.Create(strURL);
            var wresponse = wrequest.GetResponse();
            var stream = wresponse.GetResponseStream();

            Encoding encode = Encoding.GetEncoding("utf-8");
            StreamReader readStream = new StreamReader(stream, encode);
            string tmp = readStream.ReadToEnd();

            readStream.Close();
            wresponse.Close();


            return tmp;
        }
        //VOLUME********************************************************************
        private void UpdateVolume(int intVal)
        {
            // The waveOut volume value holds the left channel in its low 16 bits and the right
            // channel in its high 16 bits, so the level goes into both. For example, 0x8000
            // becomes 0x80008000, which puts both channels at about half of 0xFFFF.
            uint vol2 = (uint)((intVal & 0x0000ffff) | intVal << 16);

            // After setting, the level is read back from the device instead of reusing intVal. Its
            // left-channel word is kept in uintCurrVol, which ResetVolume restores after a fade.
            waveOutSetVolume(IntPtr.Zero, vol2);

            //get curret volume
            waveOutGetVolume(IntPtr.Zero, out vol2);

            //Set current volume for volume fade
            uintCurrVol = (ushort)(vol2 & 0x0000ffff);
        }          
        //**************************************************************************
        //RASTERBAR PLAYER
        private void MoveRasterBar()
        {
            // Each call moves each bar by one. Bar 1's Y falls until it equals start - 70, then
            // rises back to start and turns again; the start - 100 bound is never reached because
            // the turn at 70 comes first. Example with start 200: Y goes 200→130, the flag is set
            // and Y goes back up 131→200, the flag is cleared on the following call, and Y falls
            // again.
            if (floatRasterbar1Y > (floatRasterbar1Y_start - 100) && bolRasterBarUp1 == false)  //100 = SCANRATE
            {
                floatRasterbar1Y = floatRasterbar1Y - 1;
            }
            // The turn needs Y to equal start - 70 exactly, which steps of 1 from the start value
            // reach.
            if (floatRasterbar1Y == (floatRasterbar1Y_start - (70))) bolRasterBarUp1 = true;        //70  = SWITCH POINT

            if (floatRasterbar1Y < floatRasterbar1Y_start && bolRasterBarUp1 == true)
            {
                floatRasterbar1Y = floatRasterbar1Y + 1;
            }
            else if (floatRasterbar1Y == floatRasterbar1Y_start)
            {
                // Cleared one call after Y returns to its start, so the next call begins the fall
                // again.
                bolRasterBarUp1 = false;
            }

            // Bar 2 runs the same cycle from its own start with a turn at 75, so the two bars
            // cycle with different periods.
            if (floatRasterbar2Y > (floatRasterbar2Y_start - (100)) && bolRasterBarUp2 == false)  //100 = SCANRATE
            {
                floatRasterbar2Y = floatRasterbar2Y - 1;
            }
            if (floatRasterbar2Y == (floatRasterbar2Y_start - (75))) bolRasterBarUp2 = true;        //75  = SWITCH POINT

            if (floatRasterbar2Y < floatRasterbar2Y_start && bolRasterBarUp2 == true)
            {
                floatRasterbar2Y = floatRasterbar2Y + 1;
            }
            else if (floatRasterbar2Y == floatRasterbar2Y_start)
            {
                bolRasterBarUp2 = false;
            }            
        }        
        /// <summary>
        /// Returns the 1-based subtune to start with. Field 6 from GetInfoFromSid is trimmed,
        /// passed through StringToHex and compared with the fixed table. A match at index i gives i
        /// + 1, so the first entry gives 1 and the last of the 26 gives 26; no match gives 1. Table
        /// order therefore sets the tune number, so entries must not be reordered or inserted in
        /// the middle.
        /// </summary>
        private int GetDefaultTune(string strThistune)
        {
            //default tunes
            ArrayList arrOldTunes = new ArrayList();
            arrOldTunes.Add("41 41 45 3d");
            arrOldTunes.Add("41 41 49 3d");
            arrOldTunes.Add("41 41 4d 3d");
            arrOldTunes.Add("41 41 51 3d");
            arrOldTunes.Add("41 41 55 3d");
            arrOldTunes.Add("41 41 59 3d");
            arrOldTunes.Add("41 41 63 3d");
            arrOldTunes.Add("41 41 67 3d");
            arrOldTunes.Add("41 41 6b 3d");
            arrOldTunes.Add("41 41 6f 3d");
            arrOldTunes.Add("41 41 73 3d");
            arrOldTunes.Add("41 41 77 3d");
            arrOldTunes.Add("41 41 7b 3d");
            arrOldTunes.Add("41 41 7f 3d");
            arrOldTunes.Add("41 42 33 3d");
            arrOldTunes.Add("41 42 41 3d");
            arrOldTunes.Add("41 42 45 3d");
            arrOldTunes.Add("41 42 49 3d");
            arrOldTunes.Add("41 42 4d 3d");
            arrOldTunes.Add("41 42 51 3d");
            arrOldTunes.Add("41 42 55 3d");
            arrOldTunes.Add("41 42 59 3d");
            arrOldTunes.Add("41 42 5d 3d");
            arrOldTunes.Add("41 42 61 3d");
            arrOldTunes.Add("41 42 65 3d");
            arrOldTunes.Add("41 42 6f 3d");

            string strTmp = StringToHex(GetInfoFromSid(strThistune)[6].ToString().Trim()).Trim();
            for (int i = 0; i < arrOldTunes.Count;i++ )
            {
                if (arrOldTunes[i].ToString() == strTmp) return i + 1;
            }

            return 1;
        }
        /// <summary>
        /// Shows the subtune slider for the current grid row when its Runtime cell lists more than
        /// one entry, and hides it otherwise. Any exception, such as a missing cell value, is
        /// swallowed.
        /// </summary>
        private void SetSubtuneSlider()
        {
            try
            {
                trackBar2.SuspendLayout();

                // Keeps the base path up to and including "C64Music" (8 characters). For example,
                // D:\HVSC\C64Music\DEMOS gives D:\HVSC\C64Music, and the row's RelPath is added to
                // that below.
                string strFilename = _HVSCBasePath.Substring(0, _HVSCBasePath.LastIndexOf("C64Music") + 8);

                // An index past the last row falls back to the first row instead of throwing.
                if (intCurrentTuneInDataGridView >= dataGridView1.Rows.Count) intCurrentTuneInDataGridView = 0;

                // Runtime holds one entry per subtune, separated by spaces. For example, "2:30
                // 1:10 0:45" gives three subtunes and a slider range of 1 to 3.
                string[] strSubs = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Runtime"].Value.ToString().Split(' ');

                if (strSubs.Length > 1)
                {
                    trackBar2.Visible = true;
                    lbl_subtune.Visible = true;
                    trackBar2.Minimum = 1;
                    trackBar2.Maximum = strSubs.Length;

                    //Fix default start times
                    string strTune = strFilename + "\\" + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["RelPath"].Value;
                    // The slider starts at the tune chosen by GetDefaultTune rather than at 1.
                    trackBar2.Value = GetDefaultTune(strTune);

                    lbl_subtune.Text = trackBar2.Value.ToString();
                }
                else
                {
                    trackBar2.Visible = false;
                    lbl_subtune.Visible = false;
                    lbl_subtune.Text = "";
                }

                trackBar2.ResumeLayout();
            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Completes the combo box text from its item list as the user types. Navigation and
        /// deletion keys return early, so Backspace and Delete can shorten the text without it
        /// being filled in again.
        /// </summary>
        public static void AutoCompleteCombo(ComboBox cbo, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    return;
                case Keys.Left:
                    return;
                case Keys.Right:
                    return;
                case Keys.Tab:
                    return;
                case Keys.Up:
                    return;
                case Keys.Delete:
                    return;
                case Keys.Down:
                    return;
                case Keys.ShiftKey:
                    return;
            }
            string old = cbo.Text;
            // FindString returns the first item that starts with the text, ignoring case, or -1.
            // Example: typed "ga" with an item "Gamma" gives z = "mma", so the text becomes
            // "gamma" with the typed part kept as typed. "mma" is selected, so the next key
            // replaces it.
            int intPosit = cbo.FindString(old);
            if (intPosit >= 0)
            {
                object y = cbo.Items[intPosit];
                string strY = cbo.GetItemText(y);
                string z = strY.Substring(old.Length);
                cbo.Text = old + z;
                cbo.SelectionStart = old.Length;
                cbo.SelectionLength = z.Length;
            }
        }
        /// <summary>
        /// Unbinds the secondary grid while objPLAYLIST is cleared, then binds the same object
        /// again so the grid shows the emptied list.
        /// </summary>
        private void ClearSecondaryPlaylist(object sender, EventArgs e)
        {
            dataGridView2.DataSource = null;
            objPLAYLIST.Clear();
            dataGridView2.DataSource = objPLAYLIST;
        }
        /// <summary>
        /// The cast to DataRowView needs the grid bound to a DataTable or DataView; any other data
        /// source throws.
        /// </summary>
        private void RemoveItemFromPrimaryPlaylist(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView1.SelectedRows)
            {
                // The bound row leaves its table, so the list itself loses the tune (Mono's RemoveAt
                // takes out the grid row only).
                DataRow tune = ((DataRowView)dgr.DataBoundItem).Row;
                tune.Table.Rows.Remove(tune);
            }
        }
        /// <summary>
        /// Same removal as for the primary grid: each selected row's bound DataRow is removed from
        /// its table.
        /// </summary>
        private void RemoveItemFromSecondaryPlaylist(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView2.SelectedRows)
            {
                DataRow tune = ((DataRowView)dgr.DataBoundItem).Row;
                tune.Table.Rows.Remove(tune);
            }
        }
        /// <summary>
        /// Stops the fade timer and sets both channels back to uintCurrVol, the level saved by
        /// UpdateVolume. For example, 0x4000 becomes 0x40004000.
        /// </summary>
        private void ResetVolume()
        {
            timer3.Enabled = false;
            uint NewVolume = ((uint)((uintCurrVol & 0x0000ffff) | uintCurrVol << 16));
            waveOutSetVolume(IntPtr.Zero, NewVolume);
        }
        /// <summary>
        /// Starts a fade through timer3 when the elapsed count equals the play duration. In
        /// default-time mode with a positive DEFTIME, it also starts one when the elapsed count
        /// equals DEFTIME, switching the panel fade from HOLD to OUT. Both tests use equality, so
        /// each fires only on the call where the counts match exactly.
        /// </summary>
        private void FadeOutHandler(int intPlayingsince, int intPlayDuration)
        {
            if (intPlayingsince == intPlayDuration)
            {
                strPanelFade = "OUT";
                intOpacy = 0;
                timer3.Enabled = true;
            }
            if (PLAYDEFTIME && DEFTIME > 0)
            {
                if (intPlayingsince == DEFTIME)
                {
                    if (strPanelFade == "HOLD")
                    {
                        strPanelFade = "OUT";
                        intOpacy = 0;
                    }
                    timer3.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Performs one step of the fade, choosing the mixer by the OS name from getOSInfo. The
        /// waveOut branch lowers both channels by a level-dependent step, and the endpoint branch
        /// lowers the master scalar by 0.01. When the fade ends, the player process is killed, the
        /// next row (random, or the following one with wrap-around) is made current, and the play
        /// counters and status are reset.
        /// </summary>
        private void FadeOut()
        {
            if (getOSInfo().ToLower().Contains("xp"))
            {

                uint vol = 0;
                uint vol3 = 0;
                ushort vol2;
                uint vol4;

                //get curret volume
                waveOutGetVolume(IntPtr.Zero, out vol);

                // Only the low word, the left channel, is read; it is then written to both
                // channels.
                vol2 = (ushort)(vol & 0x0000ffff);

                // The tests are not chained with else, so later ones override earlier ones. Above
                // 5000 the step is 1000, because the 50000 result is replaced. From 200 to 4999
                // the step is 100, and below 200 the level drops to 0. Examples: 12000 → 11000,
                // 3000 → 2900, 150 → 0. At exactly 5000 no middle test holds, so vol3 keeps its
                // initial 0.
                if (vol2 > 10000) vol3 = vol2 - 50000u;
                if (vol2 > 5000) vol3 = vol2 - 1000u;
                if (vol2 < 5000) vol3 = vol2 - 100u;
                if (vol2 < 200) vol3 = 0;

                vol4 = (uint)((vol3 & 0x0000ffff) | vol3 << 16);

                

                waveOutSetVolume(IntPtr.Zero, vol4);

                // Zero means the fade is done: the timer stops and the next tune is picked.
                if (vol4 == 0)
                {
                    timer3.Enabled = false;
                    trackBar1.Enabled = true;

                    KillProcess(intSidPlayProcessID);

                    //play next song
                    if (RANDOMPLAY)
                    {
                        // Random.Next excludes its upper bound, so any row from 0 to Count - 1 can
                        // be picked.
                        Random rand = new Random();
                        intCurrentTuneInDataGridView = rand.Next(0, dataGridView1.Rows.Count);
                        dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
                        UpdateDatagridCurrentTune();
                    }
                    else
                    {
                        // Without random play the following row is taken, wrapping to row 0 after
                        // the last.
                        intCurrentTuneInDataGridView++;
                        if (intCurrentTuneInDataGridView > dataGridView1.Rows.Count - 1) intCurrentTuneInDataGridView = 0;
                        dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
                        UpdateDatagridCurrentTune();
                    }

                    intSidPlayProcessID = 0;
                    intPlayingsince = 0;
                    lbl_status.Text = "";
                }
            }

            // The endpoint branch steps the master volume down by 0.01 while it is above 0.01. The
            // end of the fade is taken from trackBar1.Value reaching 0, not from the scalar.
            if (getOSInfo().ToLower().Contains("vista") || getOSInfo().ToLower().Contains("7"))
            {
                if (device.AudioEndpointVolume.MasterVolumeLevelScalar > 0.01f)
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = device.AudioEndpointVolume.MasterVolumeLevelScalar - 0.01f;

                if (trackBar1.Value == 0)
                {
                    timer3.Enabled = false;
                    trackBar1.Enabled = true;

                    KillProcess(intSidPlayProcessID);

                    //play next song
                    if (RANDOMPLAY)
                    {
                        Random rand = new Random();
                        intCurrentTuneInDataGridView = rand.Next(0, dataGridView1.Rows.Count);
                        dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
                        UpdateDatagridCurrentTune();
                    }
                    else
                    {
                        intCurrentTuneInDataGridView++;
                        if (intCurrentTuneInDataGridView > dataGridView1.Rows.Count - 1) intCurrentTuneInDataGridView = 0;
                        dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
                        UpdateDatagridCurrentTune();
                    }

                    intSidPlayProcessID = 0;
                    intPlayingsince = 0;
                    lbl_status.Text = "";

                    // The master level held in floatLastVol is put back after the switch, so the
                    // next tune plays at that level.
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = floatLastVol;
                }
            }

        }
        /// <summary>
        /// An index outside the rows is ignored, so callers can pass an unchecked index without an
        /// exception.
        /// </summary>
        private void UpdateDatagridCurrentTune()
        {
            // Brings the grid to the tune now current: its row becomes the current, selected row.
            if (intCurrentTuneInDataGridView >= 0 && intCurrentTuneInDataGridView < dataGridView1.Rows.Count)
                dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
        }

        private void ImportSidToolPlaylist(string strFilename)
        {
            if (strFilename == null) return;
            //Read file
            StreamReader sr = new StreamReader(strFilename);
            string str = sr.ReadToEnd();
            sr.Close();

            //create datatable
            ArrayList arrList = new ArrayList();
            ArrayList arrFinal = new ArrayList();
            string strTmp = "";

            // Lines are split on CRLF only; a file with bare LF line ends gives one long line and
            // no records.
            arrList.AddRange(Regex.Split(str, "\r\n"));

            //split hole string into right rows
            int i = 0;

            foreach (object obj in arrList)
            {
                string strConvertObj = obj.ToString();
                // Non-empty lines are joined, each followed by ";", and an empty line closes the
                // block. For example, lines "Tune", "Author", "a", "b", "x.sid", "DIR" and then an
                // empty line give "Tune;Author;a;b;x.sid;DIR;". Lines after the last empty line do
                // not form a record.
                if (strConvertObj != "") strTmp = strTmp + strConvertObj + ";";

                if (strConvertObj == "")
                {
                    try
                    {
                        // i always equals arrFinal.Count here, so Insert appends. NUL characters
                        // are stripped from the record.
                        arrFinal.Insert(i, strTmp.Replace("\0", ""));
                        strTmp = "";
                    }
                    catch (Exception)
                    {
                    }
                    i++;
                }
            }


            DataTable dtbl = new DataTable();
            dtbl.Columns.Add("Filename", typeof(string));
            dtbl.Columns.Add("STIL", typeof(string));
            dtbl.Columns.Add("Author", typeof(string));
            dtbl.Columns.Add("Songname", typeof(string));
            dtbl.Columns.Add("ReleaseYear", typeof(string));
            dtbl.Columns.Add("Copyright", typeof(string));
            dtbl.Columns.Add("SIDData", typeof(string));
            dtbl.Columns.Add("SIDID", typeof(string));
            dtbl.Columns.Add("Path", typeof(string));
            dtbl.Columns.Add("RelPath", typeof(string));
            dtbl.Columns.Add("Runtime", typeof(string));
            // RelPath is the primary key, so a tune listed twice makes Rows.Add throw and the
            // repeat is skipped by the catch below. It is also the key that the later Merge calls
            // match on.
            dtbl.PrimaryKey = new DataColumn[] { dtbl.Columns["RelPath"] };


            foreach (object obj in arrFinal)
            {
                string strConvertObj = obj.ToString();
                ArrayList arrTmp = new ArrayList();

                //split string into right colums
                arrTmp.AddRange(strConvertObj.Split(';'));


                string strTmpSIDFile = "";

                try
                {
                    // Fields 5 and 4 are the folder and file name. A record with fewer than six
                    // fields, such as the empty one made by two empty lines in a row, throws here
                    // and is skipped.
                    strTmpSIDFile = HVSCBasePath + "\\" + arrTmp[5].ToString() + "\\" + arrTmp[4].ToString();

                    ArrayList arrSidData = GetInfoFromSid(strTmpSIDFile);

                    // Ten values fill the first ten columns, leaving Runtime empty; STIL, SIDID
                    // and Path start as empty strings.
                    dtbl.Rows.Add(new Object[] { arrTmp[4].ToString(), "", arrTmp[1].ToString(), arrTmp[0].ToString(), arrSidData[2].ToString(), arrSidData[3].ToString(), arrSidData[4].ToString(), "", "", arrTmp[5].ToString() + "\\" + arrTmp[4].ToString() });

                }
                catch (Exception)
                {

                }
            }

            //for visual effects
            StopAllPlaying();

            //for search purposes
            objHVSC = dtbl;
            // objHVSC and objBACKUP refer to the same table object, not to copies.
            objBACKUP = dtbl;

            //bind to gridview
            dataGridView1.DataSource = dtbl;

            UpdateDatagridCurrentTune();                    
        }
        private void ImportSIDPLAYPlaylist(string strFilename)
        {
            if (strFilename == null) return;
            //Read file
            StreamReader sr = new StreamReader(strFilename);
            string str = sr.ReadToEnd();
            sr.Close();

            //create datatable
            ArrayList arrList = new ArrayList();
            ArrayList arrFinal = new ArrayList();
            string strTmp = "";
                    
            arrList.AddRange(Regex.Split(str, "\r\n"));

            //split hole string into right rows
            int i = 0;
            int j;

            //find a valid path

            string strBasePath = arrList[2].ToString().Substring(arrList[2].ToString().LastIndexOf("C64Music") + 9) + "\\";

            for (j = 4; j < arrList.Count; j++)
            {
                if (arrList[j].ToString() != "") strTmp = strTmp + arrList[j].ToString() + ";";

                if (arrList[j].ToString() == "")
                {
                    try
                    {
                        arrFinal.Insert(i, strTmp.Replace("\0", ""));
                        strTmp = "";
                    }
                    catch (Exception)
                    {
                    }
                    i++;
                }
            }


            DataTable dtbl = new DataTable();
            dtbl.Columns.Add("Filename", typeof(string));
            dtbl.Columns.Add("STIL", typeof(string));
            dtbl.Columns.Add("Author", typeof(string));
            dtbl.Columns.Add("Songname", typeof(string));
            dtbl.Columns.Add("ReleaseYear", typeof(string));
            dtbl.Columns.Add("Copyright", typeof(string));
            dtbl.Columns.Add("SIDData", typeof(string));
            dtbl.Columns.Add("SIDID", typeof(string));
            dtbl.Columns.Add("Path", typeof(string));
            dtbl.Columns.Add("RelPath", typeof(string));
            dtbl.Columns.Add("Runtime", typeof(string));
            dtbl.PrimaryKey = new DataColumn[] { dtbl.Columns["RelPath"] };


            foreach (object obj in arrFinal)
            {
                ArrayList arrTmp = new ArrayList();

                //split string into right colums
                arrTmp.AddRange(obj.ToString().Split(';'));

                // The "file=\" prefix is removed and the rest is joined to HVSCBasePath and
                // strBasePath. This line is outside the try, but Split always gives at least one
                // field, so arrTmp[0] exists.
                string strTmpSIDFile = HVSCBasePath + "\\" + strBasePath + arrTmp[0].ToString().Replace("file=\\", "");


                try
                {
                    ArrayList arrSidData = GetInfoFromSid(strTmpSIDFile);
                    dtbl.Rows.Add(new Object[] { arrTmp[0].ToString().Replace("file=\\", ""), "", arrTmp[2].ToString().Replace("author=", ""), arrTmp[1].ToString().Replace("name=", ""), arrSidData[2].ToString(), arrTmp[3].ToString().Replace("copyright=", ""), arrSidData[4].ToString(), "", "", strBasePath + arrTmp[0].ToString().Replace("file=\\", "") });
                }
                catch (Exception)
                {

                }
            }

            //for visual effects
            StopAllPlaying();

            //for search purposes
            objHVSC = dtbl;
            objBACKUP = dtbl;

            //bind to gridview
            dataGridView1.DataSource = dtbl;

            UpdateDatagridCurrentTune();
        }
        /// <summary>
        /// Merges STIL data into the full tune table and rebinds the grid. An active search view is
        /// first replaced by the backup, so the merge reaches every tune and not just the search
        /// hits.
        /// </summary>
        private void SCANSTILMETHOD()
        {
            if (bolSearchViewActive)
            {
                dataGridView1.DataSource = objBACKUP;
                bolSearchViewActive = false;
            }

            // The cast needs the grid bound to a DataTable. dt below is the same object, so the
            // merge changes objBACKUP in place.
            objBACKUP = (DataTable)dataGridView1.DataSource;

            DataTable dt = objBACKUP;

            objSTIL = LoadSTILtoDatatable();

            // An empty STIL table is reported, and the grid keeps its table unmerged.
            if (objSTIL.Rows.Count < 1)
            {
                MessageBox.Show("Error while reading STIL");
            }
            else
            {
                try
                {
                    // Merge updates rows whose primary key matches (RelPath in the imported
                    // tables) and adds the rest; AcceptChanges then marks all rows unchanged.
                    dt.Merge(objSTIL);
                    dt.AcceptChanges();

                    //Clean up datagrid
                    dt = RemoveDataGridViewJunk(dt);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error while merging STIL");

                }

            }

            // Both references point at the merged table, so later restores from objBACKUP keep the
            // merged data.
            objBACKUP = dt;
            objHVSC = dt;

            dataGridView1.DataSource = RemoveDataGridViewJunk(dt);
            LoadDataGridSettings();
        }
        /// <summary>
        /// Same flow as the STIL scan, for song lengths, but without the empty check or try: a
        /// failed load or merge throws to the caller.
        /// </summary>
        private void SCANSONGLENGTHS()
        {
            if (bolSearchViewActive)
            {
                dataGridView1.DataSource = objBACKUP;
                bolSearchViewActive = false;
            }

            DataTable tbl = (DataTable)dataGridView1.DataSource;

            tbl.Merge(LoadSNGLengthToDatatable());
            tbl.AcceptChanges();
            
            dataGridView1.DataSource = RemoveDataGridViewJunk(tbl);
            LoadDataGridSettings();
        }
        /// <summary>
        /// Asks three yes/no questions in turn, each defaulting to No, and runs the STIL,
        /// song-length and SIDID scans for those answered Yes. The STIL scan comes before the song
        /// lengths, and both merge into the table bound at that moment.
        /// </summary>
        private void ScanAfterImport()
        {
            //------------------------scan stil-----------------------

            DialogResult dialogResult = MessageBox.Show("Scan STIL?", "Yes or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dialogResult == DialogResult.Yes)
            {
                SCANSTILMETHOD();
            }


            //------------------------scan songlength-----------------------

            dialogResult = MessageBox.Show("Scan Songlength's?", "Yes or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dialogResult == DialogResult.Yes)
            {
                SCANSONGLENGTHS();
            }

            //------------------------scan sidid-----------------------

            dialogResult = MessageBox.Show("Scan SIDID's?", "Yes or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dialogResult == DialogResult.Yes)
            {
                Threaded_ScanSIDID();
            }

        }
        /// <summary>
        /// Lets the user pick an Access .mdb file and loads it into the secondary grid with a
        /// BackgroundWorker, so the form keeps responding during the read. The method returns right
        /// after starting the worker, and the grid fills when the worker completes.
        /// </summary>
        private void LoadSecondaryPlaylist()
        {
            string strMDBFile = "";
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Access MDB (*.mdb)|*.mdb";
            if (fd.ShowDialog() == DialogResult.OK) strMDBFile = fd.FileName;

            // A cancelled dialog leaves the name empty, so nothing is loaded.
            if (strMDBFile == "") return;

            // dTable is shared with the lambdas: DoWork assigns the loaded table, and
            // RunWorkerCompleted, which runs after DoWork ends, binds it.
            DataTable dTable = new DataTable();
            BackgroundWorker backgroundWorker_LOADMDB = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            // ProgressChanged runs on the thread that started the worker, so it can set lbl_info;
            // the text arrives as UserState from GetDataTableFromMDB.
            backgroundWorker_LOADMDB.ProgressChanged += new ProgressChangedEventHandler((object sender, ProgressChangedEventArgs e) =>
            {
                lbl_info.Text = (string)e.UserState;
            });
            backgroundWorker_LOADMDB.DoWork += new DoWorkEventHandler((object sender, DoWorkEventArgs e) =>
            {
                // DoWork runs on a thread-pool thread. The worker is passed on so the loader can
                // report progress, and an exception here arrives as e.Error below.
                dTable = GetDataTableFromMDB(strMDBFile, (BackgroundWorker)sender);
            });
            // RunWorkerCompleted runs back on the starting thread, where the grid can be bound.
            backgroundWorker_LOADMDB.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object sender, RunWorkerCompletedEventArgs e) =>
            {
                try
                {
                    if (e.Error != null)
                    {
                        MessageBox.Show("ERROR: " + e.Error.Message + "\r\n" + e.Error.StackTrace);
                    }
                    else
                    {                        
                        
                        dataGridView2.SuspendLayout();
                        dataGridView2.DataSource = dTable;
                        // Clearing CurrentCell leaves no cell current after binding.
                        dataGridView2.CurrentCell = null;

                        foreach (DataGridViewColumn column in dataGridView2.Columns)
                        {
                            // Only these three named columns stay visible; the other columns
                            // remain in the table.
                            if (column.Name == "Filename" || column.Name == "Original Author" || column.Name == "Original Song Name")
                            {
                                column.Visible = true;
                            }
                            else
                            {
                                column.Visible = false;
                            }
                        }

                        dataGridView2.ResumeLayout();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // The status label is cleared whether loading succeeded or failed.
                lbl_info.Text = "";
            });
            backgroundWorker_LOADMDB.RunWorkerAsync();
           
            
        }
    }
}
