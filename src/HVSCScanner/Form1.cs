/*
 * Main window state and grid handling for a tune collection browser and player, spread over a
 * partial class. Option properties tie check boxes and text boxes to the application Settings
 * store, and each setter saves the store at once. The constructor reads the wave-out volume,
 * unpacks an embedded font for two labels and fills the raster bar colour lists. The menu handlers
 * filter, count and search the primary grid with DataView row filters built over objBACKUP, which
 * acts as the unfiltered source, and ResetDataGrid rebinds it. The add handlers copy primary-grid
 * rows into the DataTable bound to the secondary grid, which keeps growing across calls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BlueActivity.Controls;
using CoreAudioApi;
using Ernzo.WinForms.Controls;
using HVSC_Manager.Properties;
using Microsoft.Win32;
using Onyeyiri;
using randz.CustomControls;
using Timer = System.Windows.Forms.Timer;

namespace HVSCScanner
{
    public partial class Form1 : Form
    {
        #region FPS int
        /// <summary>
        /// Read index by index with _ySourceCoords, these give three points, (-128,-64), (128,-64)
        /// and (-128,64), the corners of a 256 by 128 box centred on the origin.
        /// </summary>
        private double[] _xSourceCoords = { -128d, 128d, -128d };
        private double[] _ySourceCoords = { -64d, -64d, 64d };
        /// <summary>
        /// The destination points start equal to the source points, so the two sets describe the
        /// same shape until something changes them.
        /// </summary>
        private double[] _xDestinationCoords = { -128d, 128d, -128d };
        private double[] _yDestinationCoords = { -64d, -64d, 64d };
        private int _canvasWidth;
        private int _canvasHeight;
        private int _zoomCounter;
        private int _zoomInMax;
        private int _zoomOutMax;
        private int _imageWidth;
        private int _imageHeight;
        private Bitmap _renderCanvas;
        private bool _zoomIn;
        private bool _resetCanvas;
        private double _gamma;
        private double _deltaGamma;
        private double _xZoomDelta;
        private double _yZoomDelta;
        private string _fpsString;
        private string _canvasSizeString;
        private string _imageSizeString;
        private string _imageInfoString;
        private DateTime _timeCurrentFrame;
        private DateTime _timePreviousFrame;
        /// <summary>
        /// Pixel buffer of 32-bit values, one uint per pixel.
        /// </summary>
        private uint[] _sourcePixels;

        public MMDevice device;
        #endregion
        #region Constants

        /// <summary>
        /// Sizes the meters1 array, so it holds 15 entries.
        /// </summary>
        private const int NumLEDS = 15;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        public const int DESKTOP_CREATEWINDOW = 0x0002;
        public const int DESKTOP_ENUMERATE = 0x0040;
        public const int DESKTOP_WRITEOBJECTS = 0x0080;
        public const int DESKTOP_SWITCHDESKTOP = 0x0100;
        public const int DESKTOP_CREATEMENU = 4;
        public const int DESKTOP_HOOKCONTROL = 8;
        public const int DESKTOP_READOBJECTS = 0x0001;
        public const int DESKTOP_JOURNALRECORD = 0x0010;
        public const int DESKTOP_JOURNALPLAYBACK = 0x0020;
        /// <summary>
        /// OR of 0x0002 and 0x0100, which is 0x0102.
        /// </summary>
        public const int AccessRights = DESKTOP_CREATEWINDOW | DESKTOP_SWITCHDESKTOP;
        public const uint MB_SERVICE_NOTIFICATION = 0x00200000;

        #endregion Constants
        #region Custom props
        /// <summary>
        /// The getter reads from SettingsFrm, while the setter writes only the local backing field.
        /// </summary>
        public bool AUTOLOADPLAYLIST
        {
            get { return SettingsFrm.AUTOLOADPLAYLIST; }
            set { _AUTOLOADPLAYLIST = value; }
        }

        public string AUTOLOADPLAYLISTPATH
        {
            get { return SettingsFrm.AUTOLOADPLAYLISTPATH; }
            set { _AUTOLOADPLAYLISTPATH = value; }
        }

        public bool SHOWRASTERBARS
        {
            get { return SettingsFrm.SHOWRASTERBARS; }
            set { _SHOWRASTERBARS = value; }
        }

        /// <summary>
        /// Returns 0 when repeat is unchecked, and also when the text is empty, not a number, or
        /// too large for an Int32, since Convert.ToInt32 throws and the catch turns that into 0.
        /// For example, "3" gives 3 and "abc" gives 0.
        /// </summary>
        public int REPEATTIMES
        {
            get
            {
                if (chkbox_repeat.Checked)
                {
                    try
                    {
                        return Convert.ToInt32(txt_repeattimes.Text);
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }
                else return 0;
            }
            // Setting 0 unchecks repeat and disables the text box without touching the settings
            // store. Any other value checks the box and saves the text to REPEATTIMES.
            set
            {
                txt_repeattimes.Text = value.ToString();
                _REPEATTIMES = value;
                if (value == 0)
                {
                    chkbox_repeat.Checked = false;
                    txt_repeattimes.Enabled = false;
                }
                else
                {
                    chkbox_repeat.Checked = true;
                    txt_repeattimes.Enabled = true;
                    SettingsHandler.REPEATTIMES = txt_repeattimes.Text;
                    SettingsHandler.Save();
                }
            }
        }

        /// <summary>
        /// This and the boolean setters below follow one pattern: update the check box, store the
        /// backing field, write value.ToString() ("True" or "False") into Settings and call Save,
        /// so each assignment costs a settings save.
        /// </summary>
        public bool FADEOUT
        {
            get { return chkbox_fadeout.Checked; }
            set
            {
                _FADEOUT = value;
                chkbox_fadeout.Checked = value;
                SettingsHandler.FADEOUT = value.ToString();
                SettingsHandler.Save();
            }
        }

        public bool RANDOMPLAY
        {
            get { return chkbox_randomplay.Checked; }
            set
            {
                chkbox_randomplay.Checked = value;
                _RANDOMPLAY = value;
                SettingsHandler.RANDOMPLAY = value.ToString();
                SettingsHandler.Save();
            }
        }

        public bool PLAYSUBTUNES
        {
            get { return _PlaySubtunes; }
            set
            {
                if (value) _PlaySubtunes = true;
                else _PlaySubtunes = false;
            }
        }

        /// <summary>
        /// The getter reflects the check box, not _PLAYSONGLENGTH, so a user click is visible here
        /// without going through the setter.
        /// </summary>
        public bool PLAYSONGLENGTH
        {
            get { return (chkbox_playsonglength.Checked); }
            set
            {
                chkbox_playsonglength.Checked = value;
                _PLAYSONGLENGTH = value;
                SettingsHandler.PLAYSONGLENGTH = value.ToString();
                SettingsHandler.Save();
            }
        }

        /// <summary>
        /// The value is stored under the PLAYDEFLENGTH setting, not one named PLAYDEFTIME.
        /// </summary>
        public bool PLAYDEFTIME
        {
            get { return (chkbox_manualplaytime.Checked); }
            set
            {
                chkbox_manualplaytime.Checked = value;
                _PLAYDEFTIME = value;
                SettingsHandler.PLAYDEFLENGTH = value.ToString();
                SettingsHandler.Save();
            }
        }

        public bool JUKEBOXMODE
        {
            get { return (chkbox_jukeboxmode.Checked); }
            set
            {
                chkbox_jukeboxmode.Checked = value;
                _JUKEBOXMODE = value;
                SettingsHandler.JUKEBOXMODE = value.ToString();
                SettingsHandler.Save();
            }
        }

        /// <summary>
        /// Non-numeric, empty or out-of-range text reads as 0. The setter writes the number to the
        /// text box and saves it as a string.
        /// </summary>
        public int DEFTIME
        {
            get
            {
                try
                {
                    return (Convert.ToInt32(txt_deftime.Text));
                }
                catch (Exception)
                {
                    return (0);
                }
            }
            set
            {
                txt_deftime.Text = value.ToString();
                _DEFTIME = value;
                SettingsHandler.DEFTIME = value.ToString();
                SettingsHandler.Save();
            }
        }

        public string HVSCBasePath
        {
            get { return _HVSCBasePath; }
            set { _HVSCBasePath = value; }
        }

        public string SIDIDPath
        {
            get { return _SIDIDPath; }
            set { _SIDIDPath = value; }
        }

        public string SIDDUMPPath
        {
            get { return _SIDDUMPPath; }
            set { _SIDDUMPPath = value; }
        }


        public string SIDPLAYPath
        {
            get { return _SIDPLAYPath; }
            set { _SIDPLAYPath = value; }
        }

        public string SIDPLAYDOSPath
        {
            get { return _SIDPLAYDOSPath; }
            set { _SIDPLAYDOSPath = value; }
        }

        public bool SCANSTIL
        {
            get { return _SCANSTIL; }
            set { _SCANSTIL = value; }
        }

        public bool SCANSNGLength
        {
            get { return _SCANSNGLength; }
            set { _SCANSNGLength = value; }
        }

        public bool SCANSIDID
        {
            get { return _SCANSIDID; }
            set { _SCANSIDID = value; }
        }

        /// <summary>
        /// Persisted under the MAINPANEL setting and saved on every assignment.
        /// </summary>
        public string strPanelState
        {
            get { return SettingsHandler.MAINPANEL; }
            set
            {
                SettingsHandler.MAINPANEL = value.ToString();
                SettingsHandler.Save();
            }
        }

        /// <summary>
        /// Unlike its neighbours, this has no backing field; the check box and the settings store
        /// are the only places the value lives.
        /// </summary>
        public bool HARDRESTART
        {
            get { return (chkbox_hardrestart.Checked); }
            set
            {
                chkbox_hardrestart.Checked = value;
                SettingsHandler.HARDRESTART = value.ToString();
                SettingsHandler.Save();
            }
        }
        #endregion
        #region Imports

        /// <summary>
        /// This overload and the one further down that takes an int lParam differ only in the type
        /// of the last argument.
        /// </summary>
        [DllImport("User32", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        [DllImport("User32", SetLastError = true)]
        public static extern int GetClientRect(IntPtr hWnd, ref RECT lpRect);
        [DllImport("User32", SetLastError = true)]
        public static extern int ClientToScreen(IntPtr hWnd, ref RECT lpRect);
        [DllImport("User32", SetLastError = true)]
        public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy,
                                              int uFlags);
        [DllImport("winmm.dll")]
        public static extern int waveOutGetVolume(
         IntPtr hwo, out uint dwVolume);

        [DllImport("winmm.dll")]
        public static extern int waveOutSetVolume(
            IntPtr hwo, uint dwVolume);

        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

        /// <summary>
        /// Byte-array overload for loading a font from memory; the earlier overload takes a raw
        /// pointer instead.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(
         byte[] pbFont,
         int cbFont,
         IntPtr pdv,
         out uint pcFonts);

        [DllImport("gdi32.dll")]
        internal static extern bool RemoveFontMemResourceEx(IntPtr fh);


        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern IntPtr CreateDesktop(string lpszDesktop, IntPtr lpszDevice, IntPtr pDevmode,
                                                   int dwFlags, int dwDesiredAccess, IntPtr lpsa);
        // Terminate the process with the supplied exit code
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int TerminateProcess(int hProcess, int uExitCode);
        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);
        [DllImport("User32.dll")]
        private static extern int FindWindow(String ClassName, string WindowName);
        [DllImport("User32.dll")]
        private static extern IntPtr SetForegroundWindow(int hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Called with ThreadAccess flags, which can be combined with OR for the access wanted.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenThread(ThreadAccess dwDesiredAccess, bool bInheritHandle, uint dwThreadId);
        [DllImport("kernel32.dll")]
        private static extern uint SuspendThread(IntPtr hThread);
        [DllImport("kernel32.dll")]
        private static extern int ResumeThread(IntPtr hThread);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);
        #endregion

        /// <summary>
        /// Metadata for the tune being handled. Sid2Wav_Click builds the file location from
        /// strBasePath and relpath.
        /// </summary>
        public struct CurrentSidTuneStruct
        {
            public string absFilePath;
            public string relpath;
            public string author;
            public string name;
            public string released;
            public int tunes;
            public int startTune;
            public int defaultSubtune;
            public string defaultDuration;
            public string path;
            public string songname;
            public string releaseyear;
            public string sidid;
            public string stil;
            public string copyright;
            public string filename;
            public string runtime;
        }

        /// <summary>
        /// Field order must stay Left, Top, Right, Bottom, because the struct is passed by ref to
        /// Win32 calls that fill it in that sequence.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Progress counters for a scan, plus a flag that tells whether a scan is running.
        /// </summary>
        public struct ScanStatus
        {
            public int maxFileCount;
            public int fileCounter;
            public int intFileRemaining;
            public int intSidIDExeSkipCount;
            public bool bolScanning;
        }

        public CurrentSidTuneStruct CurrentSidTune;
        public ScanStatus theScanStatus;
        int intTimesPlayed;
        /// <summary>
        /// Lists rows the user has collected apart from the main list.
        /// </summary>
        DataTable SecondaryDataTable = new DataTable();
        private bool bolFirstRun = true;
        private ArrayList arrSTIL = new ArrayList();
        /// <summary>
        /// The unfiltered table that the filter, search and reset handlers rebind to before they
        /// build any view.
        /// </summary>
        private DataTable objBACKUP = new DataTable();
        private DataTable objSTIL = new DataTable();
        private DataTable objHVSC = new DataTable();
        private DataTable objSIDID = new DataTable();
        private DataTable objRUNTIMES = new DataTable();
        private DataTable objPLAYLIST = new DataTable();
        int intCurrentVolume;
        int intHelperCounter;

        /// <summary>
        /// Each value is a single access bit, so combinations are formed with bitwise OR.
        /// </summary>
        internal enum ThreadAccess : int
        {
            TERMINATE = (0x0001),
            SUSPEND_RESUME = (0x0002),
            GET_CONTEXT = (0x0008),
            SET_CONTEXT = (0x0010),
            SET_INFORMATION = (0x0020),
            QUERY_INFORMATION = (0x0040),
            SET_THREAD_TOKEN = (0x0080),
            IMPERSONATE = (0x0100),
            DIRECT_IMPERSONATION = (0x0200)
        }



        #region Registry

        bool _PlaySubtunes;
        private bool bolStopAction;
        /// <summary>
        /// Built while the field initialisers run; AUTOLOADPLAYLIST, AUTOLOADPLAYLISTPATH and
        /// SHOWRASTERBARS read their values from this instance.
        /// </summary>
        private SettingsForm SettingsFrm = new SettingsForm();
        /// <summary>
        /// Written out in full because Timer in this file is aliased to the Windows Forms timer.
        /// These timers raise Elapsed on thread-pool threads, not on the UI thread.
        /// </summary>
        private System.Timers.Timer timerPlaySong = new System.Timers.Timer();
        private System.Timers.Timer timerAuxTimer = new System.Timers.Timer();
        bool _RANDOMPLAY;

        bool bolNoVolumeWheel;

        string _HVSCBasePath;
        string _SIDIDPath;
        string _SIDPLAYPath;
        string _SIDPLAYDOSPath;
        bool _SCANSTIL;
        bool _SCANSNGLength;
        bool _SCANSIDID;
        bool _PLAYSONGLENGTH;
        bool _PLAYDEFTIME;
        bool _JUKEBOXMODE;
        int _DEFTIME;
        bool _SHOWRASTERBARS;
        bool _FADEOUT;
        string _SIDDUMPPath;
        int _REPEATTIMES;
        bool _AUTOLOADPLAYLIST;
        string _AUTOLOADPLAYLISTPATH;

        /// <summary>
        /// Starts at the HKEY_CURRENT_USER root; the constructor later replaces it with the
        /// application's subkey.
        /// </summary>
        private RegistryKey SettingsRegKey = Registry.CurrentUser;

        /// <summary>
        /// The application Settings singleton that every option setter writes to and saves.
        /// </summary>
        private Settings SettingsHandler = Settings.Default;

        private PrivateFontCollection MYpfc = new PrivateFontCollection();

        private PrivateFontCollection pfc = new PrivateFontCollection();

        private OperatingSystem osInfo = Environment.OSVersion;

        /// <summary>
        /// Colour gradients for the two raster bars, filled in the constructor.
        /// </summary>
        private ArrayList arrCols = new ArrayList();
        private ArrayList arrCols1 = new ArrayList();
        String strCurrentRelPathPlaying;
        /// <summary>
        /// One level per LED, NumLEDS entries.
        /// </summary>
        int[] meters1 = new int[NumLEDS];
        #endregion


        #region "      Player Vars"

        /// <summary>
        /// Created during field initialisation, so this runs before the constructor body.
        /// </summary>
        public Desktop sidplayDesktop = Desktop.CreateDesktop("sidplaydesktop");
        private int intPlayDuration;
        public float floatLastVol;

        private Bitmap _bmpText;
        private String strBasePath;
        private String strPanelFade;
        private bool bolWinMaximized;
        private bool bolSecondViewActive;
        private bool bolMinview;
        private bool bolSearchViewActive;
        private bool bolPlayerPaused;
        private bool bolTimerActive;
        private bool bolManualPlay;

        private bool bolRasterBarUp1;
        private bool bolRasterBarUp2;
        private bool bolControlKeyPressed;
        private bool bolFadeIn;
        private int intSidPlayProcessID;
        private int iScroll = 0;
        private int intColCount;
        private int intStopPressed;
        private int intOpacyLevel;
        private int intPeakMultiplier;
        private int intPlayingsince;

        private int intCurrentTuneInDataGridView;

        private string strVersionString;
        private float floatRasterbarX;
        private float floatRasterbar1Y_start;
        private float floatRasterbar1Y;
        private float floatRasterbar2Y_start;
        private float floatRasterbar2Y;

        private ushort uintCurrVol;
        private string strMiscinfo;
        private int intOpacy;
        private object objBackColor;
        private int peakcount;
        #endregion

        #region Controls
        private IContainer components = null;
        private Button btn_play;
        private Button btn_abort;
        private Button btn_nexttune;
        private Button btn_stop;
        private ComboBox ddl_composers;
        private Label lbl_status;
        private PictureBox picBack;
        private Timer timer1;
        private Label lbl_playtime;
        private Button btn_pause;
        private Label lbl_info;
        private Button btn_prevtune;
        private PictureBox pictureBox1;
        private DataGridView dataGridView1;
        private DataGridView dataGridView2;
        private Panel panel1;
        private PictureBox pictureBox2;
        private Timer timer2;
        private Panel panel2;
        private Button button1;
        private Label label1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem scanToolStripMenuItem;
        private ToolStripMenuItem scanHVSCToolStripMenuItem;
        private ToolStripMenuItem scanToolStripMenuItem1;
        private ToolStripMenuItem scanSIDIDToolStripMenuItem;
        private ToolStripMenuItem scanSonglengthsToolStripMenuItem;
        private ToolStripMenuItem scanSTILToolStripMenuItem;
        private ToolStripMenuItem scanHVSCToolStripMenuItem1;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem normalToolStripMenuItem;
        private ToolStripMenuItem minimalToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem wellToolStripMenuItem;
        private Button btn_close;
        private Button btn_minimize;
        private TrackBar trackBar1;
        private ColorWithAlpha colorWithAlpha1;
        private ColorWithAlpha colorWithAlpha2;
        private Panel panel3;
        private Button button2;
        private WebBrowser webBrowser1;
        private Label lbl_httpload;
        private TrackBar trackBar2;
        private Label lbl_subtune;
        private Panel panel_siddump;
        private Button button3;
        private ListBox listBox1;
        private Timer timer3;
        private ToolStripMenuItem primaryToolStripMenuItem;
        private ToolStripMenuItem secondaryToolStripMenuItem;
        private ToolStripMenuItem primaryToolStripMenuItem1;
        private ToolStripMenuItem secondaryToolStripMenuItem1;
        private Label lbl_miscinfo;
        private Label fixpos;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem sidToolPlaylistToolStripMenuItem;
        private ToolStripMenuItem sIDPLAYPlaylistToolStripMenuItem;
        private VerticalLabel LBL_PlayerOptions;
        private Panel optionspanel;
        private CheckBox chkbox_repeat;
        private CheckBox chkbox_manualplaytime;
        private CheckBox chkbox_playsonglength;
        private CheckBox chkbox_jukeboxmode;
        private TextBox txt_repeattimes;
        private TextBox txt_deftime;
        private CheckBox chkbox_fadeout;
        private CheckBox chkbox_randomplay;
        private Panel fade_panel;
        private Label lbl_rowcount;
        private CheckBox chkbox_hardrestart;
        private Panel panel_scanstatus;
        private Label lbl_Scanstatus;
        private ProgressBar progressBar1;
        private Button button4;
        private Timer timer4;
        private PeakMeterCtrl peakMeterCtrl1;
        private Panel panel_nodata;
        private Label lbl_menu_filter;
        private Label sidid_label;
        #endregion

        /// <summary>
        /// The order of work matters: InitializeComponent has to create the controls before the
        /// volume, font, track bar and colour setup touch them.
        /// </summary>
        public Form1()
        {
            intOpacy = 0;
            InitializeComponent();
            intTimesPlayed = 1;

            uint waveVolume;
            // The return code is ignored. Only the low 16 bits are kept, which is the left channel
            // in the wave-out volume word, so 0x8000FFFF gives 0xFFFF.
            waveOutGetVolume(IntPtr.Zero, out waveVolume);
            uintCurrVol = (ushort)(waveVolume & 0xFFFF);
            intColCount = 0;
            LoadSettingsFromRegistry();

            // Unpack the embedded display font next to the executable and use it for the status labels
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // The font is written to the startup directory because
            // PrivateFontCollection.AddFontFile needs a file on disk.
            string fontFilePath = Path.Combine(Application.StartupPath, "font.ttf");
            try
            {
                // File.Delete does nothing when the file is missing. If it throws, for example
                // because the file is locked, the catch skips all font setup and the labels keep
                // their designer fonts.
                File.Delete(fontFilePath);
                using (BinaryReader reader = new BinaryReader(entryAssembly.GetManifestResourceStream("HSVC_Manager.Resources.Digitek.ttf")))
                using (BinaryWriter writer = new BinaryWriter(new FileStream(fontFilePath, FileMode.Create)))
                {
                    // Copies the resource stream to disk in 64 KiB chunks until Read returns 0.
                    byte[] buffer = new byte[65536];
                    int bytesRead;
                    while ((bytesRead = reader.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        writer.Write(buffer, 0, bytesRead);
                    }
                    writer.Flush();
                }
                pfc.AddFontFile(fontFilePath);
                // Takes the first family in the collection, which is the only font file added to
                // pfc here.
                FontFamily digitFamily = pfc.Families[0];
                lbl_status.Font = new Font(digitFamily, 36f, FontStyle.Regular);
                lbl_info.Font = new Font(digitFamily, 12f, FontStyle.Regular);
            }
            catch (Exception)
            {
            }

            bolPlayerPaused = false;
            KillOrphantSidPlay();
            bolMinview = false;
            bolSecondViewActive = false;
            // The lowercased OS description is tested for "vista" or any "7" character, and a
            // match sets the track bar to 65535, the largest 16-bit value.
            string osName = getOSInfo().ToLower();
            if (osName.Contains("vista") || osName.Contains("7"))
                trackBar1.Value = 65535;

            // Environment.Version is the common language runtime's version, not the executable's.
            strVersionString = "HVSC Monger " + Environment.Version + " (BETA) by SelnoZa";
            // CreateSubKey opens the key when it exists and creates it otherwise, so this works on
            // a first run too.
            SettingsRegKey = SettingsRegKey.CreateSubKey("Software\\SelnoZa\\HVSCScanner");

            // Raster bar colour gradients
            arrCols.Add(Color.DimGray);
            // With DimGray, Gray and LightGray at the top, 23 whites, then LightGray, Gray,
            // DimGray and Black, arrCols ends with 30 entries.
            arrCols.Add(Color.Gray);
            arrCols.Add(Color.LightGray);
            for (int i = 0; i < 23; i++)
            {
                arrCols.Add(Color.White);
            }
            arrCols.Add(Color.LightGray);
            arrCols.Add(Color.Gray);
            arrCols.Add(Color.DimGray);
            arrCols.Add(Color.Black);

            // Black and DimGray, 27 grays, then DimGray and Black, so arrCols1 ends with 31
            // entries.
            arrCols1.Add(Color.Black);
            arrCols1.Add(Color.DimGray);
            for (int i = 0; i < 27; i++)
            {
                arrCols1.Add(Color.Gray);
            }
            arrCols1.Add(Color.DimGray);
            arrCols1.Add(Color.Black);
        }

        /// <summary>
        /// Prepares a value for a quoted DataView RowFilter literal. Single quotes are doubled.
        /// When escapeWildcards is true, *, %, [ and ] are each wrapped in brackets so LIKE treats
        /// them as plain characters. For example, O'Neil 50% becomes O''Neil 50[%]. Null gives an
        /// empty string, and an empty string is returned unchanged.
        /// </summary>
        private static string EscapeRowFilterValue(string value, bool escapeWildcards)
        {
            if (string.IsNullOrEmpty(value))
                return value ?? string.Empty;
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'')
                    escaped.Append("''");
                else if (escapeWildcards && (c == '*' || c == '%' || c == '[' || c == ']'))
                    escaped.Append('[').Append(c).Append(']');
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }

        #region Menu Events
        /// <summary>
        /// Rebinds the unfiltered table and clears the search flag, undoing any filter or search
        /// view.
        /// </summary>
        private void ResetDataGrid(object sender, EventArgs e)
        {
            dataGridView1.DataSource = objBACKUP;
            bolSearchViewActive = false;
        }
        private void FilterDataGrid(object sender, EventArgs e)
        {
            // The current cell's value is matched as a substring with its wildcards neutralised,
            // while the header text is used as the column name. This needs a current cell: with
            // none, CurrentCell is null and the line throws. It is read before rebinding, which
            // moves the current cell.
            string strFilter = dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].HeaderText + " like '%" + EscapeRowFilterValue(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[dataGridView1.CurrentCell.ColumnIndex].Value.ToString(), true) + "%'";
            // The view is built over objBACKUP, not over the current binding, so a new filter
            // replaces any earlier one instead of narrowing it.
            dataGridView1.DataSource = objBACKUP;
            DataView dv = new DataView(objBACKUP);
            dv.RowFilter = strFilter;
            dataGridView1.DataSource = dv;
            bolSearchViewActive = true;
        }
        private void CountDataItems(object sender, EventArgs e)
        {
            // This uses whatever the grid is bound to now, without rebinding objBACKUP, so the
            // count is taken within that source, a table or a filtered view.
            DataTable dt1 = (dataGridView1.DataSource as DataTable) ?? ((DataView)dataGridView1.DataSource).ToTable();
            DataView dv = new DataView(dt1);
            dv.RowFilter = dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].HeaderText + " like '%" + EscapeRowFilterValue(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[dataGridView1.CurrentCell.ColumnIndex].Value.ToString(), true) + "%'";
            // The message shows the raw cell value, not the escaped form used in the filter.
            MessageBox.Show("Found " + dv.Count + " Items like " + dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].HeaderText + " like " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[dataGridView1.CurrentCell.ColumnIndex].Value.ToString());
        }

        private void Sid2Wav_Click(object sender, EventArgs e)
        {
            Sid2Wav(strBasePath + "\\" + CurrentSidTune.relpath);
        }
        private void Sid2MP3_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Next version :-)");
        }

        /// <summary>
        /// Appends the primary grid's current row to the secondary grid's table, creating the table
        /// structure first when the secondary grid is empty.
        /// </summary>
        private void AddToSecondaryView(object sender, EventArgs e)
        {
            DataTable objRes = new DataTable();
            if (dataGridView2.Rows.Count > 0)
            {
                // This reuses the bound table, so rows accumulate in the same DataTable over
                // repeated calls.
                objRes = (DataTable)dataGridView2.DataSource;
            }
            else
            {
                try
                {
                    // A failure while creating the structure is swallowed, and the import below
                    // then runs against a table that may have no columns.
                    objRes = CreateDataTableStructure(objRes);
                }
                catch
                {
                }
            }

            try
            {
                // ImportRow copies the row's values and row state into objRes; the source row
                // stays in its own table.
                objRes.ImportRow(GetCurrentRow(dataGridView1));
                objRes.AcceptChanges();
                // Clearing DataSource before assigning the same table again makes the grid rebuild
                // its rows, because assigning the same reference is not a change.
                dataGridView2.DataSource = null;
                dataGridView2.DataSource = objRes;
                dataGridView2.PerformLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Copies every row of the primary grid, which means only the filtered rows while a view is
        /// bound, into the secondary table.
        /// </summary>
        private void AddAllToSecondaryView(object sender, EventArgs e)
        {
            DataTable objRes = new DataTable();
            if (dataGridView2.DataSource == null || dataGridView2.Rows.Count < 1)
            {
                objRes = CreateDataTableStructure(objRes);
            }
            else
            {
                objRes = (DataTable)dataGridView2.DataSource;
            }
            
            // No check is made against rows already in objRes, so running this twice adds the rows
            // twice.
            foreach (DataGridViewRow dataGridViewRow in dataGridView1.Rows)
            {
                try
                {
                    // A row with no DataRowView, such as the grid's new-row placeholder, makes
                    // .Row throw on null, and the empty catch skips that row.
                    DataRow currentRow = (dataGridViewRow.DataBoundItem as DataRowView).Row;
                    objRes.ImportRow(currentRow);
                    objRes.AcceptChanges();
                }
                catch 
                {
                }
            }
            dataGridView2.DataSource = objRes;
        }
        /// <summary>
        /// Same as adding all, but limited to SelectedRows, which holds only fully selected rows,
        /// not single selected cells.
        /// </summary>
        private void AddSelectionToSecondaryView(object sender, EventArgs e)
        {
            DataTable objRes = new DataTable();
            if (dataGridView2.DataSource == null || dataGridView2.Rows.Count < 1)
            {
                objRes = CreateDataTableStructure(objRes);
            }
            else
            {
                objRes = (DataTable) dataGridView2.DataSource;
            }

            foreach (DataGridViewRow dataGridViewRow in dataGridView1.SelectedRows)
            {
                try
                {
                    DataRow currentRow = (dataGridViewRow.DataBoundItem as DataRowView).Row;
                    objRes.ImportRow(currentRow);
                    objRes.AcceptChanges();
                }
                catch
                {
                }
            }
            dataGridView2.DataSource = objRes;
        }
        private void SearchDataGrid(object sender, EventArgs e)
        {
            ShowSearchWindow();


        }

        /// <summary>
        /// Opens a modal search dialog near the cursor and filters objBACKUP by the chosen column
        /// and text.
        /// </summary>
        private void ShowSearchWindow()
        {
            if (dataGridView1.Rows.Count > 0)
            {
                SearchForm f = new SearchForm();
                Point wp = dataGridView1.PointToClient(Cursor.Position);
                for (int i = 0; i < dataGridView1.ColumnCount; i++)
                {
                    f.ddl_fields.Items.Add(dataGridView1.Columns[i].HeaderText);
                }
                // Index 2 assumes the grid has at least three columns; fewer makes this assignment
                // throw.
                f.ddl_fields.SelectedIndex = 2;
                f.Location = this.PointToScreen(wp);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    dataGridView1.DataSource = objBACKUP;
                    DataView dv = new DataView(objBACKUP);
                    // Only quotes are escaped here, so * and % typed by the user still act as LIKE
                    // wildcards.
                    dv.RowFilter = f.ddl_fields.Text + " like '%" + EscapeRowFilterValue(f.searchthis, false) + "%'";
                    // With no match, the grid stays bound to the full objBACKUP from the line
                    // above, yet the count message still shows and the search flag is still set.
                    if (dv.Count > 0)
                    {
                        dataGridView1.DataSource = dv;
                    }
                    MessageBox.Show(dv.Count + " Items found");
                    bolSearchViewActive = true;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after its values have been read.
                f.Dispose();
            }
            else
                MessageBox.Show("No data loaded");
        }
        #endregion


    }


}
