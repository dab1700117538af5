/*
 * Shows a window that lists a Project's invalid bores as clickable buttons, with each button's
 * caption and validation messages. If no bore errors are found, it checks two AGS3 export rules
 * instead. The constructor sets the project as DataContext and then builds the list through
 * UpdateData. Clicking an error button stores that button's bore in SelectedItem and sets
 * DialogResult to true. OK closes the window without doing either.
 */
using System;
using System.Windows;
using FontAwesome.WPF;
using System.Windows.Controls;
using System.Linq;
using IxvoLia.Model;
using IxvoLia.Shared;

namespace IxvoLia.View.Shared
{
    public partial class ViewCompatibilityErrors : Window
    {
        /// <summary>
        /// Stays null unless an error button is clicked, and it is also null for the two AGS3
        /// messages, whose buttons carry no bore.
        /// </summary>
        public object SelectedItem = null;

        /// <summary>
        /// Reads DataContext on each access, so it is null until the constructor assigns the
        /// project.
        /// </summary>
        Project Project { get { return DataContext as Project; } }

        public ViewCompatibilityErrors(Project project)
        {
            InitializeComponent();

            // Must come before UpdateData, which reaches the project only through this property.
            DataContext = project;

            UpdateData();
        }

        void ButtonOKClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void ButtonErrorClick(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the button itself because every child of the button has
            // IsHitTestVisible set to false.
            SelectedItem = (e.OriginalSource as Button).Tag;
            // Setting this on a window opened with ShowDialog closes it and returns true to the
            // caller.
            DialogResult = true;
        }

        void CaptionMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            DragMove();
        }

        void UpdateData()
        {
            // Clears first so a repeated call does not add duplicate buttons.
            pnlErrors.Children.Clear();

            // Sample
            foreach (Sample sample in Project.Samples.Where(c => Project.ValidateObject(c) == false))
            {
                // Wrapping the single bore in an array skips a null bore, so an invalid sample
                // without a bore adds no button.
                foreach (Bore bore in new[] { sample.Bore }.Where(c => c != null))
                {
                    pnlErrors.Children.Add(ErrorButton("Sample: " + sample.Number + " - Bore: " + bore.Name, Project.GetAllObjectInvalidMessages(bore), bore));
                }
            }

            // Bore PL
            foreach (Bore bore in Project.ReportActiveBores.Where(c => Project.ValidateObject(c) == false))
            {
                pnlErrors.Children.Add(ErrorButton("Bore: " + bore.Name, Project.GetAllObjectInvalidMessages(bore), bore));
            }

            // Bore PLT
            foreach (Bore bore in Project.Bores.Where(c => c.ListFT_PLT.Any()).Where(c => Project.ValidateObject(c) == false))
            {
                // A bore matching several of these groups gets one button per group, for example
                // an active report bore with PLT data appears twice.
                pnlErrors.Children.Add(ErrorButton("Bore: " + bore.Name, Project.GetAllObjectInvalidMessages(bore), bore));
            }

            // SptDpTest
            foreach (Bore bore in Project.Bores.Where(c => c.ListFT_SptDP.Any()).Where(c => Project.ValidateObject(c) == false))
            {
                pnlErrors.Children.Add(ErrorButton("Bore: " + bore.Name, Project.GetAllObjectInvalidMessages(bore), bore));
            }

            // The AGS3 compatibility checks run only when no bore error was listed.
            if (pnlErrors.Children.Count > 0) return;

            // In-situ | Sample | Bore
            if (Project.Bores.Where(c => c.TestList.Where(b => b.TestCategory == TestCategory.Field && !(b is ModelSptDp)).Count() > 0 && Project.ProjectKind == ProjectKind.AGS3).Where(c => !c.ListFT_PLT.Any()).Count() > 0)
            {
                pnlErrors.Children.Add(ErrorButton("Data Transfer: AGS3 does not support in-situ testing data transfer except for SPT and DPT data inside SPTG/DPTG group!", string.Empty, null));
            }

            // In-situ | Sample | Project
            if (Project.ProjectKind == ProjectKind.AGS3 && Project.Samples.Count() > 0 && Project.Bores.Where(c => c.TestList.Where(b => b.TestCategory == TestCategory.Laboratory || b is ModelSptDp).Count() > 0).Count() == 0)
            {
                // Triggers for an AGS3 project that has samples but no bore with a laboratory test
                // or ModelSptDp.
                pnlErrors.Children.Add(ErrorButton("Data Transfer: Project contains only in-situ testing data that cannot be transferred!", string.Empty, null));
            }
        }

        Button ErrorButton(string caption, string message, Bore bore)
        {
            Button button = new Button()
            {
                Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FFF0F0F0"),
                Content = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness() { Top = 2, Bottom = 2 }, Children = { new FontAwesome.WPF.ImageAwesome() { Icon = FontAwesomeIcon.BookmarkOutline, IsHitTestVisible = false, VerticalAlignment = VerticalAlignment.Center, Width = 12, FontWeight = FontWeights.Normal, Margin = new Thickness() { Right = 4 } }, new Label { IsHitTestVisible = false, Content = caption, FontWeight = FontWeights.Bold }, new Label() { IsHitTestVisible = false, Content = message } } },
                Tag = bore
            };

            // The shared handler reads this button's Tag to return the bore.
            button.Click += ButtonErrorClick;

            return button;
        }
    }
}
