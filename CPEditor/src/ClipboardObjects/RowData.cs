using System;
using System.Collections.Generic;
using System.Windows;

namespace CPEditor.ClipboardObjects
{
    /// <summary>
    /// One copied record, its values in column order.
    /// </summary>
    [Serializable]
    public class RowData
    {
        public RowData()
        {
            RowDataCollection = new List<string>();
        }

        public List<string> RowDataCollection { get; set; }

        public void CopyToClipboard(Type type)
        {
            Clipboard.SetData(type.FullName, this);
        }
    }
}
