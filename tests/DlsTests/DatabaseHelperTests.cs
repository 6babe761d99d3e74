/*
 * Tests call the static DatabaseHelper against calrorex.db in the working folder and check the
 * results through its own readers and by direct SQL. Every test first calls DataDir.Unique, which
 * also runs DataDir's static setup, and its unique names keep tests that share one database apart.
 * A sample inserted with N measurements becomes N rows attempt_0 to attempt_N-1, each with status
 * "make sample"; the update tests follow how those rows change.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using CALROREX;
using Xunit;

namespace DlsTests
{
    public class DatabaseHelperTests
    {
        /// <summary>
        /// Only project, sample name and measurement count vary; the other fields are fixed values
        /// that the loaded sample is checked against.
        /// </summary>
        private static SampleRecord NewSample(string project, string sample, int measurements) => new SampleRecord
        {
            ProjectName = project, ProjectDesc = "d", SampleName = sample, Parameter = "Size",
            NumMeasurements = measurements, DurationMeasurements = 10, MeasAngle = 90, Temperature = 25,
            Cell = "Glass cuvette", Material = "Latex", Dispersant = "Water", AnalysisModel = "General purpose",
            SampleRate = 150000, PeaksN = "", PeaksV = "", leaser_beam = 632.8e-9
        };

        // attempt -> status of every row of a sample, read from the database itself
        private static Dictionary<string, string> Statuses(string project, string sample)
        {
            // Keyed by attempt name, so a repeated attempt would keep only its last status.
            var result = new Dictionary<string, string>();
            using (var conn = new SQLiteConnection("Data Source=calrorex.db"))
            {
                conn.Open();
                // Parameters keep the generated project names out of the SQL text.
                var cmd = new SQLiteCommand("SELECT attempt_name, status FROM measurements WHERE project_name = @p AND sample_name = @s", conn);
                cmd.Parameters.AddWithValue("@p", project);
                cmd.Parameters.AddWithValue("@s", sample);
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        result[r.GetString(0)] = r.GetString(1);
            }
            return result;
        }

        [Fact]
        public void NewSampleBecomesAttemptsInTheTree()
        {
            string project = DataDir.Unique("P"), empty = DataDir.Unique("E");
            Assert.False(DatabaseHelper.ProjectExists(project));
            DatabaseHelper.InsertProject(project, "d");
            DatabaseHelper.InsertProject(empty, "");
            DatabaseHelper.InsertSample(NewSample(project, "S1", 3));
            DatabaseHelper.InsertSample(NewSample(project, "S2", 1));

            Assert.True(DatabaseHelper.ProjectExists(project));
            Assert.True(DatabaseHelper.SampleExists(project, "S1"));
            // Three measurements give attempt_0, attempt_1 and attempt_2.
            Assert.Equal(new[] { "attempt_0", "attempt_1", "attempt_2" }, Statuses(project, "S1").Keys.OrderBy(a => a));
            Assert.All(Statuses(project, "S1").Values, s => Assert.Equal("make sample", s));

            // Collecting first keeps connections left open by earlier calls from raising the
            // baseline count.
            System.GC.Collect();                                           // what the other calls left to the collector is closed
            System.GC.WaitForPendingFinalizers();
            int handles = DataDir.OpenHandles("calrorex.db");
            var tree = DatabaseHelper.LoadTree();
            // Not above the baseline: LoadTree leaves no new handle on the file.
            Assert.True(DataDir.OpenHandles("calrorex.db") <= handles);    // the tree's connections are closed
            var p = tree.Single(x => x.Name == project);
            Assert.Equal("d", p.Description);
            // Samples come back in insertion order, each with its own attempts.
            Assert.Equal(new[] { "S1", "S2" }, p.Samples.Select(s => s.SampleName));
            Assert.Equal(new[] { "attempt_0", "attempt_1", "attempt_2" }, p.Samples[0].Attempts);
            Assert.Equal(new[] { "attempt_0" }, p.Samples[1].Attempts);
            // A project with no samples still appears in the tree, with an empty list.
            Assert.Empty(tree.Single(x => x.Name == empty).Samples);

            var loaded = DatabaseHelper.LoadSample(project, "S1");
            Assert.Equal(("Latex", "Water", 25.0, 90.0, 150000, "make sample"),
                (loaded.Material, loaded.Dispersant, loaded.Temperature, loaded.MeasAngle, loaded.SampleRate, loaded.status));
        }

        [Fact]
        public void UpdatesKeepOrChangeTheStatus()
        {
            string project = DataDir.Unique("P");
            // No InsertProject first; the sample is inserted without a project row.
            DatabaseHelper.InsertSample(NewSample(project, "S", 3));

            var edited = NewSample(project, "S", 3);
            edited.Temperature = 37;
            edited.MinDisplayLimit = 1;
            edited.MaxDisplayLimit = 1000;
            DatabaseHelper.UpdateSample(edited);
            var loaded = DatabaseHelper.LoadSample(project, "S");
            Assert.Equal((37.0, (double?)1, (double?)1000), (loaded.Temperature, loaded.MinDisplayLimit, loaded.MaxDisplayLimit));
            // Editing fields leaves every attempt's status as it was.
            Assert.All(Statuses(project, "S").Values, s => Assert.Equal("make sample", s));

            // The sample status sets every attempt; the attempt call then changes only attempt_1.
            DatabaseHelper.UpdateSampleStatus(project, "S", "receiving signal");
            DatabaseHelper.UpdateAttemptStatus(project, "S", "attempt_1", "analyze completed");
            var statuses = Statuses(project, "S");
            Assert.Equal("analyze completed", statuses["attempt_1"]);
            Assert.Equal("receiving signal", statuses["attempt_0"]);
            Assert.Equal("receiving signal", statuses["attempt_2"]);
        }

        [Fact]
        public void CommentIsInsertedThenUpdated()
        {
            string project = DataDir.Unique("P");
            // Null, not empty, when no comment has been saved.
            Assert.Null(DatabaseHelper.GetSampleComment(project, "S"));
            DatabaseHelper.SaveSampleComment(project, "S", "first");
            // A comment for another sample is kept apart by its sample name.
            DatabaseHelper.SaveSampleComment(project, "T", "other");
            Assert.Equal("first", DatabaseHelper.GetSampleComment(project, "S"));
            DatabaseHelper.SaveSampleComment(project, "S", "second");
            Assert.Equal("second", DatabaseHelper.GetSampleComment(project, "S"));
            Assert.Equal("other", DatabaseHelper.GetSampleComment(project, "T"));

            using (var conn = new SQLiteConnection("Data Source=calrorex.db"))
            {
                conn.Open();
                var cmd = new SQLiteCommand("SELECT COUNT(*) FROM comment WHERE project_name = @p AND sample_name = 'S'", conn);
                cmd.Parameters.AddWithValue("@p", project);
                // One row after two saves: the second save updates the first row instead of adding
                // another.
                Assert.Equal(1L, (long)cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void DeleteSampleRemovesOnlyThatSample()
        {
            string project = DataDir.Unique("P");
            DatabaseHelper.InsertProject(project, "d");
            DatabaseHelper.InsertSample(NewSample(project, "S1", 2));
            DatabaseHelper.InsertSample(NewSample(project, "S2", 1));

            // Only S1 goes; S2 and the project remain.
            DatabaseHelper.DeleteSample(project, "S1");

            Assert.False(DatabaseHelper.SampleExists(project, "S1"));
            Assert.Null(DatabaseHelper.LoadSample(project, "S1"));
            Assert.Equal(new[] { "S2" }, DatabaseHelper.LoadTree().Single(x => x.Name == project).Samples.Select(s => s.SampleName));
        }
    }
}
