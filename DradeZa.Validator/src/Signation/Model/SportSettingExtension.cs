using DradeZa.Validator.Model;
using System;
using System.Collections.Generic;
using System.Linq;
namespace DradeZa.Validator.Signation.Model
{
    /// <summary>
    /// List helpers for the settings editors. Navigation uses InternalIndex as the list position,
    /// so indices must stay 0..Count-1 in list order.
    /// </summary>
    public static class SportSettingExtension
    {
        /// <summary>
        /// Das Element an der Stelle (position) entfernen.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="currentsetting"></param>
        /// <returns></returns>
        public static T RemoveElementFromSettings<T>(this List<T> settings, T currentsetting) where T : ISportGroup, new()
        {
            // The old index is kept so that, after renumbering, the element that moved into that
            // position is returned.
            var currentindex = currentsetting.InternalIndex;
            
            // Projecte aktualisieren.
            settings.Remove(currentsetting);

            // falls überhaupt kein fiktives Projekt vorhanden sein sollte mach nunmehr ein Neues
            if (settings.Count == 0)
            {
                // This new element is not added to the list, so the list stays empty until a new
                // element is created.
                var newproject = new T() { InternalIndex = 0 };
                return newproject;
            }
            
            // Den Index auf der Liste ReIndizieren.
            if (settings.Count > 0)
            {
                // Renumbers so InternalIndex matches list position again. Example: removing index
                // 1 from [0,1,2] leaves indices [0,1], and index 1 is returned.
                for (var i = 0; i < settings.Count; i++)
                {
                    var project = settings[i];
                    project.InternalIndex = i;
                }
            }

            var previousproject = settings.Where(x => x.InternalIndex == currentindex).FirstOrDefault();
            if (previousproject == null)
            {
                // When the last element was removed, the new last element is returned.
                previousproject = settings[settings.Count - 1];
            }
            return previousproject;
        }

        /// <summary>
        /// Ein neues Element auf die Liste einfügen
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static T AddElementToSettings<T>(this List<T> settings) where T : ISportGroup, new()
        {
            T newsetting;
            if (settings.Count > 0)
            {
                // The new index is max+1, which equals Count only while the indices are contiguous
                // from 0.
                var maxIndex = settings.Max(x => x.InternalIndex);
                newsetting = new T() {InternalIndex = maxIndex + 1 };
            }
            else
            {
                newsetting = new T() { InternalIndex = 0 };
            }
            settings.Add(newsetting);
            return newsetting;
        }
        /// <summary>
        /// den nächsten Sportparametersatz aus der Menge der Sport-Parametersätze holen.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static T GetNextElementFromSettings<T>(this List<T> settings, T setting) where T : ISportGroup
        {
            //Falls es noch mehr Sports gibt, dann einen Sport weiter gehen.
            if (settings.Count > setting.InternalIndex +1 )
            {
                return settings[setting.InternalIndex + 1];
            }

            return setting;
        }

        /// <summary>
        /// den vorherigen Sportparametersatz aus der Menge der Sport-Parametersätze holen.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static T GetPreviousElementFromProject<T>(this List<T> settings, T setting) where T : ISportGroup
        {
            // Stays on the same element at index 0.
            if (setting.InternalIndex > 0)
            {
                setting = settings[setting.InternalIndex - 1];
            }

            return setting;
        }


        /// <summary>
        /// falls noch nix in der Liste ist neues Element hinzufügen
        /// </summary>
        /// <param name="settings"></param>
        public static T GetFirstElementFromProject<T>(this List<T> settings) where T : ISportGroup, new()
        {
            var firstsport = settings.FirstOrDefault();
            if (firstsport == null)
            {
                firstsport = new T() { InternalIndex = 0 };
                settings.Add(firstsport);
            }

            return firstsport;
        }

    }
}
