using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// What the project view shows: the active project.
    /// </summary>
    public class ViewModelProjectNavigation
    {
        public Project DisplayedProject { get; set; }
    }
}
