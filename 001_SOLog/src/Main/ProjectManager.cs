/*
 * Keeps the single active project in a static field. New, open, close and save-and-close each
 * first ask to discard unsaved changes, and every change of project raises ActiveProjectChanged
 * with Instance as the sender. Saving writes to the project's own file or, when it has none, goes
 * through a save dialog. The checking save shows a warning listing the invalid bores but saves
 * anyway.
 */
using System;
using System.Linq;
using IxvoLia.Model;
using IxvoLia.View.Shared;
using Microsoft.Win32;

namespace IxvoLia
{
    /// <summary>
    /// The one holder of the current project and its life: new, open, save, save as, save and check, close.
    /// </summary>
    public class ProjectManager
    {
        /// <summary>
        /// Used by both the open and the save dialog, so only .solog files are offered.
        /// </summary>
        public const string FILE_FILTER = "SO-Log project (*.solog)|*.solog";

        /// <summary>
        /// All state is static; this instance serves as the event sender and gives instance-bound
        /// code the Project property.
        /// </summary>
        public static readonly ProjectManager Instance = new ProjectManager();

        private static Project _activeProject;

        public static event EventHandler ActiveProjectChanged;

        public static Project ActiveProject
        {
            get { return _activeProject; }
            // Every assignment raises the event, including null from CloseProject and
            // WhenSaveCloseProject, so handlers must accept a null ActiveProject.
            private set
            {
                _activeProject = value;

                if (ActiveProjectChanged != null)
                {
                    ActiveProjectChanged(Instance, EventArgs.Empty);
                }
            }
        }

        public Project Project
        {
            get { return ActiveProject; }
        }

        public static void NewProject()
        {
            // Short-circuit order means the discard question is asked only when there is a project
            // and it has changes.
            if (ActiveProject == null || !ActiveProject.IsModified || DiscardChanges())
            {
                ActiveProject = new Project();
            }
        }

        public static void AddProject()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog() { Filter = FILE_FILTER };

            // The discard question comes before the file dialog; answering No keeps the current
            // project and shows no dialog.
            if ((ActiveProject == null || !ActiveProject.IsModified || DiscardChanges()) && openFileDialog.ShowDialog() == true)
            {
                AddProject(openFileDialog.FileName);
            }
        }

        public static bool AddProject(string path)
        {
            Project project;

            try
            {
                // On any load failure the error is shown and logged, the active project stays as
                // it was, and false is returned.
                project = Project.Load(path);
            }
            catch (Exception ex)
            {
                LanreZo.Message.ShowAndLogError(ex);
                return false;
            }

            ActiveProject = project;
            return true;
        }

        public static void SaveProject()
        {
            if (ActiveProject == null)
            {
                return;
            }

            // A project that was never saved has no file name, so it goes through Save As.
            if (string.IsNullOrEmpty(ActiveProject.FileName))
            {
                SaveAsProject();
            }
            else
            {
                ActiveProject.Save();
            }
        }

        public static void SaveAsProject()
        {
            if (ActiveProject == null)
            {
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = FILE_FILTER, FileName = ActiveProject.Name };

            if (saveFileDialog.ShowDialog() == true)
            {
                ActiveProject.FileName = saveFileDialog.FileName;
                // Saving under a chosen name turns a sample project into an ordinary one; a
                // cancelled dialog changes nothing.
                ActiveProject.IsSampleProject = false;
                ActiveProject.Save();
            }
        }

        /// <summary>
        /// Validates the project, lists what is wrong, then saves.
        /// </summary>
        public static void SaveCheckProject()
        {
            if (ActiveProject == null)
            {
                return;
            }

            string invalidMessages = GetInvalidMessages(ActiveProject);

            // Invalid bores only produce a warning; the save below happens either way.
            if (invalidMessages.Length > 0)
            {
                ViewMessage.ShowMessage(View.ViewMaster.SYSTEM_NAME, Message.PROJECT_IS_NOT_VALID + Environment.NewLine + invalidMessages, type: MessageType.Warning);
            }

            SaveProject();
        }

        /// <summary>
        /// What is wrong in the project, one bore per line; empty when it is valid.
        /// </summary>
        public static string GetInvalidMessages(Project project)
        {
            // The project is validated first and then each bore. Only bores whose
            // ValidateModelTotal returns false add a line, so a fully valid project gives an empty
            // string.
            project.ValidateModelTotal();

            return string.Join(Environment.NewLine, project.BoreList.Where(c => !c.ValidateModelTotal()).Select(c => project.GetAllObjectInvalidMessages(c)));
        }

        public static void CloseProject()
        {
            if (ActiveProject != null && (!ActiveProject.IsModified || DiscardChanges()))
            {
                ActiveProject = null;
            }
        }

        /// <summary>
        /// Closes the project once it is saved or its changes are discarded.
        /// </summary>
        public static void WhenSaveCloseProject()
        {
            // Unlike CloseProject, this needs an active project. Answering No to discarding means
            // keeping the changes, so it saves. If IsModified is still set afterwards, for example
            // after a cancelled Save As, the project stays open.
            if (ActiveProject.IsModified && !DiscardChanges())
            {
                SaveProject();

                if (ActiveProject.IsModified)
                {
                    return;
                }
            }

            ActiveProject = null;
        }

        /// <summary>
        /// Asks whether the changes of the active project may be discarded.
        /// </summary>
        public static bool DiscardChanges()
        {
            // The buttons read No then Yes, so Button2 means Yes. This needs an active project,
            // since its name goes into the text.
            MessageResult result = ViewMessage.ShowMessage(View.ViewMaster.SYSTEM_NAME, string.Format(Message.DISCARD_CHANGES_X_S, ActiveProject.Name), "No", "Yes", null, MessageType.Question);

            return result == MessageResult.Button2;
        }
    }
}
