/*
 * Formats a byte count, read from a file or given directly, in the largest of B, KB, MB or GB that
 * keeps the number below one unit.
 */
using System.IO;

namespace HVSC_Manager.Classes
{
    /// <summary>
    /// A size in bytes, formatted as B, KB, MB or GB.
    /// </summary>
    public class FileSizeInfo
    {
        private readonly long lngSize;
        private readonly int intUnit;

        /// <summary>
        /// A missing file counts as 0 bytes, so Format gives "0 B" instead of throwing.
        /// </summary>
        public FileSizeInfo(string strFile) : this(File.Exists(strFile) ? new FileInfo(strFile).Length : 0, 1024)
        {
        }

        public FileSizeInfo(long lngSize, int intUnit)
        {
            this.lngSize = lngSize;
            this.intUnit = intUnit;
        }

        public string Format
        {
            get
            {
                string[] units = { "B", "KB", "MB", "GB" };
                double size = lngSize;
                int i = 0;
                // For example, 1536 with unit 1024 gives 1.5 and "1.50 KB", while 500 stays "500
                // B" with no decimals; GB is the cap.
                while (size >= intUnit && i < units.Length - 1)
                {
                    size /= intUnit;
                    i++;
                }
                return size.ToString(i == 0 ? "0" : "0.00") + " " + units[i];
            }
        }
    }
}
