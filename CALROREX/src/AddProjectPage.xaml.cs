/*
 * Asks for a new project's name and description and hands them back through ProjectName and
 * ProjectDescription. DialogResult is set to true only when the trimmed name is non-empty and
 * DatabaseHelper.ProjectExists reports no project of that name; nothing is written to the database
 * here.
 */
using System;
using System.Windows;

namespace CALROREX
{
    public partial class AddProjectPage : Window
    {
        public string ProjectName { get; private set; }
        public string ProjectDescription { get; private set; }

        public AddProjectPage()
        {
            InitializeComponent();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = NameBox.Text.Trim();
                if (name == "")
                {
                    MessageBox.Show("Project name must be provided.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The check uses the trimmed name, so " Alpha " is compared as "Alpha".
                if (DatabaseHelper.ProjectExists(name))
                {
                    MessageBox.Show("A project with this name already exists. Please choose a different name.", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                ProjectName = name;
                ProjectDescription = DescriptionBox.Text.Trim();
                DialogResult = true;
            }
            catch (Exception ex)
            {
                // An exception leaves DialogResult unset and the window open, and the user sees no
                // message.
                Logger.Error("Error in Save_Click: " + ex.Message);
            }
        }
    }
}
