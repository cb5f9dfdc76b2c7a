// Stand-in for the NuGet package "Csv" (Csv.CsvReader.ReadFromText and Csv.ICsvLine),
// which is not available here; the parsing is handed on to the CsvHelper package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Csv
{
    /// <summary>
    /// Every line is parsed at once through CsvHelper with a comma separator, whereas the Csv
    /// package detects the separator from the header line.
    /// </summary>
    public interface ICsvLine
    {
        string this[string name] { get; }
        string[] Headers { get; }
    }

    public static class CsvReader
    {
        // The first line is the header; every following line becomes an ICsvLine.
        public static IEnumerable<ICsvLine> ReadFromText(string text)
        {
            var lines = new List<ICsvLine>();
            var config = new global::CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
            {
                MissingFieldFound = null,
                BadDataFound = null
            };
            using (var reader = new global::CsvHelper.CsvReader(new StringReader(text ?? ""), config))
            {
                if (!reader.Read())
                    return lines;
                reader.ReadHeader();
                string[] headers = reader.HeaderRecord;
                while (reader.Read())
                {
                    var values = new string[headers.Length];
                    for (int i = 0; i < headers.Length; i++)
                    {
                        string value;
                        values[i] = reader.TryGetField<string>(i, out value) ? value : "";
                    }
                    lines.Add(new Line(headers, values));
                }
            }
            return lines;
        }

        private sealed class Line : ICsvLine
        {
            private readonly string[] values;

            public Line(string[] headers, string[] values)
            {
                Headers = headers;
                this.values = values;
            }

            public string[] Headers { get; private set; }

            public string this[string name]
            {
                get
                {
                    int i = Array.IndexOf(Headers, name);
                    if (i < 0)
                        throw new ArgumentOutOfRangeException("name", "Header '" + name + "' does not exist.");
                    return values[i];
                }
            }
        }
    }
}
