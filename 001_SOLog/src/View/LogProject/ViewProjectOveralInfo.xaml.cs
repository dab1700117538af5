/*
 * Passes focus requests to the bores view and, when it has no bore to focus, to the bore samples
 * view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IxvoLia.View.Shared;
using IxvoLia.Model;


namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// ViewProjectOveralInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ViewProjectOveralInfo : UserControl
    {
        public ViewProjectOveralInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Always returns true, whether the bore or the sample got focus; the result of FocusSample
        /// is ignored.
        /// </summary>
        internal bool FocusSelection()
        {
            if(viewProjectBores.FocusBore() == false)
            {
                viewBoreSamples.FocusSample();
            }

            return true;
        }
    }
}
