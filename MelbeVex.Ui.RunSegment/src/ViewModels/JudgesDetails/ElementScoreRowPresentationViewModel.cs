/*
 * Presents one element as a row of the judges' score grid, backed by an ElementJudgeDetail.
 * Abbreviation, Name and IsSecondHalf are copied into local fields at construction. FallIn, Info,
 * Info1 and Time write straight through to the detail object. Each editable property sets its own
 * dirty flag when it changes, and nothing in this class clears those flags. The constructor builds
 * one score cell for each judge index from 0 to numberOfJudges minus one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prism.Mvvm;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    /// <summary>
    /// Each row represents one row in the difference score grid.
    /// It contains scores per judge for a particular element.
    /// </summary>
    public class ElementScoreRowPresentationViewModel : BindableBase
    {
        /// <summary>
        /// The detail object is shared with the caller. The FallIn, Info, Info1 and Time setters
        /// modify it directly, so their changes also show through the detail object.
        /// </summary>
        private readonly ElementJudgeDetail _detail;
        private string _abbreviation;
        private bool _isAbbreviationDirty;
        private bool _isFallInDirty;
        private bool _isInfoDirty;
        private bool _isNameDirty;
        private bool _isNew;
        private bool _isSecondHalf;
        private bool _isSecondHalfDirty;
        private bool _isTimeDirty;
        private string _name;

        public string Abbreviation
        {
            get => _abbreviation;
            set
            {
                // An unchanged value returns early, so setting the same text again does not mark
                // the abbreviation dirty.
                if (_abbreviation == value)
                {
                    return;
                }
                
                _abbreviation = value;
                IsAbbreviationDirty = true;
                RaisePropertyChanged(nameof(Abbreviation));
            }
        }

        public decimal BaseValue
        {
            get { return _detail.BaseValue; }
        }

        public decimal BaseValueWithBonus
        {
            get { return _detail.BaseValueWithBonus; }
        }

        public int FallIn
        {
            get { return _detail.FallIn; }
            // Unlike Abbreviation and Name, this setter has no equality check, so setting the same
            // number still marks FallIn dirty. The same holds for Info, Info1 and Time.
            set
            {
                _detail.FallIn = value;
                IsFallInDirty = true;
                RaisePropertyChanged(nameof(FallIn));
            }
        }

        /// <summary>
        /// This index is used internally.
        /// </summary>
        public int Index
        {
            get { return _detail.ElementIndex; }
        }

        public string Info
        {
            get { return _detail.Info; }
            // Info and Info1 share IsInfoDirty, so an edit to either one sets the same flag.
            set
            {
                _detail.Info = value;
                IsInfoDirty = true;
                RaisePropertyChanged(nameof(Info));
            }
        }

        public string Info1
        {
            get { return _detail.Info1; }
            set
            {
                _detail.Info1 = value;
                IsInfoDirty = true;
                RaisePropertyChanged(nameof(Info1));
            }
        }

        public bool IsAbbreviationDirty
        {
            get { return _isAbbreviationDirty; }
            set
            {
                _isAbbreviationDirty = value;
                RaisePropertyChanged(nameof(IsAbbreviationDirty));
            }
        }

        public bool IsFallInDirty
        {
            get { return _isFallInDirty; }
            set
            {
                _isFallInDirty = value;
                RaisePropertyChanged(nameof(IsFallInDirty));
            }
        }

        public bool IsInfoDirty
        {
            get { return _isInfoDirty; }
            set
            {
                _isInfoDirty = value;
                RaisePropertyChanged(nameof(IsInfoDirty));
            }
        }

        public bool IsNameDirty
        {
            get { return _isNameDirty; }
            set
            {
                _isNameDirty = value;
                RaisePropertyChanged(nameof(IsNameDirty));
            }
        }

        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                RaisePropertyChanged(nameof(IsNew));
            }
        }

        public bool IsSecondHalf
        {
            get { return _isSecondHalf; }
            set
            {
                // The early return keeps IsSecondHalfDirty false when the same value is assigned
                // again.
                if (_isSecondHalf == value)
                {
                    return;
                }
              
                _isSecondHalf = value;
                IsSecondHalfDirty = true;
                RaisePropertyChanged(nameof(IsSecondHalf));
            }
        }

        public bool IsSecondHalfDirty
        {
            get { return _isSecondHalfDirty; }
            set
            {
                _isSecondHalfDirty = value;
                RaisePropertyChanged(nameof(IsSecondHalfDirty));
            }
        }

        public bool IsTimeDirty
        {
            get { return _isTimeDirty; }
            set
            {
                _isTimeDirty = value;
                RaisePropertyChanged(nameof(IsTimeDirty));
            }
        }

        /// <summary>
        /// Scores per judge.
        /// </summary>
        public IDictionary<int, ScorePresentationViewModel> JudgeDetailScores { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                IsNameDirty = true;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public ReviewStatus Review
        {
            get { return _detail.Review; }
        }

        public int ShownIndex
        {
            // Gives a one-based display number, so ElementIndex 0 shows as 1 and ElementIndex 4
            // shows as 5.
            get { return _detail.ElementIndex + 1; }
        }

        public string StartRecording
        {
            get { return _detail.StartRecording; }
        }

        public string StopRecording
        {
            get { return _detail.StopRecording; }
        }

        public string Time
        {
            get { return _detail.Time; }
            set
            {
                _detail.Time = value;
                IsTimeDirty = true;
                RaisePropertyChanged(nameof(Time));
            }
        }

        public ElementScoreRowPresentationViewModel(int numberOfJudges, ElementJudgeDetail detail)
        {
            _detail = detail;
            _abbreviation = detail.Abbreviation;
            _name = detail.Name;
            _isSecondHalf = detail.IsSecondHalf;
            // The loop depends only on numberOfJudges. Entries in the detail whose keys lie
            // outside 0 to numberOfJudges minus one get no cell.
            JudgeDetailScores = new Dictionary<int, ScorePresentationViewModel>();
            for (int i = 0; i < numberOfJudges; i++)
            {
                // A judge with no entry still gets a cell, holding an empty score. For example,
                // with numberOfJudges 3 and scores only for judges 0 and 2, judge 1 gets an empty
                // cell.
                string judgeScore = detail.JudgeDetailScores.ContainsKey(i) ? detail.JudgeDetailScores[i] : "";
                // Judges are enabled by default. Only a judge present in JudgeRegistered with the
                // value false gets a disabled cell.
                bool judgeEnabled = !detail.JudgeRegistered.ContainsKey(i) || detail.JudgeRegistered[i];
                var newElementJudgeScore =
                    new ScorePresentationViewModel(i, judgeScore, DynamicJudgeColumnType.Detail, judgeEnabled);
                JudgeDetailScores.Add(i, newElementJudgeScore);
            }
        }
    }
}
