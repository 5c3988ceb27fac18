/*
 * Backs the flexible segment parameter view: it takes a ParameterWrapper through Prism navigation,
 * remembers the competition, category, segment and settings picked in the tree through an
 * aggregator event, and offers three commands. Two commands ask the segment hub to edit or reset
 * the segment's parameters, rebuild the wrapper from the reply through ParameterWrapperFactory and
 * publish the new data. The third writes the current parameters to a schema-bound XML file,
 * together with custom difficulty levels from the parameter hub for a custom-level category. While
 * a wrapper is attached, its DirtyChanged event switches the UI into edit mode.
 */
#pragma warning disable 1591

using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Setup;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class FlexibleSegmentDataViewModel : ViewModelBase, INavigationAware, IFlexibleSegmentDataViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _parameterHub;
        private readonly IHubProxy _segmentHub;
        /// <summary>
        /// These four are set only by OnTreeSelectionChanged; export reads category, segment and
        /// settings without null checks (only the competition is guarded), so a tree selection must
        /// have arrived before exporting.
        /// </summary>
        private CategoryDto _categoryDto;
        private CompetitionDto _competitionDto;
        private CompetitionSettingsDto _competitionSettingsDto;
        private ParameterWrapper _parameterWrapper;
        private SegmentDto _segmentDto;

        public ICommand CommandCustom { get; private set; }
        public ICommand CommandExport { get; private set; }
        public ICommand CommandIsu { get; private set; }

        /// <summary>
        /// The setter does not move the DirtyChanged subscription; the navigation hooks and both
        /// parameter commands detach the old wrapper and attach the new one themselves.
        /// </summary>
        public ParameterWrapper ParameterWrapper
        {
            get => _parameterWrapper;
            set
            {
                _parameterWrapper = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Used without a null check by both parameter commands, so it must be assigned before
        /// either runs.
        /// </summary>
        public IParameterWrapperFactory ParameterWrapperFactory { get; set; }
        /// <summary>
        /// Resolved from the view's registered services on every read; OnExport casts it to
        /// FileDialogServiceBase only to preset the folder and file name.
        /// </summary>
        public ISaveFileDialogService SaveFileDialogService => this.GetService<ISaveFileDialogService>();

        /// <summary>
        /// Subscribing here rather than on navigation means the selection fields are kept up to
        /// date even before this view is first shown.
        /// </summary>
        public FlexibleSegmentDataViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _segmentHub = factory.GetSegmentHub();
            _parameterHub = factory.GetParameterHub();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelectionChanged);
            CreateCommands();
        }

        /// <summary>
        /// Returning true lets Prism reuse this one instance for every navigation request to the
        /// view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Detaching keeps a wrapper that lives on elsewhere from switching on edit mode through
        /// this view model.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (ParameterWrapper != null) ParameterWrapper.DirtyChanged -= ParameterWrapperOnDirtyChanged;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing or differently typed parameter leaves the property null, and the two
            // parameter commands then return at once.
            ParameterWrapper = navigationContext.Parameters[NavigationParameterNames.SegmentName] as ParameterWrapper;
            if (ParameterWrapper != null) ParameterWrapper.DirtyChanged += ParameterWrapperOnDirtyChanged;
        }

        /// <summary>
        /// Recurses through all descendants but renames only elements with an empty namespace;
        /// elements that already have one keep it, though their children are still visited, and
        /// attributes are left alone.
        /// </summary>
        public static void SetDefaultXmlNamespace(XElement element, XNamespace xmlns)
        {
            if (element.Name.NamespaceName == string.Empty)
                element.Name = xmlns + element.Name.LocalName;

            foreach (var e in element.Elements())
            {
                SetDefaultXmlNamespace(e, xmlns);
            }
        }

        private void CreateCommands()
        {
            CommandCustom = new DelegateCommand(OnSetCustom);
            CommandIsu = new DelegateCommand(OnSetIsu);
            CommandExport = new DelegateCommand(OnExport);
        }

        /// <summary>
        /// Needs a selected category for its id; a null CustomLevel in the reply is passed on, and
        /// OnExport then skips the custom section.
        /// </summary>
        private async Task<CustomLevelDto> GetCustomLevel()
        {
            var response = await _parameterHub.Invoke<GetCustomLevelResponse>("GetCustomLevel",
                new GetCustomLevelRequest {CategoryId = _categoryDto.Id});
            return response.CustomLevel;
        }

        /// <summary>
        /// Builds the file from the inside out: the serialized parameters go into Category, then
        /// Competition, then Year (next to any CustomDifficulties), then the root Setups element.
        /// </summary>
        private async void OnExport()
        {
            // If the service is not a FileDialogServiceBase, the dialog still opens, just without
            // the preset folder and name.
            var saveFileDialogService = SaveFileDialogService as FileDialogServiceBase;
            if (saveFileDialogService != null)
            {
                saveFileDialogService.InitialDirectory = "C:\\";
                // Slashes are stripped from the validation year text so it can sit inside a file
                // name.
                saveFileDialogService.DefaultFileName = "CalculationParameter_" +
                                                        ParameterWrapper.SegmentDetails.ValidationYear
                                                            .ToString()
                                                            .Replace("/", "") + "_" +
                                                        _categoryDto.Name + "_" + _segmentDto.Name + ".xml";
            }

            // Cancelling returns before any hub call or file write.
            if (!SaveFileDialogService.ShowDialog()) return;

            var xmlSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true
            };

            // An empty prefix mapped to an empty namespace stops XmlSerializer from adding its
            // default xsi and xsd declarations to each serialized root.
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");

            // Every element without a namespace is moved into this one so the serialized fragments
            // match the wrapper elements built around them.
            XNamespace xmlns = "http://tempuri.org/SetupDefinition.xsd";

            XElement xmlCustomElements = null;
            // When the level is not Custom, or the hub returns no custom level, xmlCustomElements
            // stays null and XElement ignores that content, so Year holds only Competition.
            if (_categoryDto.Level == Level.Custom)
            {
                var customLevel = await GetCustomLevel();
                if (customLevel != null)
                {
                    var xmlSerializer = new XmlSerializer(typeof(CustomLevelDto));
                    using (var stringWriter = new StringWriter())
                    using (var xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
                    {
                        xmlSerializer.Serialize(xmlWriter, customLevel, namespaces);
                        // The reparsed root is the serialized CustomLevelDto element, which is
                        // then wrapped in CustomDifficulties.
                        var xmlCustom = XDocument.Parse(stringWriter.ToString())?.Root;
                        SetDefaultXmlNamespace(xmlCustom, xmlns);
                        xmlCustomElements = new XElement(xmlns + "CustomDifficulties", xmlCustom);
                    }
                }
            }

            var xmlSerializerFlexibleSegment =
                new XmlSerializer(typeof(SegmentParameterDto));
            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
            {
                // The wrapper's Item is serialized as a SegmentParameterDto, and its root element
                // then gets the segment type as its Type attribute.
                xmlSerializerFlexibleSegment.Serialize(xmlWriter, ParameterWrapper.Item, namespaces);
                var xExtras = XDocument.Parse(stringWriter.ToString())?.Root;
                SetDefaultXmlNamespace(xExtras, xmlns);
                xExtras?.Add(new XAttribute("Type", _segmentDto.SegmentType));

                // Category carries the category type and difficulty level as attributes, with the
                // parameter element nested inside.
                var xSegment = new XElement(xmlns + "Category", xExtras);
                xSegment.Add(new XAttribute("Type", _categoryDto.Type));
                xSegment.Add(new XAttribute("Difficulty", _categoryDto.Level));

                var xCompetition = new XElement(xmlns + "Competition", xSegment);

                var xSeason = new XElement(xmlns + "Year",
                    xmlCustomElements,
                    xCompetition);
                // The word Season is removed from the season's text, so only what remains is
                // written to Value.
                xSeason.Add(new XAttribute("Value", _competitionSettingsDto.Season.ToString().Replace("Season", string.Empty)));

                XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
                XNamespace schemaLocation = "http://tempuri.org/SetupDefinition.xsd SetupDefinition.xsd";

                var xSetup = new XElement(xmlns + "Setups", xSeason);
                // Declaring the xsi prefix on the root makes the next attribute appear as
                // xsi:schemaLocation, pairing the namespace with its schema file.
                xSetup.Add(new XAttribute(XNamespace.Xmlns + "xsi", xsi));
                xSetup.Add(new XAttribute(xsi + "schemaLocation", schemaLocation));
                // With no competition selected, Title is written as an empty string.
                var title = _competitionDto?.ShortName ?? string.Empty;
                xSetup.Add(new XAttribute("Title", title));
                xSetup.Add(new XAttribute("Version", "1.0.0"));

                var xDoc = new XDocument(xSetup);
                // The chosen file is created or overwritten; OmitDuplicateNamespaces drops the
                // repeated xmlns declarations that the nested elements, all sharing the root's
                // namespace, would otherwise carry.
                using (TextWriter tw =
                    new StreamWriter(SaveFileDialogService.GetFullFileName()))
                {
                    xDoc.Save(tw, SaveOptions.OmitDuplicateNamespaces);
                }
            }
        }

        /// <summary>
        /// After the hub switches the segment to editable parameters, the current wrapper is
        /// detached, a new one is built from the reply and attached, and both the new parameters
        /// and the segment details are published.
        /// </summary>
        private async void OnSetCustom()
        {
            if (ParameterWrapper == null) return;
            var response = await _segmentHub.Invoke<EditSegmentParameterResponse>("EditParameter",
                new EditSegmentParameterRequest {SegmentId = ParameterWrapper.SegmentDetails.Id});
            if (ParameterWrapper != null) ParameterWrapper.DirtyChanged -= ParameterWrapperOnDirtyChanged;
            ParameterWrapper = ParameterWrapperFactory.Create(_competitionDto, response.Detail.SegmentParameter,
                response.Detail);
            ParameterWrapper.DirtyChanged += ParameterWrapperOnDirtyChanged;
            _eventAggregator.GetEvent<SegmentParameterChangedEvent>().Publish(response.Detail.SegmentParameter);
            _eventAggregator.GetEvent<SegmentDetailsChangedEvent>().Publish(response.Detail);
        }

        /// <summary>
        /// Resets the segment to its standard parameters; if the reply has no parameters, it
        /// returns without replacing the wrapper or publishing anything, and otherwise it publishes
        /// only the segment details.
        /// </summary>
        private async void OnSetIsu()
        {
            if (ParameterWrapper == null) return;
            var response = await _segmentHub.Invoke<ResetSegmentParameterResponse>("ResetParameter",
                new ResetSegmentParameterRequest {SegmentId = ParameterWrapper.SegmentDetails.Id});
            if (ParameterWrapper != null) ParameterWrapper.DirtyChanged -= ParameterWrapperOnDirtyChanged;
            if (response.Detail.SegmentParameter == null) return;
            ParameterWrapper = ParameterWrapperFactory.Create(_competitionDto, response.Detail.SegmentParameter,
                response.Detail);
            ParameterWrapper.DirtyChanged += ParameterWrapperOnDirtyChanged;
            _eventAggregator.GetEvent<SegmentDetailsChangedEvent>().Publish(response.Detail);
        }

        /// <summary>
        /// Each tree change replaces all four references, so export and the factory work with the
        /// latest selection.
        /// </summary>
        private void OnTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segmentDto = args.SelectedSegment;
            _categoryDto = args.SelectedCategory;
            _competitionDto = args.SelectedCompetition;
            _competitionSettingsDto = args.SelectedCompetitionSettings;
        }

        /// <summary>
        /// Any dirty change, whatever its sender or new state, publishes true to enable edit mode.
        /// </summary>
        private void ParameterWrapperOnDirtyChanged(object sender, System.EventArgs args)
        {
            _eventAggregator.GetEvent<EnableEditMode>().Publish(true);
        }
    }
}
