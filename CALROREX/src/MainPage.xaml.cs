/*
 * Hosts the program's pages in ContentFrame and highlights the navigation button that belongs to
 * the page shown. Each button click goes through Navigate, which builds a new page from the
 * factory, puts it in the frame and then recolours the buttons through SetActive. The window
 * starts on HomePage. Each step catches and logs its own exceptions, so a page constructor that
 * throws leaves the previous page and button colours in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CALROREX
{
    public partial class MainPage : Window
    {
        public MainPage()
        {
            try
            {
                InitializeComponent();
                ContentFrame.Content = new HomePage();
                SetActive(BtnHome);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing MainPage: {ex.Message}");
            }
        }

        // Marks the navigation button of the page shown
        public void SetActive(Button active)
        {
            try
            {
                // Only these three buttons are recoloured; a button that is not one of them leaves
                // all three grey.
                foreach (var btn in new[] { BtnHome, BtnMeasure, BtnAnalyze })
                {
                    btn.Background = btn == active ? Brushes.SteelBlue : Brushes.LightGray;
                    btn.Foreground = btn == active ? Brushes.White : Brushes.Black;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error marking the active button: {ex.Message}");
            }
        }

        /// <summary>
        /// The page is passed as a factory so its construction runs inside this try block.
        /// </summary>
        private void Navigate(Func<Page> page, Button button)
        {
            try
            {
                ContentFrame.Content = page();
                SetActive(button);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error navigating: {ex.Message}");
            }
        }

        private void BtnHome_Click(object sender, RoutedEventArgs e) => Navigate(() => new HomePage(), BtnHome);

        private void BtnMeasure_Click(object sender, RoutedEventArgs e) => Navigate(() => new MeasurePage(), BtnMeasure);

        private void BtnAnalyze_Click(object sender, RoutedEventArgs e) => Navigate(() => new AnalyzePage(), BtnAnalyze);
    }
}
