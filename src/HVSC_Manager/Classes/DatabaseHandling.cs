using System.Collections;

namespace HVSC_Manager.Classes
{
    /// <summary>
    /// Path helpers for the '\'-separated RelPath of a tune, and the STIL IP texts found by a scan.
    /// </summary>
    public class DatabaseHandling
    {
        public ArrayList StilIP = new ArrayList();

        public void AddStilIP(string strStilIP)
        {
            StilIP.Add(strStilIP);
        }

        /// <summary>
        /// The file name: "DEMOS\A\Tune.sid" gives "Tune.sid".
        /// </summary>
        public string SplitPath(string strPath)
        {
            return strPath.Substring(strPath.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// The folder: "DEMOS\A\Tune.sid" gives "DEMOS\A"; a bare file name gives "".
        /// </summary>
        public string RemoveFilename(string strPath)
        {
            int intSlash = strPath.LastIndexOf('\\');
            return intSlash < 0 ? "" : strPath.Substring(0, intSlash);
        }
    }
}
