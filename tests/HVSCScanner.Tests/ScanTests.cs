using Xunit;

namespace HVSCScanner.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanHvscFillsOneRowPerTuneWithStilAndSongLengths()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                Assert.Equal("Anne Author", TestData.Cell(form, "Alpha.sid", "Author"));
                Assert.Equal("Alpha Tune", TestData.Cell(form, "Alpha.sid", "Songname"));
                Assert.Equal("1987", TestData.Cell(form, "Alpha.sid", "ReleaseYear"));
                Assert.Equal(@"DEMOS\A\Alpha.sid", TestData.Cell(form, "Alpha.sid", "RelPath"));
                Assert.Contains("TITLE: Alpha (demo theme)", TestData.Cell(form, "Alpha.sid", "STIL"));
                Assert.Equal("0:06 0:03 0:09", TestData.Cell(form, "Gamma.sid", "Runtime"));
            }
            finally { TestData.Close(form); }
        }
    }
}
