using System;
using System.Collections.Generic;
using System.Windows;

namespace CPEditor.ClipboardObjects
{
    /// <summary>
    /// Copied cells, one list of cell texts per copied row.
    /// </summary>
    [Serializable]
    public class CellData
    {
        public CellData()
        {
            RowCollection = new List<List<string>>();
        }

        public List<List<string>> RowCollection { get; set; }

        public List<string> this[int index]
        {
            get { return RowCollection[index]; }
        }

        /// <summary>
        /// Stored under the full type name, the format the paste handlers look for.
        /// </summary>
        public void CopyToClipboard(Type type)
        {
            Clipboard.SetData(type.FullName, this);
        }
    }
}
