/*
 * Plain data holders for projects, samples, materials and dispersants, with only auto-properties
 * and no behaviour. A ProjectRecord holds a list of SampleRecord objects, and each sample carries
 * its project's name and description as strings of its own.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CALROREX
{
    /// <summary>
    /// The Samples list is not created here, so it stays null until a caller assigns one.
    /// </summary>
    public class ProjectRecord
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<SampleRecord> Samples { get; set; }
    }

    public class MaterialInfo
    {
        public string Name { get; set; }
        public double RefractiveIndex { get; set; }
        public double Absorption { get; set; }
    }
    public class DispersantInfo
    {
        public string Name { get; set; }
        public double RefractiveIndex { get; set; }
        public double Viscosity { get; set; }
    }

    public class SampleRecord
    {
        public string ProjectName { get; set; }
        public string ProjectDesc { get; set; }
        public string SampleName { get; set; }
        public string SampleRef { get; set; }
        /// <summary>
        /// Attempts also starts as null, not as an empty list.
        /// </summary>
        public List<string> Attempts { get; set; }

        public double leaser_beam { get; set; }
        public string Parameter { get; set; }
        public int NumMeasurements { get; set; }
        public int DurationMeasurements { get; set; }

        public double MeasAngle { get; set; }
        public double Temperature { get; set; }

        /// <summary>
        /// These nullable values stay null when unset, while the non-nullable numbers above default
        /// to zero.
        /// </summary>
        public double? WindowTime { get; set; }
        public double? Overlap { get; set; }

        public string Cell { get; set; }

        /// <summary>
        /// These hold names as plain strings, not MaterialInfo or DispersantInfo objects.
        /// </summary>
        public string Material { get; set; }
        public string Dispersant { get; set; }

        public string AnalysisModel { get; set; }
        public double? MinDisplayLimit { get; set; }
        public double? MaxDisplayLimit { get; set; }
        public double? MinCheckSpace { get; set; }
        public double? MaxCheckSpace { get; set; }

        public int SampleRate { get; set; }
        public string PeaksN { get; set; }
        public string PeaksV { get; set; }
        public string status { get; set; }
    }
}
