/*
 * Checks that Hdf5Helper stores arrays per project, sample and attempt and reads them back
 * unchanged. A second save to the same attempt must replace the first, and saving the analysis
 * must leave the attempt's own arrays as they were. DeleteSample must remove only the named
 * sample. The first test also checks that no handles stay open on the data file.
 */
using Xunit;

namespace DlsTests
{
    public class Hdf5HelperTests
    {
        [Fact]
        public void AttemptAndItsAnalysisComeBackAsWritten()
        {
            string project = DataDir.Unique("P");
            double[] signal = { 1.5, 2.25, 3 }, acf = { 1, 0.5 }, gamma = { 100, 200 }, size = { 120.5, 130.5 }, mu2 = { 0.1, 0.2 };
            Hdf5Helper.SaveAttempt(project, "S", "attempt_0", signal, acf, gamma, size, mu2);

            Assert.True(Hdf5Helper.LoadAttempt(project, "S", "attempt_0", out var s, out var a, out var g, out var z, out var m));
            // Comparing the five arrays as one array of arrays checks every value and the order of
            // the out parameters in a single assertion.
            Assert.Equal(new[] { signal, acf, gamma, size, mu2 }, new[] { s, a, g, z, m });
            // An attempt that was never saved makes LoadAttempt return false instead of throwing.
            Assert.False(Hdf5Helper.LoadAttempt(project, "S", "attempt_1", out s, out a, out g, out z, out m));
            // Both the successful load and the failed load must release the data file, leaving
            // zero open handles.
            Assert.Equal(0, DataDir.OpenHandles("calrorex_data.h5"));

            double[] again = { 4, 5, 6, 7 };                       // the same attempt measured again
            // The new signal has four values where the old one had three, so the save must replace
            // the stored array rather than fail on the length or keep the old data.
            Hdf5Helper.SaveAttempt(project, "S", "attempt_0", again, acf, gamma, size, mu2);
            Assert.True(Hdf5Helper.LoadAttempt(project, "S", "attempt_0", out s, out a, out g, out z, out m));
            Assert.Equal(again, s);

            // The empty gx checks that a zero-length array comes back empty.
            double[] ai = { 0.1 }, intensity = { 0.2, 0.8 }, number = { 0.6, 0.4 }, volume = { 0.3, 0.7 }, rsize = { 1e-8, 1e-7 }, gx = { }, gy = { 5, 6 };
            Hdf5Helper.SaveAnalize(project, "S", "attempt_0", ai, intensity, number, volume, rsize, gx, gy);

            Assert.True(Hdf5Helper.Loadanalize(project, "S", "attempt_0", out var ai2, out var in2, out var nu2, out var vo2, out var rs2, out var gx2, out var gy2));
            Assert.Equal(new[] { ai, intensity, number, volume, rsize, gx, gy }, new[] { ai2, in2, nu2, vo2, rs2, gx2, gy2 });
            // Saving the analysis to the same attempt must not disturb the signal saved just
            // before it.
            Assert.True(Hdf5Helper.LoadAttempt(project, "S", "attempt_0", out s, out a, out g, out z, out m));
            Assert.Equal(again, s);
        }

        [Fact]
        public void DeleteSampleRemovesItsAttempts()
        {
            string project = DataDir.Unique("P");
            Hdf5Helper.SaveAttempt(project, "S1", "attempt_0", new double[] { 1 }, new double[] { 1 }, new double[] { 1 }, new double[] { 1 }, new double[] { 1 });
            Hdf5Helper.SaveAttempt(project, "S2", "attempt_0", new double[] { 2 }, new double[] { 2 }, new double[] { 2 }, new double[] { 2 }, new double[] { 2 });

            Assert.True(Hdf5Helper.DeleteSample(project, "S1"));

            Assert.False(Hdf5Helper.LoadAttempt(project, "S1", "attempt_0", out _, out _, out _, out _, out _));
            // A second delete of the same sample returns false, because it no longer exists.
            Assert.False(Hdf5Helper.DeleteSample(project, "S1"));
            // The other sample in the same project keeps its data.
            Assert.True(Hdf5Helper.LoadAttempt(project, "S2", "attempt_0", out var signal, out _, out _, out _, out _));
            Assert.Equal(new double[] { 2 }, signal);
        }
    }
}
