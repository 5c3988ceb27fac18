/*
 * Bindable description of one ranking grid column: its RankingColumnType, header text, visibility
 * and display position. Header, IsVisible and DisplayIndex raise change notifications, so a bound
 * grid follows edits to them; Type raises none.
 */
using System;
using Prism.Mvvm;
using ServiceContracts;

namespace MelbeVex.Ui.RunSegment
{
    public class ColumnInfo : BindableBase
    {
        private int _displayIndex;
        private string _header;
        private bool _isVisible;

        public int DisplayIndex
        {
            get => _displayIndex;
            set
            {
                _displayIndex = value;
                RaisePropertyChanged();
            }
        }

        public string Header
        {
            get => _header;
            set
            {
                _header = value;
                RaisePropertyChanged();
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        public RankingColumnType Type { get; set; }

        /// <summary>
        /// Header stays null until it is set.
        /// </summary>
        public ColumnInfo(RankingColumnType type, bool isVisible, int index)
        {
            Type = type;
            IsVisible = isVisible;
            DisplayIndex = index;
        }
    }
}
