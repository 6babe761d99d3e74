/*
 * Stores and reads the application's projects, samples, measurement attempts, comments and
 * material and dispersant lookups in one SQLite file, through static methods that each open and
 * close their own connection. InitializeDatabase has to run first so the tables exist for the
 * queries here. The measurements table holds everything in one flat table: InsertProject adds a
 * row with only project columns, InsertSample adds one row per attempt, and LoadTree rebuilds the
 * project, sample and attempt hierarchy by grouping those rows by name. Rows are found by
 * project_name and sample_name text rather than by id, so those names act as the keys for lookups,
 * updates, status changes and deletes. Most methods log and swallow errors and return null, false,
 * -1 or nothing, while UpdateSample and InsertSample log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace CALROREX
{
    /// <summary>
    /// All members are static and no connection is shared between calls. Each call opens a fresh
    /// connection from connectionString and disposes it before returning, so calls depend on each
    /// other only through the data in the file.
    /// </summary>
    public class DatabaseHelper
    {
        /// <summary>
        /// This is a relative file name, so the database is found against the process's current
        /// working directory, not the executable's folder. A different working directory means a
        /// different database file, which may be new.
        /// </summary>
        static string dbFile = "calrorex.db";
        /// <summary>
        /// Built once from dbFile when the class is first initialized. Assigning dbFile later would
        /// not change the string that every method connects with.
        /// </summary>
        static string connectionString = $"Data Source={dbFile}";

        /// <summary>
        /// Creates the file when it is absent, then creates each table with CREATE TABLE IF NOT
        /// EXISTS, so calling it again on an existing database changes nothing. A table that
        /// already exists keeps its columns even when they differ from the statements below. Any
        /// failure is logged and swallowed, so callers get no signal that setup failed.
        /// </summary>
        public static void InitializeDatabase()
        {
            try
            {
                if (!File.Exists(dbFile))
                    SQLiteConnection.CreateFile(dbFile);

                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // All five creates share this one try, so the first statement that fails skips
                    // every one after it. For example, if the Dispersant create fails, Material,
                    // comment and Bookings are never attempted, while measurements already exists.
                    try
                    {
                        // Bookings table with IF NOT EXISTS
                        string createBooking = @"CREATE TABLE IF NOT EXISTS Bookings
                        (
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            ProjectName TEXT,
                            SampleName TEXT,
                            Description TEXT,
                            BookingDateTime TEXT
                        )";

                        // Dispersant table with IF NOT EXISTS
                        string createDispersant = @"CREATE TABLE IF NOT EXISTS Dispersant(
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            Name TEXT,
                            RefractiveIndex REAL,
                            Viscosity REAL)";

                        // Material table with IF NOT EXISTS
                        string createMaterial = @"CREATE TABLE IF NOT EXISTS Material(
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            Name TEXT,
                            RefractiveIndex REAL,
                            Absorption REAL)";

                        // Comment table with IF NOT EXISTS
                        string createComment = @"CREATE TABLE IF NOT EXISTS comment(
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            project_name TEXT NOT NULL,
                            sample_name TEXT,
                            attempt_name TEXT,
                            comment TEXT)";
                        // Updated create SQL for measurements table
                        var cmdCreateMeas = conn.CreateCommand();
                        // One flat table: each row carries the project columns, the sample
                        // settings and an attempt name together. Rows written by InsertProject
                        // fill only project_name, project_desc and the date and time, which leaves
                        // sample_name NULL.
                        cmdCreateMeas.CommandText = @"CREATE TABLE IF NOT EXISTS measurements (
                            id INTEGER PRIMARY KEY AUTOINCREMENT,
                            project_name TEXT NOT NULL,
                            project_desc TEXT,
                            sample_name TEXT,
                            attempt_name TEXT,
                            parameter TEXT,
                            num_measurements INTEGER,
                            duration_meas INTEGER,
                            meas_angle REAL,
                            temperature REAL,
                            window_time REAL,
                            overlap REAL,
                            cell TEXT,
                            material TEXT,
                            dispersant TEXT,
                            analysis_model TEXT,
                            min_display_limit REAL,
                            max_display_limit REAL,
                            min_check_space REAL,
                            max_check_space REAL,
                            sample_rate INTEGER,
                            peaks_num TEXT,
                            created_date TEXT NOT NULL,
                            created_time TEXT NOT NULL,
                            signal_ref TEXT,
                            leaser_beam REAL,
                            peaks_val TEXT,
                            status TEXT
                        );";
                        cmdCreateMeas.ExecuteNonQuery();

                        // Execute the remaining create commands
                        var cmdCreateDispersant = new SQLiteCommand(createDispersant, conn);
                        cmdCreateDispersant.ExecuteNonQuery();

                        var cmdCreateMaterial = new SQLiteCommand(createMaterial, conn);
                        cmdCreateMaterial.ExecuteNonQuery();

                        var cmdCreateComment = new SQLiteCommand(createComment, conn);
                        cmdCreateComment.ExecuteNonQuery();

                        var cmdCreateBooking = new SQLiteCommand(createBooking, conn);
                        cmdCreateBooking.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Only failures in the table-creation stage are reported here. A failure
                        // to create or open the file lands in the outer catch instead.
                        Logger.Error($"Error while creating tables: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Log database connection errors
                Logger.Error($"Database initialization failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Plain holder of three value lists; LoadAnalysisData is the only code here that builds
        /// it.
        /// </summary>
        public class AnalysisData
        {
            public List<double> IntensityValues { get; set; }
            public List<double> VolumeValues { get; set; }
            public List<double> NumberValues { get; set; }
        }

        public static AnalysisData LoadAnalysisData(string projectName, string sampleName)
        {
            try
            {
                return new AnalysisData
                {
                    IntensityValues = new List<double>(),
                    VolumeValues = new List<double>(),
                    NumberValues = new List<double>()
                };
            }
            catch (Exception ex)
            {
                Logger.Error($"Error loading analysis data: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Removes every measurements row for the project and sample pair, which means all of its
        /// attempt rows at once. The matching row in the comment table is left in place, so a later
        /// sample with the same names sees the old comment again. Errors are logged and swallowed.
        /// </summary>
        public static void DeleteSample(string projectName, string sampleName)
        {
            try
            {
                // using var disposes the connection when the method ends, on the success path and
                // after a logged failure alike.
                using var conn = new SQLiteConnection(connectionString);
                conn.Open();
                try
                {
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = @"DELETE FROM measurements WHERE project_name = @p AND sample_name = @s";
                    cmd.Parameters.AddWithValue("@p", projectName);
                    cmd.Parameters.AddWithValue("@s", sampleName);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error deleting sample: {ex.Message}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns the text of the first comment row for the project and sample pair. It returns
        /// null when no row matches or when any step fails.
        /// </summary>
        public static string GetSampleComment(string projectName, string sampleName)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = new SQLiteCommand("SELECT comment FROM comment WHERE project_name = @proj AND sample_name = @sample LIMIT 1", conn);
                        cmd.Parameters.AddWithValue("@proj", projectName);
                        cmd.Parameters.AddWithValue("@sample", sampleName);
                        var result = cmd.ExecuteScalar();
                        // A matching row whose comment column is NULL gives an empty string, not
                        // null, because ExecuteScalar then returns DBNull.Value, whose ToString is
                        // empty. Only a missing row or an error yields null.
                        return result != null ? result.ToString() : null;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error retrieving comment: {ex.Message}");
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Upserts by name in two separate statements with no transaction: a lookup for an existing
        /// row, then either an update or an insert. Inserted rows leave attempt_name NULL, so
        /// comments are kept per sample, not per attempt. Errors are logged and swallowed.
        /// </summary>
        public static void SaveSampleComment(string projectName, string sampleName, string commentText)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    try
                    {
                        // Check if record exists
                        var checkCmd = new SQLiteCommand("SELECT Id FROM comment WHERE project_name = @proj AND sample_name = @sample LIMIT 1", conn);
                        checkCmd.Parameters.AddWithValue("@proj", projectName);
                        checkCmd.Parameters.AddWithValue("@sample", sampleName);

                        // ExecuteScalar returns null only when the SELECT yields no row. Id is an
                        // integer primary key and is never NULL, so any matching row takes the
                        // update branch.
                        if (checkCmd.ExecuteScalar() != null)
                        {
                            // Update existing comment
                            var updateCmd = new SQLiteCommand("UPDATE comment SET comment = @comment WHERE project_name = @proj AND sample_name = @sample", conn);

                            updateCmd.Parameters.AddWithValue("@comment", commentText);
                            updateCmd.Parameters.AddWithValue("@proj", projectName);
                            updateCmd.Parameters.AddWithValue("@sample", sampleName);
                            updateCmd.ExecuteNonQuery();
                        }
                        else
                        {
                            // Insert new comment
                            var insertCmd = new SQLiteCommand("INSERT INTO comment (project_name, sample_name, comment) VALUES (@proj, @sample, @comment)", conn);

                            insertCmd.Parameters.AddWithValue("@proj", projectName);
                            insertCmd.Parameters.AddWithValue("@sample", sampleName);
                            insertCmd.Parameters.AddWithValue("@comment", commentText);
                            insertCmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error saving comment: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
            }
        }

        /// <summary>
        /// Reads the sample's settings back into a SampleRecord from the first measurements row for
        /// the pair. InsertSample writes the same settings into every attempt row and UpdateSample
        /// rewrites them all together, but status can differ per attempt, and the query has no
        /// ORDER BY to pick which row is used. Returns null when nothing matches or any step fails.
        /// </summary>
        public static SampleRecord LoadSample(string projectName, string sampleName)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = @"
                SELECT 
                    project_name, project_desc, sample_name, parameter,
                    num_measurements, duration_meas, meas_angle, temperature,
                    window_time, overlap, cell, material, dispersant,
                    analysis_model, min_display_limit, max_display_limit,
                    min_check_space, max_check_space, sample_rate,
                    peaks_num, signal_ref, leaser_beam, peaks_val,status
                FROM measurements 
                WHERE project_name = @p AND sample_name = @s 
                LIMIT 1";
                            cmd.Parameters.AddWithValue("@p", projectName);
                            cmd.Parameters.AddWithValue("@s", sampleName);

                            try
                            {
                                using (var reader = cmd.ExecuteReader())
                                {
                                    // No row means the sample does not exist. Returning from
                                    // inside the using blocks still disposes the reader, the
                                    // command and the connection.
                                    if (!reader.Read())
                                        return null;

                                    // The reader indexer yields DBNull.Value, not null, for a NULL
                                    // column, so the ?. calls never short-circuit and a NULL text
                                    // column becomes an empty string. Integer and most double
                                    // settings fall back to 0 when NULL. Window time, overlap, the
                                    // display limits and the check-space bounds stay null, so a
                                    // missing value stays distinct from zero. leaser_beam falls
                                    // back to 0.632800e-6.
                                    return new SampleRecord
                                    {
                                        ProjectName = reader["project_name"].ToString(),

                                        ProjectDesc = reader["project_desc"]?.ToString(),
                                        SampleName = reader["sample_name"]?.ToString(),
                                        Parameter = reader["parameter"]?.ToString(),

                                        NumMeasurements = reader["num_measurements"] == DBNull.Value ? 0 : Convert.ToInt32(reader["num_measurements"]),
                                        DurationMeasurements = reader["duration_meas"] == DBNull.Value ? 0 : Convert.ToInt32(reader["duration_meas"]),
                                        MeasAngle = reader["meas_angle"] == DBNull.Value ? 0 : Convert.ToDouble(reader["meas_angle"]),
                                        Temperature = reader["temperature"] == DBNull.Value ? 0 : Convert.ToDouble(reader["temperature"]),

                                        WindowTime = reader["window_time"] != DBNull.Value
                                            ? Convert.ToDouble(reader["window_time"])
                                            : (double?)null,

                                        Overlap = reader["overlap"] != DBNull.Value
                                            ? Convert.ToDouble(reader["overlap"])
                                            : (double?)null,

                                        Cell = reader["cell"]?.ToString(),
                                        Material = reader["material"]?.ToString(),
                                        Dispersant = reader["dispersant"]?.ToString(),
                                        AnalysisModel = reader["analysis_model"]?.ToString(),

                                        MinDisplayLimit = reader["min_display_limit"] != DBNull.Value
                                            ? Convert.ToDouble(reader["min_display_limit"])
                                            : (double?)null,

                                        MaxDisplayLimit = reader["max_display_limit"] != DBNull.Value
                                            ? Convert.ToDouble(reader["max_display_limit"])
                                            : (double?)null,

                                        MinCheckSpace = reader["min_check_space"] != DBNull.Value
                                            ? Convert.ToDouble(reader["min_check_space"])
                                            : (double?)null,

                                        MaxCheckSpace = reader["max_check_space"] != DBNull.Value
                                            ? Convert.ToDouble(reader["max_check_space"])
                                            : (double?)null,

                                        SampleRate = Convert.ToInt32(reader["sample_rate"]),
                                        PeaksN = reader["peaks_num"]?.ToString(),
                                        SampleRef = reader["signal_ref"]?.ToString(),
                                        leaser_beam= reader["leaser_beam"]== DBNull.Value ?0.632800e-6:Convert.ToDouble(reader["leaser_beam"]),
                                        PeaksV = reader["peaks_val"]?.ToString(),
                                        status= reader["status"]?.ToString()
                                    };
                                }
                            }
                            catch (Exception ex)
                            {
                                // A read or conversion error in any one column discards the whole
                                // record and returns null, rather than a partly filled record.
                                Logger.Error($"Error reading sample data: {ex.Message}");
                                return null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error executing query: {ex.Message}");
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// True when any measurements row has this project name, including the row InsertProject
        /// writes before any sample exists. Any failure gives false, so a caller cannot tell a
        /// missing project from an unreachable database.
        /// </summary>
        public static bool ProjectExists(string projectName)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = conn.CreateCommand();
                        cmd.CommandText = @"
                            SELECT EXISTS(
                                SELECT 1 
                                FROM measurements
                                WHERE project_name = @p 
                                LIMIT 1
                            );";
                        cmd.Parameters.AddWithValue("@p", projectName);
                        try
                        {
                            // SELECT EXISTS always returns one row holding 0 or 1, which SQLite
                            // returns as a 64-bit integer, so the cast to long matches it. For
                            // example, a project with three attempt rows still gives 1.
                            long exists = (long)cmd.ExecuteScalar();
                            return exists == 1;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error checking if project exists: {ex.Message}");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error preparing existence check query: {ex.Message}");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return false;
            }
        }
        /// <summary>
        /// Same check as ProjectExists, narrowed to the project and sample pair. A project created
        /// only by InsertProject has a NULL sample_name, which never compares equal to a parameter,
        /// so it never counts as a sample.
        /// </summary>
        public static bool SampleExists(string projectName, string sampleName)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = conn.CreateCommand();
                        cmd.CommandText = @"
            SELECT EXISTS(
                SELECT 1 
                FROM measurements
                WHERE project_name = @p 
                  AND sample_name = @s
                LIMIT 1
            );";
                        cmd.Parameters.AddWithValue("@p", projectName);
                        cmd.Parameters.AddWithValue("@s", sampleName);
                        try
                        {
                            long exists = (long)cmd.ExecuteScalar();
                            return exists == 1;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error checking if sample exists: {ex.Message}");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error preparing existence check query: {ex.Message}");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return false;
            }
        }
        /// <summary>
        /// Writes the record's settings over every measurements row of the project and sample pair,
        /// so all attempt rows end up identical in these columns. It leaves project_desc,
        /// attempt_name, status and the creation date and time unchanged. Changing NumMeasurements
        /// only rewrites that column: no attempt rows are added or removed. Unlike most methods
        /// here, failures are logged and rethrown.
        /// </summary>
        public static void UpdateSample(SampleRecord r)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = @"
                UPDATE measurements SET
                    parameter = @param,
                    num_measurements = @num,
                    duration_meas = @dur,
                    meas_angle = @angle,
                    temperature = @temp,
                    window_time = @wt,
                    overlap = @ov,
                    cell = @cell,
                    material = @mat,
                    dispersant = @disp,
                    analysis_model = @model,
                    min_display_limit = @minD,
                    max_display_limit = @maxD,
                    min_check_space = @minC,
                    max_check_space = @maxC,
                    sample_rate = @rate,
                    peaks_num = @peaksN,
                    signal_ref = @ref,
                    leaser_beam = @Lbeam,
                    peaks_val = @peaksV
                    
                WHERE project_name = @proj AND sample_name = @name";

                            // A null record throws on the first property read here, and the
                            // surrounding catches log and rethrow that exception.
                            cmd.Parameters.AddWithValue("@proj", r.ProjectName);
                            cmd.Parameters.AddWithValue("@name", r.SampleName);
                            cmd.Parameters.AddWithValue("@param", r.Parameter);
                            cmd.Parameters.AddWithValue("@num", r.NumMeasurements);
                            cmd.Parameters.AddWithValue("@dur", r.DurationMeasurements);
                            cmd.Parameters.AddWithValue("@angle", r.MeasAngle);
                            cmd.Parameters.AddWithValue("@temp", r.Temperature);
                            // Nullable doubles with no value are sent as DBNull.Value, which
                            // stores SQL NULL so that LoadSample reads them back as null.
                            cmd.Parameters.AddWithValue("@wt", r.WindowTime ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@ov", r.Overlap ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@cell", r.Cell);
                            cmd.Parameters.AddWithValue("@mat", r.Material);
                            cmd.Parameters.AddWithValue("@disp", r.Dispersant);
                            cmd.Parameters.AddWithValue("@model", r.AnalysisModel);
                            cmd.Parameters.AddWithValue("@minD", r.MinDisplayLimit ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@maxD", r.MaxDisplayLimit ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@minC", r.MinCheckSpace ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@maxC", r.MaxCheckSpace ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@rate", r.SampleRate);
                            cmd.Parameters.AddWithValue("@peaksN", r.PeaksN);
                            cmd.Parameters.AddWithValue("@ref", r.SampleRef);
                            cmd.Parameters.AddWithValue("@Lbeam", r.leaser_beam);
                            cmd.Parameters.AddWithValue("@peaksV", r.PeaksV);

                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                // Each enclosing catch logs again before rethrowing, so one failed
                                // update produces three log entries on its way out.
                                Logger.Error($"Error updating sample: {ex.Message}");
                                throw;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error preparing update command: {ex.Message}");
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                throw;
            }
        }
        /// <summary>
        /// Registers a project by inserting a measurements row that holds only the name, the
        /// description and the current local date and time. It returns that row's id, or -1 on any
        /// failure, and stores a null description as an empty string. Nothing prevents two rows
        /// with the same project name; LoadTree merges them only when their descriptions also
        /// match.
        /// </summary>
        public static long InsertProject(string name, string description)
        {
            try
            {
                using var conn = new SQLiteConnection(connectionString);
                conn.Open();
                try
                {
                    var cmd = conn.CreateCommand();
                    // The INSERT and the SELECT run as one batch on the same connection, so
                    // last_insert_rowid() gives the id of the row just inserted. ExecuteScalar
                    // returns the value from the batch's only result, the SELECT.
                    cmd.CommandText = @"
                INSERT INTO measurements
                    (project_name, project_desc, created_date, created_time)
                VALUES
                    (@pn, @pd, @dt, @tm);
                SELECT last_insert_rowid();";

                    cmd.Parameters.AddWithValue("@pn", name);
                    cmd.Parameters.AddWithValue("@pd", description ?? "");
                    // Date and time go into separate text columns, formatted as year-month-day and
                    // as 24-hour hours:minutes:seconds.
                    cmd.Parameters.AddWithValue("@dt", DateTime.Now.ToString("yyyy-MM-dd"));
                    cmd.Parameters.AddWithValue("@tm", DateTime.Now.ToString("HH:mm:ss"));

                    // The cast to long matches the 64-bit integer SQLite returns for
                    // last_insert_rowid(). AUTOINCREMENT ids are positive, so -1 cannot be
                    // confused with a real row.
                    return (long)cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error inserting project: {ex.Message}");
                    return -1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return -1;
            }
        }
        /// <summary>
        /// Looks up a material by exact Name and returns the first matching row. It returns null
        /// when nothing matches or any step fails. The = comparison uses SQLite's default binary
        /// collation, so "Water" and "water" are different names. A NULL RefractiveIndex or
        /// Absorption comes back as 0.0, so a stored zero and a missing value look the same.
        /// </summary>
        public static MaterialInfo GetMaterialByName(string name)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = new SQLiteCommand(
                            "SELECT Name, RefractiveIndex, Absorption FROM Material WHERE Name = @name LIMIT 1",
                            conn);
                        cmd.Parameters.AddWithValue("@name", name);

                        try
                        {
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (!reader.Read())
                                    return null;

                                return new MaterialInfo
                                {
                                    Name = reader["Name"].ToString(),

                                    RefractiveIndex = reader["RefractiveIndex"] == DBNull.Value
                                        ? 0.0
                                        : Convert.ToDouble(reader["RefractiveIndex"]),

                                    Absorption = reader["Absorption"] == DBNull.Value
                                        ? 0.0
                                        : Convert.ToDouble(reader["Absorption"])
                                };
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error reading material data: {ex.Message}");
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error executing material query: {ex.Message}");
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Dispersant counterpart of GetMaterialByName. It uses the same exact-name, first-match
        /// lookup, with Viscosity in place of Absorption, and reads NULL numbers as 0.0. It returns
        /// null when the name is not found or on error.
        /// </summary>
        public static DispersantInfo GetDispersantByName(string name)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = new SQLiteCommand(
                            "SELECT Name, RefractiveIndex, Viscosity FROM Dispersant WHERE Name = @name LIMIT 1",
                            conn);
                        cmd.Parameters.AddWithValue("@name", name);

                        try
                        {
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (!reader.Read())
                                    return null;

                                return new DispersantInfo
                                {
                                    Name = reader["Name"].ToString(),
                                    RefractiveIndex = reader["RefractiveIndex"] == DBNull.Value
                                                        ? 0.0
                                                        : Convert.ToDouble(reader["RefractiveIndex"]),
                                    Viscosity = reader["Viscosity"] == DBNull.Value
                                                        ? 0.0
                                                        : Convert.ToDouble(reader["Viscosity"])
                                };
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error reading dispersant data: {ex.Message}");
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error executing dispersant query: {ex.Message}");
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Builds the project, sample and attempt hierarchy from the flat measurements table with
        /// three nested queries. The first reads distinct projects, the second the distinct
        /// non-empty sample names of each project, and the third the distinct non-empty attempt
        /// names of each sample. Each level has its own catch, so a failure deeper down is logged
        /// and the partly filled entry is still added. Errors are logged rather than thrown.
        /// </summary>
        public static List<ProjectRecord> LoadTree()
        {
            var list = new List<ProjectRecord>();

            try
            {
                using var conn = new SQLiteConnection(connectionString);
                conn.Open();
                try
                {
                    using var cmd = conn.CreateCommand();
                    // DISTINCT applies to the name and description pair, so one project name
                    // stored with two different descriptions shows up as two entries.
                    cmd.CommandText = @"
        SELECT DISTINCT project_name, project_desc
        FROM measurements
        ORDER BY id;";

                    try
                    {
                        using var r = cmd.ExecuteReader();
                        while (r.Read())
                        {
                            // Description falls back to an empty string when NULL. project_name is
                            // declared NOT NULL, so GetString(0) has no null check.
                            var pr = new ProjectRecord
                            {
                                Name = r.GetString(0),
                                Description = r.IsDBNull(1) ? "" : r.GetString(1),
                                Samples = new List<SampleRecord>()
                            };

                            try
                            {
                                // A second connection runs the sample query while the outer reader
                                // on conn is still open. It is disposed at the end of this try
                                // block, once per project.
                                using var conn2 = new SQLiteConnection(connectionString);
                                conn2.Open();
                                using var cmd2 = conn2.CreateCommand();
                                // Rows from InsertProject have a NULL sample_name, so this filter
                                // leaves a project with no samples yet as an entry with an empty
                                // Samples list. For example, after InsertProject("P1", ...) and
                                // nothing else, LoadTree returns P1 with zero samples.
                                cmd2.CommandText = @"
                    SELECT DISTINCT sample_name
                    FROM measurements
                    WHERE project_name = @pn
                      AND sample_name IS NOT NULL
                      AND sample_name != ''
                    ORDER BY id;";
                                cmd2.Parameters.AddWithValue("@pn", pr.Name);

                                using var r2 = cmd2.ExecuteReader();
                                while (r2.Read())
                                {
                                    // Only SampleName and Attempts are filled; the other settings
                                    // keep their defaults here, and LoadSample reads the real
                                    // values.
                                    var sr = new SampleRecord
                                    {
                                        SampleName = r2.GetString(0),
                                        Attempts = new List<string>()
                                    };

                                    try
                                    {
                                        using var conn3 = new SQLiteConnection(connectionString);
                                        conn3.Open();
                                        using var cmd3 = conn3.CreateCommand();
                                        // Returns the attempt names that InsertSample writes. For
                                        // example, a sample inserted with NumMeasurements = 3
                                        // yields attempt_0, attempt_1 and attempt_2.
                                        cmd3.CommandText = @"
                            SELECT DISTINCT attempt_name
                            FROM measurements
                            WHERE project_name = @pn
                              AND sample_name = @sn
                              AND attempt_name IS NOT NULL
                              AND attempt_name != ''
                            ORDER BY id;";
                                        cmd3.Parameters.AddWithValue("@pn", pr.Name);
                                        cmd3.Parameters.AddWithValue("@sn", sr.SampleName);

                                        using var r3 = cmd3.ExecuteReader();
                                        while (r3.Read())
                                        {
                                            sr.Attempts.Add(r3.GetString(0));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // After a failed attempt query, the sample is still added
                                        // below with whatever attempt names were read before the
                                        // error.
                                        Logger.Error($"Error loading attempts: {ex.Message}");
                                    }

                                    pr.Samples.Add(sr);
                                }
                            }
                            catch (Exception ex)
                            {
                                // After a failed sample query, the project is still added below
                                // with the samples gathered before the failure.
                                Logger.Error($"Error loading samples: {ex.Message}");
                            }

                            // Each project is appended only after its samples are collected, so
                            // the list follows the row order of the outer query.
                            list.Add(pr);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error reading project data: {ex.Message}");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error executing tree query: {ex.Message}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
            }

            // Returned even after errors, holding the projects completed before the failure. It is
            // empty when the first connection or query fails.
            return list;
        }

        /// <summary>
        /// Sets the status on every attempt row of the sample at once, because the filter has no
        /// attempt_name. Errors are logged and swallowed.
        /// </summary>
        public static void UpdateSampleStatus(string project, string sample, string status)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = conn.CreateCommand();
                        cmd.CommandText = @"
            UPDATE measurements 
            SET status = @st
            WHERE project_name = @p AND sample_name = @s";
                        cmd.Parameters.AddWithValue("@st", status);
                        cmd.Parameters.AddWithValue("@p", project);
                        cmd.Parameters.AddWithValue("@s", sample);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error updating sample status: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
            }
        }
        /// <summary>
        /// Narrower form of UpdateSampleStatus that changes only the rows of one attempt, so a
        /// sample's attempts can carry different statuses afterwards. A name with no matching row
        /// is not an error: the update simply affects nothing.
        /// </summary>
        public static void UpdateAttemptStatus(string project, string sample, string attempt, string status)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    try
                    {
                        var cmd = conn.CreateCommand();
                        cmd.CommandText = @"
            UPDATE measurements 
            SET status = @st
            WHERE project_name = @p 
              AND sample_name = @s
              AND attempt_name = @a";
                        cmd.Parameters.AddWithValue("@st", status);
                        cmd.Parameters.AddWithValue("@p", project);
                        cmd.Parameters.AddWithValue("@s", sample);
                        cmd.Parameters.AddWithValue("@a", attempt);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error updating attempt status: {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
            }
        }
        /// <summary>
        /// Stores a sample as NumMeasurements rows, one per attempt, in a single transaction. Each
        /// row repeats all of the record's settings and starts with status "make sample". When
        /// NumMeasurements is zero or below, the loop never runs and an empty transaction is
        /// committed, so nothing is stored. Failures are logged at every nesting level and
        /// rethrown.
        /// </summary>
        public static void InsertSample(SampleRecord r)
        {
            try
            {
                using var conn = new SQLiteConnection(connectionString);
                conn.Open();
                // The transaction is begun on the same connection before the loop, so either all
                // attempt rows are committed or none are. If any insert throws, disposing the
                // uncommitted transaction at the end of the method rolls back the rows already
                // inserted.
                using var tx = conn.BeginTransaction();
                try
                {
                    for (int i = 0; i < r.NumMeasurements; i++)
                    {
                        try
                        {
                            var cmd = conn.CreateCommand();
                            cmd.CommandText = @"
                INSERT INTO measurements (
                    project_name, project_desc, sample_name,attempt_name,
                    parameter, num_measurements, duration_meas,
                    meas_angle, temperature, window_time, overlap,
                    cell, material, dispersant, analysis_model,
                    min_display_limit, max_display_limit,
                    min_check_space, max_check_space,
                    sample_rate, peaks_num,
                    created_date, created_time
                    ,signal_ref,leaser_beam,peaks_val,status
                ) VALUES (
                    @pn, @pd, @sn,@An,
                    @param, @nm, @dm,
                    @ma, @temp, @wt, @ov,
                    @cell, @mat, @disp, @am,
                    @minD, @maxD,
                    @minC, @maxC,
                    @sr, @pk,
                    @dt, @tm,
                    @ref,@Lbeam,@peaksV,
                    @sta
                );
                SELECT last_insert_rowid();";
                            // Attempt names count from zero: the third row of a sample gets
                            // "attempt_2". Apart from the id and the creation date and time, this
                            // name is the only column that differs between the rows.
                            cmd.Parameters.AddWithValue("@An", "attempt_" + i);
                            cmd.Parameters.AddWithValue("@pn", r.ProjectName);
                            cmd.Parameters.AddWithValue("@pd", r.ProjectDesc ?? "");
                            cmd.Parameters.AddWithValue("@sn", r.SampleName);
                            cmd.Parameters.AddWithValue("@param", r.Parameter);
                            // Every row records the total count, not its own position. With 3
                            // attempts, each of the three rows stores 3.
                            cmd.Parameters.AddWithValue("@nm", r.NumMeasurements);
                            cmd.Parameters.AddWithValue("@dm", r.DurationMeasurements);
                            cmd.Parameters.AddWithValue("@ma", r.MeasAngle);
                            cmd.Parameters.AddWithValue("@temp", r.Temperature);
                            cmd.Parameters.AddWithValue("@wt", r.WindowTime ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@ov", r.Overlap ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@cell", r.Cell);
                            cmd.Parameters.AddWithValue("@mat", r.Material);
                            cmd.Parameters.AddWithValue("@disp", r.Dispersant);
                            cmd.Parameters.AddWithValue("@am", r.AnalysisModel);
                            cmd.Parameters.AddWithValue("@minD", r.MinDisplayLimit ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@maxD", r.MaxDisplayLimit ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@minC", r.MinCheckSpace ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@maxC", r.MaxCheckSpace ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@sr", r.SampleRate);
                            cmd.Parameters.AddWithValue("@pk", r.PeaksN ?? (object)DBNull.Value);
                            // Date and time are read from the clock for each row and formatted as
                            // year-month-day and as 24-hour hours:minutes:seconds text.
                            cmd.Parameters.AddWithValue("@dt", DateTime.Now.ToString("yyyy-MM-dd"));
                            cmd.Parameters.AddWithValue("@tm", DateTime.Now.ToString("HH:mm:ss"));
                            cmd.Parameters.AddWithValue("@ref", r.SampleRef);
                            cmd.Parameters.AddWithValue("@Lbeam", r.leaser_beam);
                            cmd.Parameters.AddWithValue("@peaksV", r.PeaksV );
                            // New samples start with this fixed status; UpdateSampleStatus and
                            // UpdateAttemptStatus change it later.
                            cmd.Parameters.AddWithValue("@sta", "make sample");
                            try
                            {
                                // The id selected by last_insert_rowid() is discarded, since rows
                                // are found later by name, not by id.
                                cmd.ExecuteScalar();
                            }
                            catch (Exception ex)
                            {
                                // Because each nested catch rethrows, one failed row is logged
                                // four times on its way out: here, at the preparation level, at
                                // the loop level and at the connection level.
                                Logger.Error($"Error inserting sample row: {ex.Message}");
                                throw;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error preparing insert command: {ex.Message}");
                            throw;
                        }
                    }
                    // Reached only when every iteration succeeded; an exception from any row skips
                    // the commit.
                    tx.Commit();
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error during insert loop: {ex.Message}");
                    throw;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Database connection error: {ex.Message}");
                throw;
            }
        }
    }
}
