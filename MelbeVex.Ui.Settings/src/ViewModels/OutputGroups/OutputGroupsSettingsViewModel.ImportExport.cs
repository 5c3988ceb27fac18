using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
    /// <summary>
    /// Moves output groups between installations through a JSON file; nothing reaches the server
    /// until the user saves.
    /// </summary>
    public partial class OutputGroupsSettingsViewModel
    {
        private const string GROUPS_FILE_FILTER = "Output groups (*.json)|*.json";

        private void OnExportGroups ()
        {
            var dialog = new SaveFileDialog { Filter = GROUPS_FILE_FILTER, DefaultExt = ".json", FileName = "OutputGroups.json" };
            if (dialog.ShowDialog () != true)
            {
                return;
            }

            File.WriteAllText (dialog.FileName, JsonConvert.SerializeObject (OutputGroups.Select (w => w.Item).ToList (), Formatting.Indented));
        }

        /// <summary>
        /// The imported groups are added to the list and mark the screen dirty, so Save sends them.
        /// </summary>
        private void OnImportGroups ()
        {
            var dialog = new OpenFileDialog { Filter = GROUPS_FILE_FILTER };
            if (dialog.ShowDialog () != true)
            {
                return;
            }

            List<OutputGroupDto> groups;
            try
            {
                groups = JsonConvert.DeserializeObject<List<OutputGroupDto>> (File.ReadAllText (dialog.FileName));
            }
            catch (System.Exception e)
            {
                // An unreadable file or one that is not an output groups list.
                PrismMessageBox.ShowUserNotification (MelbeVex.Ui.Infrastructure.Properties.Properties.Error, e.Message);
                return;
            }
            if (groups == null)
            {
                return;
            }

            foreach (var group in groups)
            {
                group.Outputs = group.Outputs ?? new List<OutputInGroupDto> ();
                OutputGroups.Add (OutputGroupWrapperFactory.Create (group));
            }

            SetEditMode (mode: true);
        }
    }
}
