/*
 * SignalR hub for full-access clients that reads and writes backend settings and the element and
 * nation master data. Flag settings such as legacy and test mode are read from and written to the
 * app settings through ConfigurationHelper, while UI and draw settings are passed to their own
 * services unchanged. Nations and elements go through NHibernate sessions, one per call, with a
 * transaction committed only on success, so an early return discards the work. Element requests
 * name a group by its DTO, which ToElementGroup converts by name; LoadElements filters by shared
 * flags, and imports and scale-of-value recalculation all use CurrentSeason.
 */
using System.Security.Cryptography;
using System.Text;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Settings.Draw;
using MelbeVex.Settings.Importer.Pdf;
using MelbeVex.Settings.Importer.Xml;
using MelbeVex.Settings.UserInterface;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using SkatingElementType = MelbeVex.Infrastructure.DomainModel.Performance.SkatingElementType;

namespace MelbeVex.Settings
{
    /// <summary>
    /// Settings of the backend: user interface, draw, permissions, legacy and test mode, nations
    /// and the element list with its scale of values. Settings live in the settings file, nations
    /// and elements in the database.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class SettingsHub : Hub, ISettings, ILegacySetting
    {
        #region Constants

        /// <summary>
        /// App-setting keys, both read as bool: LEGACY_MODE by UseLegacyMode, and TEST_MODE by
        /// GetTestMode and written by SetTestMode.
        /// </summary>
        private const string LEGACY_MODE = "FsManagerLegacy";
        private const string TEST_MODE = "FsManagerTest";

        #endregion

        #region Properties

        public IConfigurationHelper ConfigurationHelper { get; set; }
        /// <summary>
        /// Resolved when called: this singleton is built while the modules install (the clock
        /// manager's legacy setting), before the connection handling can be.
        /// </summary>
        public Func<IConnectionHandling> ConnectionHandling { get; set; }
        public IDrawSettings DrawSettings { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public IMapper Mapper { get; set; }
        public INationImporter NationImporter { get; set; }
        public IPdfImporter PdfImporter { get; set; }
        public IPermissionManagement PermissionManagement { get; set; }
        public ISessionManager SessionManager { get; set; }
        public IUiSettings UiSettings { get; set; }
        public Importer.Xml.IXmlImporter XmlImporter { get; set; }

        #endregion

        #region ISettings Members

        public Response DeleteElement(DeleteElementRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // A missing identifier looks up id 0. When nothing is found the method returns before
            // Commit, and disposing the uncommitted transaction rolls it back.
            var element = session.Get<Element>(request.Identifier?.Id ?? 0);
            if (element == null)
                return new Response { HasErrors = true, ErrorMessage = "Element not found." };

            session.Delete(element);
            transaction.Commit();
            return new Response();
        }

        public Response DeleteNation(DeleteNationRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // An empty code skips the lookup and gives the same error, with an empty code in the
            // message.
            var nation = string.IsNullOrEmpty(request.NocCode) ? null : session.Get<Nation>(request.NocCode);
            if (nation == null)
                return new Response { HasErrors = true, ErrorMessage = $"Nation {request.NocCode} not found." };

            session.Delete(nation);
            transaction.Commit();
            return new Response();
        }

        public DrawSettingsResponse GetDrawSettings(DrawSettingsRequest request)
        {
            return DrawSettings.GetDrawSettings();
        }

        /// <summary>
        /// A digest of the group's elements as stored, so clients can tell whether their list is
        /// the current one.
        /// </summary>
        public GetElementChecksumResponse GetElementChecksum(GetElementChecksumRequest request)
        {
            using var session = SessionManager.GetSession();
            // Ordering by Id makes the text independent of query order: ids 3 and 7 give "3
            // <element text>\n7 <element text>". Any change to an element's string form, or any
            // added or removed element, therefore changes the digest. ToHexString turns the MD5
            // digest into 32 uppercase hex characters.
            var text = string.Join("\n", LoadElements(session, ToElementGroup(request.Group)).OrderBy(element => element.Id)
                .Select(element => element.Id + " " + element));
            return new GetElementChecksumResponse { Checksum = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))) };
        }

        public GetElementsResponse GetElements(GetElementsRequest request)
        {
            using var session = SessionManager.GetSession();
            // A given identifier wins over the group: the group is then ignored, and an unknown id
            // yields an empty list rather than null.
            IEnumerable<Element> elements = request.ElementIdentifier != null
                ? new[] { session.Get<Element>(request.ElementIdentifier.Id) }.Where(element => element != null)
                : LoadElements(session, ToElementGroup(request.Group)).OrderBy(element => element.SortCode).ThenBy(element => element.Abbreviation);
            // Paging applies to both branches. StartIndex 20 with Count 10 returns items 21 to 30,
            // and a Count of zero or less returns everything from StartIndex on.
            elements = elements.Skip(request.StartIndex);
            if (request.Count > 0)
                elements = elements.Take(request.Count);

            return new GetElementsResponse
            {
                Elements = Mapper.Map<IList<ElementDto>>(elements.ToList()),
                ElementGroups = new Dictionary<ElementTypeDto, IList<ElementGroupDto>>
                {
                    { ElementTypeDto.SinglesPairs, new List<ElementGroupDto> { ElementGroupDto.Singles, ElementGroupDto.Pairs } },
                    { ElementTypeDto.IceDance, new List<ElementGroupDto> { ElementGroupDto.PatternDanceWithKeyPoint, ElementGroupDto.PatternDanceWithoutKeyPoint, ElementGroupDto.RhythmDance, ElementGroupDto.FreeDance } },
                    { ElementTypeDto.SynchronizedSkating, new List<ElementGroupDto> { ElementGroupDto.SynchronizedSkatingShortProgram, ElementGroupDto.SynchronizedSkatingFreeSkating } },
                    { ElementTypeDto.SoloIceDance, new List<ElementGroupDto> { ElementGroupDto.SoloPatternDanceWithKeyPoint, ElementGroupDto.SoloPatternDanceWithoutKeyPoint, ElementGroupDto.SoloRhythmDance, ElementGroupDto.SoloFreeDance } }
                }
            };
        }

        /// <summary>
        /// Recalculates the element's grades of execution from its base value and stores them.
        /// </summary>
        public ElementScaleOfValueResponse GetElementScaleOfValue(ElementScaleOfValueRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            var element = session.Get<Element>(request.ElementIdentifier?.Id ?? 0);
            if (element == null)
                return new ElementScaleOfValueResponse();

            // Synchronized skating is tested first, then ice dance and solo ice dance; everything
            // else is treated as singles and pairs. The calculator returns the element that is
            // then stored.
            element = element switch
            {
                ElementSynchronizedSkating => ScaleOfValueCalc.SovForSynchronizedSkatingElement(element),
                ElementIceDance or ElementSoloIceDance => ScaleOfValueCalc.SovForIceDanceElement(element, CurrentSeason),
                _ => ScaleOfValueCalc.SovForSinglesAndPairsElement(element, CurrentSeason)
            };
            session.Update(element);
            transaction.Commit();
            return new ElementScaleOfValueResponse { Updated = Mapper.Map<ElementDto>(element) };
        }

        public LegacyModeResponse GetLegacyMode(LegacyModeRequest request)
        {
            return new LegacyModeResponse { IsLegacyMode = UseLegacyMode() };
        }

        public GetNationsResponse GetNations(GetNationsRequest request)
        {
            using var session = SessionManager.GetSession();
            var nations = session.Query<Nation>();
            if (!string.IsNullOrEmpty(request?.NocCode))
                nations = nations.Where(nation => nation.NocCode == request.NocCode);

            return new GetNationsResponse { Nations = nations.OrderBy(nation => nation.SortCode).ThenBy(nation => nation.NocCode).ToList().Select(ToDto).ToList() };
        }

        /// <summary>
        /// The skating element types an element of the group can have, by name with their
        /// description; synchronized skating has its own list.
        /// </summary>
        public GetSkatingElementTypesResponse GetSkatingElementTypes(GetSkatingElementTypesRequest request)
        {
            // Only the three synchronized skating groups switch to SynchronizedSkatingElementType;
            // every other group uses the Performance SkatingElementType that the alias at the top
            // selects.
            var synchronized = request.ElementGroupDto is ElementGroupDto.SynchronizedSkatingShortProgram
                or ElementGroupDto.SynchronizedSkatingFreeSkating or ElementGroupDto.AllSynchronizedSkating;
            var enumType = synchronized ? typeof(SynchronizedSkatingElementType) : typeof(SkatingElementType);
            // Each enum name maps to its Description attribute text, or to the name itself when it
            // has none.
            var types = Enum.GetNames(enumType).ToDictionary(name => name, name => Describe(enumType, name));
            return new GetSkatingElementTypesResponse
            {
                SkatingElementTypeDto = new SkatingElementTypeDto { Type = enumType.Name, Types = types }
            };
        }

        public TestModeResponse GetTestMode(TestModeRequest request)
        {
            return new TestModeResponse { IsTestMode = ConfigurationHelper.GetAppSettings<bool>(TEST_MODE) };
        }

        public UiSettingsResponse GetUiSettings(UiSettingsRequest request)
        {
            return UiSettings.GetUiSettings();
        }

        /// <summary>
        /// The user mode and every feature the client names with whether it is purchased; a feature
        /// the licence does not name is not purchased.
        /// </summary>
        public UserModeResponse GetUserPermissions(UserModeRequest request)
        {
            var permissions = Enum.GetValues<PermissionForFeatureDto>().ToDictionary(dto => dto, _ => false);
            foreach (var permission in PermissionManagement.GetUserPermissions())
            {
                // Keys are matched by enum name. A licence key with no PermissionForFeatureDto
                // member of the same name is dropped, and a DTO member with no licence entry keeps
                // false.
                if (Enum.TryParse(permission.Key.ToString(), out PermissionForFeatureDto dto))
                    permissions[dto] = permission.Value;
            }

            return new UserModeResponse
            {
                UserMode = (UserModeDto)PermissionManagement.GetUserMode(),
                Permissions = permissions,
                ExpirationDate = PermissionManagement.GetExpirationDate()
            };
        }

        /// <summary>
        /// Adds the nations of an ISUCalcFS master data file and updates those already stored.
        /// </summary>
        public Response ImportFromMasterData(ImportFromXmlRequest request)
        {
            try
            {
                // Entries without a NOC code are dropped before any session opens. An existing
                // nation keeps its code and takes only LongName and SortCode from the file.
                var nations = NationImporter.Import(request.ImportXml).Where(nation => !string.IsNullOrEmpty(nation.NocCode)).ToList();
                using var session = SessionManager.GetSession();
                using var transaction = session.BeginTransaction();
                foreach (var dto in nations)
                {
                    var nation = session.Get<Nation>(dto.NocCode) ?? new Nation { NocCode = dto.NocCode };
                    nation.LongName = dto.LongName;
                    nation.SortCode = dto.SortCode;
                    session.SaveOrUpdate(nation);
                }
                transaction.Commit();
                return new Response();
            }
            catch (System.Xml.XmlException ex)
            {
                // Only an XmlException becomes an error response; any other exception propagates
                // to the caller after the using blocks have rolled back the uncommitted
                // transaction.
                return new Response { HasErrors = true, ErrorMessage = ex.Message };
            }
        }

        public ImportScaleOfValuesResponse ImportScaleOfValuesFromPdf(ImportFromPdfRequest request)
        {
            // The PDF path has no exception handling, unlike the XML import. Both parse against
            // CurrentSeason and store through StoreImportedElements.
            return StoreImportedElements(PdfImporter.ParseContent(request.PdfInput, CurrentSeason));
        }

        public ImportScaleOfValuesResponse ImportScaleOfValuesFromXml(ImportFromXmlRequest request)
        {
            try
            {
                return StoreImportedElements(XmlImporter.ParseContent(request.ImportXml, CurrentSeason));
            }
            catch (System.Xml.XmlException ex)
            {
                return new ImportScaleOfValuesResponse { HasErrors = true, ErrorMessage = ex.Message };
            }
        }

        public DrawSettingsResponse SaveDrawSettings(DrawSettingsRequest request)
        {
            return DrawSettings.SaveDrawSettings(request);
        }

        public SaveElementResponse SaveElement(SaveElementRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // Id 0 means a new element; a nonzero id that is not stored also falls through to the
            // create branch.
            var stored = request.Element.Id != 0 ? session.Get<Element>(request.Element.Id) : null;
            Element element;
            if (stored != null)
            {
                // Mapping onto the stored object with both runtime types makes AutoMapper use the
                // map for the stored subtype, and the element keeps its identity.
                element = (Element)Mapper.Map(request.Element, stored, typeof(ElementDto), stored.GetType());
            }
            else
            {
                element = Mapper.Map<Element>(request.Element);
                // Only a new element takes its group from the DTO here, converted by name.
                element.Group = ToElementGroup(request.Element.Group);
            }
            session.SaveOrUpdate(element);
            transaction.Commit();
            return new SaveElementResponse { Saved = Mapper.Map<ElementDto>(element) };
        }

        public SaveNationResponse SaveNation(SaveNationRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // Add-or-update keyed by NOC code, the same rule the master-data import uses.
            var nation = session.Get<Nation>(request.Nation.NocCode) ?? new Nation { NocCode = request.Nation.NocCode };
            nation.LongName = request.Nation.LongName;
            nation.SortCode = request.Nation.SortCode;
            session.SaveOrUpdate(nation);
            transaction.Commit();
            return new SaveNationResponse { SavedNation = ToDto(nation) };
        }

        public UiSettingsResponse SaveUiSettings(UiSettingsRequest request)
        {
            return UiSettings.SaveUiSettings(request);
        }

        /// <summary>
        /// Stores the flag, tells the backend's modules and then every connected client.
        /// </summary>
        public TestModeResponse SetTestMode(TestModeRequest request)
        {
            // The order is: store the flag, tell the modules in process through the event
            // aggregator, then broadcast. The null check skips the broadcast when no client proxy
            // has been set.
            ConfigurationHelper.ChangeAppSettings(TEST_MODE, request.IsTestMode.ToString());
            ConfigurationHelper.Save();
            var status = new TestModeStatus { IsTestMode = request.IsTestMode };
            EventAggregator.GetEvent<TestModeChanged>().Publish(status);
            Clients?.All.SendAsync(nameof(ISettingsClient.SetTestMode), status);
            return new TestModeResponse { IsTestMode = request.IsTestMode };
        }

        /// <summary>
        /// Asks the connection handling of the running segment to send every connection state
        /// again; without that part installed there is nothing to send.
        /// </summary>
        public Response UpdateAllConnectionStatus(Request request)
        {
            // The function is invoked only now, so the connection handling is resolved at call
            // time; a null function means nothing is sent.
            ConnectionHandling?.Invoke().UpdateAllConnectionStatus();
            return new Response();
        }

        #endregion

        #region ILegacySetting Members

        public bool UseLegacyMode()
        {
            // Read from the app settings on every call rather than cached here.
            return ConfigurationHelper.GetAppSettings<bool>(LEGACY_MODE);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used by GetElementScaleOfValue to recalculate an element according to its kind.
        /// </summary>
        public Importer.IScaleOfValueCalc ScaleOfValueCalc { get; set; }

        /// <summary>
        /// The newest season the program knows.
        /// </summary>
        private static Season CurrentSeason => Enum.GetValues<Season>().Max();

        private static string Describe(Type enumType, string name)
        {
            // GetField finds the enum member's public static field by name; without a Description
            // attribute the name itself is returned.
            var attribute = enumType.GetField(name)?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
                .OfType<System.ComponentModel.DescriptionAttribute>().FirstOrDefault();
            return attribute?.Description ?? name;
        }

        /// <summary>
        /// Elements of any group that shares a flag with the given one; None gives every element.
        /// </summary>
        private static List<Element> LoadElements(NHibernate.ISession session, ElementGroup group)
        {
            // All elements are loaded and then filtered in memory. An element matches when any of
            // its group flags is also set in the requested group, so a group made of two flags
            // returns elements of either.
            var elements = session.Query<Element>().ToList();
            return group == ElementGroup.None ? elements : elements.Where(element => (element.Group & group) != 0).ToList();
        }

        private ImportScaleOfValuesResponse StoreImportedElements(IList<Element> imported)
        {
            // Every imported element ends in exactly one branch, so Added plus Updated equals
            // Count when the import commits.
            var response = new ImportScaleOfValuesResponse { Count = imported.Count };
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // The stored list is read once before the loop, so elements saved during this import
            // are not matched: two imported elements with the same type, group and abbreviation
            // are both added.
            var stored = session.Query<Element>().ToList();
            foreach (var element in imported)
            {
                // The scales are resolved first, so the element refers to persisted shared rows
                // whether it is added or mapped onto a stored one.
                element.GoePlus = StoredOrSaved(session, element.GoePlus);
                element.GoeMinus = StoredOrSaved(session, element.GoeMinus);
                // An element counts as already stored when its runtime type, group and
                // abbreviation all match.
                var existing = stored.FirstOrDefault(e => e.GetType() == element.GetType() && e.Group == element.Group && e.Abbreviation == element.Abbreviation);
                if (existing == null)
                {
                    session.Save(element);
                    response.Added++;
                }
                else
                {
                    // The stored element keeps its identity and takes the imported values; the
                    // imported object itself is not saved.
                    Mapper.Map(element, existing, element.GetType(), existing.GetType());
                    session.Update(existing);
                    response.Updated++;
                }
            }
            transaction.Commit();
            return response;
        }

        /// <summary>
        /// Grade-of-execution scales are shared rows, unique on their five values (minus steps are
        /// stored positive, so an element's plus and minus scale are often equal): an equal stored
        /// row is reused, as MelbeVex.RestApi's LanrotroElementsHub does, and a new one is saved and
        /// flushed so that the next query finds it.
        /// </summary>
        private static ScaleOfValueGradeOfExecution StoredOrSaved(NHibernate.ISession session, ScaleOfValueGradeOfExecution goe)
        {
            // SingleOrDefault throws if two equal rows exist, so the uniqueness of these rows must
            // hold.
            var stored = session.Query<ScaleOfValueGradeOfExecution>()
                .SingleOrDefault(row => row.One == goe.One && row.Two == goe.Two && row.Three == goe.Three && row.Four == goe.Four && row.Five == goe.Five);
            if (stored != null)
                return stored;
            session.Save(goe);
            session.Flush();
            return goe;
        }

        private static NationDto ToDto(Nation nation)
        {
            return new NationDto { NocCode = nation.NocCode, LongName = nation.LongName, SortCode = nation.SortCode };
        }

        private static ElementGroup ToElementGroup(ElementGroupDto group)
        {
            // Groups convert by name. A DTO with no ElementGroup of that name becomes None, which
            // LoadElements turns into every element for both GetElements and the checksum.
            return Enum.TryParse(group.ToString(), out ElementGroup elementGroup) ? elementGroup : ElementGroup.None;
        }

        #endregion
    }
}
