/*
 * Holds the models bound by the pages: a project > sample > attempt tree rebuilt from
 * DatabaseHelper.LoadTree records, the shown settings of a sample, and plain list items. Sample
 * and SampleInfoDisplay raise PropertyChanged through NotifyModel.Set when a property is assigned.
 * Project and Attempt do not notify, while their collections notify through ObservableCollection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALROREX
{
    // Base of the models whose values the pages change after binding
    public abstract class NotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// CallerMemberName supplies the calling property's name, for example "Name" when
        /// Sample.Name is set.
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class Project
    {
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Get-only, so the collection instance never changes; LoadAll fills it in place.
        /// </summary>
        public ObservableCollection<Sample> Samples { get; } = new ObservableCollection<Sample>();

        // The project > sample > attempt tree of the database
        public static ObservableCollection<Project> LoadAll()
        {
            var projects = new ObservableCollection<Project>();
            foreach (var rec in DatabaseHelper.LoadTree())
            {
                var project = new Project { Name = rec.Name, Description = rec.Description };
                foreach (var samp in rec.Samples)
                {
                    // Each sample keeps its project's name, and each attempt links back to its
                    // sample, so an attempt alone leads to both its sample and its project.
                    var sample = new Sample { Name = samp.SampleName, ProjectName = rec.Name };
                    foreach (var attName in samp.Attempts)
                        sample.Attempts.Add(new Attempt { Name = attName, ParentSample = sample });
                    project.Samples.Add(sample);
                }
                projects.Add(project);
            }
            return projects;
        }
    }

    public class Sample : NotifyModel
    {
        private string _name;
        public string Name { get => _name; set => Set(ref _name, value); }
        public string ProjectName { get; set; }
        public ObservableCollection<Attempt> Attempts { get; } = new ObservableCollection<Attempt>();
    }

    public class Attempt
    {
        public string Name { get; set; }
        public Sample ParentSample { get; set; }
    }

    public class SampleInfoDisplay : NotifyModel
    {
        /// <summary>
        /// Each value starts as "--", so a field that is never set shows a placeholder instead of a
        /// blank.
        /// </summary>
        private string _temperature = "--", _cell = "--", _material = "--", _dispersant = "--", _analysisModel = "--";
        public string Temperature { get => _temperature; set => Set(ref _temperature, value); }
        public string Cell { get => _cell; set => Set(ref _cell, value); }
        public string Material { get => _material; set => Set(ref _material, value); }
        public string Dispersant { get => _dispersant; set => Set(ref _dispersant, value); }
        public string AnalysisModel { get => _analysisModel; set => Set(ref _analysisModel, value); }
    }

    // The items of the sample window's material and dispersant lists
    public class MaterialModel : MaterialInfo
    {
    }

    public class DispersantModel : DispersantInfo
    {
    }

    public class RecentAnalysisItem
    {
        public string ProjectName { get; set; }
        public string SampleName { get; set; }
        public string SampleDisplay { get; set; }
        public string Status { get; set; }
        public int LastId { get; set; }
    }
}
