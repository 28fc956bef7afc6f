using System.IO;
using Xunit;

namespace MegCal_v01
{
    public class FindDeviceTests
    {
        static (string err, string[] names, float[] bop, byte found, ushort lines) Find(
            string text, float gauss, string type = "none", string volt = "none", string outs = "none")
        {
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "MagCal_device.dat");
            File.WriteAllText(path, text);
            string[] names = { "x", "x", "x" };
            float[] bop = { 9, 9, 9 };
            byte found = 0;
            ushort lines = 0;
            string err = new FindDevice().FindTheDevice(path, gauss, type, volt, outs, ref names, ref bop, ref found, ref lines);
            return (err, names, bop, found, lines);
        }

        [Fact]
        public void FindsFittingPartsInFileOrder()
        {
            // B is over 40 Gauss and D is Analog.
            var r = Find("A,0,10,5,Digital,5V,1\nB,0,50,40,Digital,5V,1\nC,0,20,15,Digital,5V,1\nD,0,30,25,Analog,5V,1\n",
                         40, "Digital", "5V", "1");
            // Unfilled slots become None and 0.
            Assert.Equal(new[] { "A", "C", "None" }, r.names);
            Assert.Equal(new float[] { 10, 20, 0 }, r.bop);
            Assert.Equal((2, 4), (r.found, r.lines));
            Assert.Equal("", r.err);
            // Under a comma-decimal culture the file must still read 1.5 as one and a half.
            System.Globalization.CultureInfo.CurrentCulture = new("de-DE");
            r = Find("Name,0,Bop,0,D,V,1\nA,0,1.5,0,D,V,1\nB,0,1,0,D,V,1\nC,0,1,0,D,V,1\nD,0,1,0,D,V,1\n", 40);
            Assert.Equal(new float[] { 1.5f, 1, 1 }, r.bop);
            Assert.EndsWith("error(line: 1), Too many devices(line: 5), ", r.err);
        }

        [Fact]
        public void KeepsOperatePointEqualToGaussOnly()
        {
            // The operate point must not exceed Gauss: 40 passes, 40.5 fails.
            var r = Find("A,0,40,5,D,5V,1\nB,0,40.5,5,D,5V,1\n", 40);
            Assert.Equal(new[] { "A", "None", "None" }, r.names);
        }

        [Fact]
        public void NoneFilterAcceptsAnyValueAndExactFilterOnlyEqual()
        {
            // "none" accepts any voltage; B fails on type, D on outputs.
            var r = Find("A,0,1,0,D,5V,2\nB,0,1,0,An,5V,2\nC,0,1,0,D,3V,2\nD,0,1,0,D,5V,1\n", 40, "D", "none", "2");
            Assert.Equal(new[] { "A", "C", "None" }, r.names);
        }

        [Fact]
        public void SkipsAndReportsLineWithoutSevenFields()
        {
            // Six fields and eight fields are both rejected, yet still counted as lines.
            var r = Find("A,0,1,0,D,5V,2\nA,0,1,0,D,5V\nC,0,1,0,D,5V,2,9\n", 40);
            Assert.Equal((1, 3), (r.found, r.lines));
            Assert.Contains("line: 2", r.err);
            Assert.Contains("line: 3", r.err);
        }

        [Fact]
        public void MissingFileIsNamedAndCountersKept()
        {
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "MagCal_device.dat");
            string[] names = { "x" };
            float[] bop = { 9 };
            byte found = 7;
            ushort lines = 9;
            string err = new FindDevice().FindTheDevice(path, 40, "none", "none", "none", ref names, ref bop, ref found, ref lines);
            Assert.Contains(path, err);
            // A missing file leaves both counters untouched.
            Assert.Equal((7, 9), (found, lines));
        }
    }
}
