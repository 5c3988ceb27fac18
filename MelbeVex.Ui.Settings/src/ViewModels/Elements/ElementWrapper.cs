/*
 * Wraps one ElementDto for editing: the property setters write straight into the DTO and raise
 * change notifications, and the DTO's difficulty combinations are mirrored as wrappers made by the
 * factory. After construction, any change to the wrapper collection runs SyncItems, which rewrites
 * the DTO's list in the collection's order. Dirty changes from the collection or from the names
 * view model mark this wrapper dirty. Reinitialize swaps in another DTO: it detaches the
 * collection handler, disposes and rebuilds the wrappers, reattaches the handler and then clears
 * every dirty flag. Setting Type also publishes ElementTypeChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Markup;

using DevExpress.Mvvm.Native;

using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;

using Prism.Events;

using ServiceContracts.Names;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
    public class ElementWrapper : DirtyIndicationViewModel
    {
        /// <summary>
        /// Creates one wrapper per DifficultyCombinationDto and disposes old wrappers when
        /// Reinitialize replaces them.
        /// </summary>
        private readonly IDifficultyCombinationWrapperFactory _difficultyCombinationWrapperFactory;

        private readonly IEventAggregator _eventAggregator;

        private ElementDto _item;

        public ElementWrapper(ElementDto elementDto, IDifficultyCombinationWrapperFactory difficultyCombinationWrapperFactory, IEventAggregator eventAggregator)
        {
            _item = elementDto;
            _difficultyCombinationWrapperFactory = difficultyCombinationWrapperFactory;
            _eventAggregator = eventAggregator;

            DifficultyCombination = new DirtyObservableCollection<DifficultyCombinationWrapper>();

            // A null DifficultyCombinations list leaves the wrapper collection empty; SyncItems
            // creates the DTO's list on the first edit.
            if (_item.DifficultyCombinations != null)
            {
                // The collection is filled before the CollectionChanged handler is attached below,
                // so the initial fill does not run SyncItems and rewrite the DTO's list.
                DifficultyCombination.AddRange(_item.DifficultyCombinations.Select(_difficultyCombinationWrapperFactory.Create));
            }

            NamesViewModel = new ElementNamesViewModel();
            NamesViewModel.SetElement(Item);

            // Any dirty change of the collection sets this wrapper dirty; the collection's own
            // state is not checked, so the flag is only cleared through SetDirty(false).
            DifficultyCombination.DirtyChanged += (sender, args) => SetDirty(true);
            SetDifficultyCollectionNotification(true);

            NamesViewModel.DirtyChanged += (sender, args) => SetDirty(true);
        }

        [DependsOn(nameof(Item))]
        public string Abbreviation
        {
            get => Item.Abbreviation;
            set
            {
                Item.Abbreviation = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal BaseValue
        {
            get => Item.BaseValue;
            set
            {
                Item.BaseValue = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal BaseValueCalc
        {
            get => Item.BaseValueCalc;
            set
            {
                Item.BaseValueCalc = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public string DefaultName
        {
            get
            {
                // Takes the first name entry whose output type name contains "print" in any letter
                // case. If no entry matches, the result is null.
                var entry = Item.Names.FirstOrDefault(n => n.OutputTypeName.ToLower().Contains("print"));
                var displayName = entry?.GeneratedNames.FirstOrDefault(g => g.OutputType == OutputNamesType.File5)?.Content;
                var printName = entry?.Names?.FirstOrDefault(g => g.OutputType == OutputNamesType.File5)?.Content;
                // A user-entered File5 name wins over the generated one. For example, Names
                // holding "Axel" gives "Axel". A null or empty entered name falls back to the
                // generated content, which may itself be null.
                return string.IsNullOrEmpty(printName) ? displayName : printName;
            }
        }

        [DependsOn(nameof(Item))]
        public DirtyObservableCollection<DifficultyCombinationWrapper> DifficultyCombination { get; }

        [DependsOn(nameof(Item))]
        public decimal GoeMinusFive
        {
            get => Item.GoeMinusFive;
            set
            {
                Item.GoeMinusFive = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoeMinusFour
        {
            get => Item.GoeMinusFour;
            set
            {
                Item.GoeMinusFour = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoeMinusOne
        {
            get => Item.GoeMinusOne;
            set
            {
                Item.GoeMinusOne = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoeMinusThree
        {
            get => Item.GoeMinusThree;
            set
            {
                Item.GoeMinusThree = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoeMinusTwo
        {
            get => Item.GoeMinusTwo;
            set
            {
                Item.GoeMinusTwo = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoePlusFive
        {
            get => Item.GoePlusFive;
            set
            {
                Item.GoePlusFive = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoePlusFour
        {
            get => Item.GoePlusFour;
            set
            {
                Item.GoePlusFour = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoePlusOne
        {
            get => Item.GoePlusOne;
            set
            {
                Item.GoePlusOne = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoePlusThree
        {
            get => Item.GoePlusThree;
            set
            {
                Item.GoePlusThree = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public decimal GoePlusTwo
        {
            get => Item.GoePlusTwo;
            set
            {
                Item.GoePlusTwo = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public ElementGroupDto Group
        {
            get => Item.Group;
            set
            {
                Item.Group = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public bool IsCustom => Item.SkatingElementTypes.Type != null;

        public ElementDto Item
        {
            get => _item;
            private set
            {
                _item = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public IList<GetNameEntry> Names => Item.Names;

        public ElementNamesViewModel NamesViewModel { get; }

        public string SkatingElementType
        {
            get => Item.SkatingElementTypes.Type;
            set
            {
                Item.SkatingElementTypes.Type = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public IDictionary<string, string> SkatingElementTypes => Item.SkatingElementTypes.Types;

        [DependsOn(nameof(Item))]
        public string SortCode
        {
            get => Item.SortCode;
            set
            {
                Item.SortCode = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn(nameof(Item))]
        public ElementTypeDto Type
        {
            get => Item.Type;
            set
            {
                Item.Type = value;
                // The event carries no payload and is published after the DTO has been updated, so
                // subscribers that read this element already see the new type.
                _eventAggregator.GetEvent<ElementTypeChangedEvent>().Publish();
                RaisePropertyChanged();
            }
        }

        public void Reinitialize(ElementDto element)
        {
            // Item is replaced before the collection is cleared. With the handler still attached,
            // the Clear would run SyncItems and empty the new DTO's list.
            SetDifficultyCollectionNotification(false);

            Item = element;

            // Old wrappers are handed back to the factory before they are removed from the
            // collection.
            DifficultyCombination.ForEach(dc => _difficultyCombinationWrapperFactory.Dispose(dc));
            DifficultyCombination.Clear();
            if (Item.DifficultyCombinations != null)
            {
                DifficultyCombination.AddRange(_item.DifficultyCombinations.Select(_difficultyCombinationWrapperFactory.Create));
            }

            // Reattached before ResetDirty so that the dirty flags from the refill are cleared
            // last. The wrapper's own dirty state is reset at the end.
            SetDifficultyCollectionNotification(true);
            DifficultyCombination.ResetDirty();

            NamesViewModel.SetElement(element);
            // The names view model is reset after SetElement, and the wrapper reset comes last,
            // because the handlers attached in the constructor can set the wrapper dirty during
            // the reload.
            NamesViewModel.SetDirty(false);
            SetDirty(false);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are ignored. Every kind of change leads to a full rebuild of the
            // DTO list.
            SyncItems();
        }

        private void SetDifficultyCollectionNotification(bool value)
        {
            if (value)
            {
                DifficultyCombination.CollectionChanged += OnCollectionChanged;
            }
            else
            {
                DifficultyCombination.CollectionChanged -= OnCollectionChanged;
            }
        }

        /// <summary>
        /// Rebuilds the DTO list from the wrapper collection in its current order after every add,
        /// remove or move. The same list instance is kept rather than replaced; a DTO without one
        /// gets a new list.
        /// </summary>
        private void SyncItems()
        {
            if (Item.DifficultyCombinations == null)
            {
                Item.DifficultyCombinations = new List<DifficultyCombinationDto>();
            }

            Item.DifficultyCombinations.Clear();

            // The wrappers' Item DTOs are added, not copies. For example, wrappers A, B moved to
            // B, A leave the DTO list as [B.Item, A.Item].
            DifficultyCombination.ForEach(i => Item.DifficultyCombinations.Add(i.Item));
        }
    }
}
