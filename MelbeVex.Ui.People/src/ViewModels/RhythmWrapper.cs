/*
 * Wraps a RhythmDto for editing, with Musical and Rhythm writing straight to the wrapped Item and
 * raising PropertyChanged. RhythmSorter orders any two objects by their ToString text.
 */
using System;
using System.Collections;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Athletes.PerformanceDetails;

namespace MelbeVex.Ui.People.ViewModels
{
    public class RhythmSorter : IComparer
    {
        /// <summary>
        /// Ordinal comparison is case-sensitive by character code, so "Z" sorts before "a"; if
        /// either argument is null the pair counts as equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x != null && y != null)
            {
                return string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal);
            }
            return 0;
        }
    }

    public class RhythmWrapper : DirtyIndicationViewModel
    {
        #region Public properties
        public string Musical
        {
            get => Item.Musical;
            set
            {
                Item.Musical = value;
                RaisePropertyChanged();
            }
        }

        public Rhythm Rhythm
        {
            get => Item.Rhythm;
            set
            {
                Item.Rhythm = value;
                RaisePropertyChanged();
            }
        }

        public RhythmDto Item { get; }
        #endregion

        #region Constructor and instance methods
        public RhythmWrapper()
        {
            Item = new RhythmDto();
        }

        /// <summary>
        /// The DTO is kept by reference, so edits land on the caller's instance; a null argument
        /// makes every property throw.
        /// </summary>
        public RhythmWrapper(RhythmDto rhythm)
        {
            Item = rhythm;
        }
        #endregion
    }
}
