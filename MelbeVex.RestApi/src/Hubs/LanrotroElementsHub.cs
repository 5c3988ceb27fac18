/*
 * Downloads the competition element list from a remote API and replaces the locally stored
 * elements with it. GetElements sends an authenticated GET, deserializes the JSON into element
 * DTOs and, when the list is not empty, passes it to SaveElementsToDatabaseAsync. That method
 * deletes every stored Element and recreates rows from the DTOs inside one NHibernate transaction.
 * Each DTO is mapped to an ImportElement, converted by XmlImporter and saved through
 * SaveToDataBaseAsync, which first points the element's two grade-of-execution scales at shared
 * rows via AddGoesToDataBase. After the session closes, Init is called on the element cache, and
 * per-element outcomes go back into the response as a save result.
 */
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;
using Newtonsoft.Json;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.RestApi.Helpers;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EnumUtils = MelbeVex.Infrastructure.DomainModel.Competition.EnumUtils;
using Element = MelbeVex.Infrastructure.DomainModel.Performance.Element;
using ElementGroup = MelbeVex.Infrastructure.BasicComponents.ElementGroup;
using ElementIceDance = MelbeVex.Infrastructure.DomainModel.Performance.ElementIceDance;
using ElementSinglePair = MelbeVex.Infrastructure.DomainModel.Performance.ElementSinglePair;
using ElementSoloIceDance = MelbeVex.Infrastructure.DomainModel.Performance.ElementSoloIceDance;
using ElementSynchronizedSkating = MelbeVex.Infrastructure.DomainModel.Performance.ElementSynchronizedSkating;
using ScaleOfValueGradeOfExecution = MelbeVex.Infrastructure.DomainModel.Performance.ScaleOfValueGradeOfExecution;

namespace MelbeVex.RestApi.Hubs
{
    public class LanrotroElementsHub : LanrotroBaseHub
    {
        public LanrotroElementsHub(IConfigurationHelper configurationHelper) : base(configurationHelper) { }

        /// <summary>
        /// Settable property that the save path dereferences after the transaction, so it must be
        /// assigned before GetElements receives a non-empty list.
        /// </summary>
        public IElementCache ElementCache { get; set; }

        /// <summary>
        /// Settable property used for season lookup and DTO conversion, so it must be assigned
        /// before any non-empty list is saved.
        /// </summary>
        public IXmlImporter XmlImporter { get; set; }


        /// <summary>
        /// Any exception is turned into Success=false with the exception message instead of
        /// propagating. This includes a non-success HTTP status raised by EnsureSuccessStatusCode
        /// and a JSON parse failure.
        /// </summary>
        public async Task<GetElementsResponse> GetElements()
        {
            var response = new GetElementsResponse();
            try
            {
                var request = await CreateAuthenticatedRequestAsync(HttpMethod.Get, "/api/competition/elements");
                var httpResponse = await HttpClient.SendAsync(request);
                // The compatibility warning is applied before the status check, so it reaches the
                // response even when the call then fails.
                ApplyApiCompatibilityWarning(response, httpResponse);
                httpResponse.EnsureSuccessStatusCode();
                var jsonResponse = await httpResponse.Content.ReadAsStringAsync();                
                // A JSON body of null yields an empty list rather than null.
                var elements = JsonConvert.DeserializeObject<List<LanrotroElementDto>>(jsonResponse) ?? new List<LanrotroElementDto>();

                // An empty list skips the save entirely, so the stored elements are kept rather
                // than wiped by the delete-all in SaveElementsToDatabaseAsync.
                if (elements.Count != 0)
                {
                    var saveResult = await SaveElementsToDatabaseAsync(elements);
                    ApplySaveResult(response, saveResult);
                }

                // The elements are returned even when some or all of them failed to save; those
                // failures are reported only through ApplySaveResult.
                response.Elements = elements.Cast<dynamic>().ToList();
                return response;
            }
            catch (System.Exception ex)
            {
                response.Success = false;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Points the element's plus and minus scales at existing ScaleOfValueGradeOfExecution rows
        /// with the same five values, and saves a scale as a new row only when no match exists, so
        /// identical scales are stored once and shared. For example, every non-custom element
        /// carries an all-MaxValue plus scale: the first one is saved and later ones reuse that
        /// row.
        /// </summary>
        private static async Task AddGoesToDataBase(Element element, ISession session)
        {
            var goePlusOne = element.GoePlus.One;
            var goePlusTwo = element.GoePlus.Two;
            var goePlusThree = element.GoePlus.Three;
            var goePlusFour = element.GoePlus.Four;
            var goePlusFive = element.GoePlus.Five;
            var goePlus = session.QueryOver<ScaleOfValueGradeOfExecution>()
                .Where(execution => execution.One == goePlusOne && execution.Two == goePlusTwo &&
                    execution.Three == goePlusThree && execution.Four == goePlusFour && execution.Five == goePlusFive)
                    .SingleOrDefault<ScaleOfValueGradeOfExecution>();

            if (goePlus != null)
            {
                element.GoePlus = goePlus;
            }
            else
            {
                await session.SaveOrUpdateAsync(element.GoePlus);                
            }
            // Flushing writes a newly saved plus scale before the minus lookup runs, so a minus
            // scale with the same five values can match it instead of being saved a second time.
            await session.FlushAsync();

            var goeMinusOne = element.GoeMinus.One;
            var goeMinusTwo = element.GoeMinus.Two;
            var goeMinusThree = element.GoeMinus.Three;
            var goeMinusFour = element.GoeMinus.Four;
            var goeMinusFive = element.GoeMinus.Five;
            var goeMinus = session.QueryOver<ScaleOfValueGradeOfExecution>()
                .Where(execution => execution.One == goeMinusOne && execution.Two == goeMinusTwo &&
                    execution.Three == goeMinusThree && execution.Four == goeMinusFour && execution.Five == goeMinusFive)
                    .SingleOrDefault<ScaleOfValueGradeOfExecution>();

            if (goeMinus != null)
            {
                element.GoeMinus = goeMinus;
            }
            else
            {
                // The minus scale is not flushed here; it is written by a later flush or by the
                // commit.
                await session.SaveOrUpdateAsync(element.GoeMinus);              
            }
        }

        /// <summary>
        /// Keeps only the first four characters of the parsed version as the key for the element
        /// list season; a null or shorter version falls back to an empty key.
        /// </summary>
        private Season GetSeason(string elmVersion)
        {
            var version = XmlImporter.ParseVersion(elmVersion);
            return EnumUtils.GetElementListVersion(version?.Length >= 4 ? version.Substring(0, 4) : string.Empty);           
        }

        /// <summary>
        /// Converts an element group string to the domain ElementGroup enum.
        /// </summary>
        private static ElementGroup ParseElementGroup(string legacyGroup)
        {
            // Parsing is case-sensitive, and because Enum.TryParse also accepts numeric strings, a
            // string such as "3" parses even without a named member of that value. A failed parse
            // and an explicit None both return None.
            if (Enum.TryParse<ElementGroup>(legacyGroup, ignoreCase: false, out var parsed) && parsed != ElementGroup.None)
                return parsed;
            return ElementGroup.None;
        }

        /// <summary>
        /// Replaces all stored elements with the given DTOs in one transaction and reports counts,
        /// warnings and per-element errors. A null or empty list returns an empty result without
        /// touching the database.
        /// </summary>
        private async Task<LanrotroResponseSaveResult> SaveElementsToDatabaseAsync(List<LanrotroElementDto> elements)
        {
            var result = new LanrotroResponseSaveResult { EntityType = "Elements" };

            if (elements == null || !elements.Any())
                return result;

            try
            {
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    try
                    {
                        // Delete all existing elements
                        var elementsToBeDeleted = session.QueryOver<Element>().List<Element>();
                        // The deletes run inside the transaction, so a rollback below restores the
                        // previous elements.
                        foreach (var element in elementsToBeDeleted)
                        {
                            await session.DeleteAsync(element);
                        }

                        // Maps the Group_Abbreviation key to the element saved earlier in this
                        // batch, so a later DTO with the same group and abbreviation updates that
                        // element instead of inserting a second one.
                        var temp = new Dictionary<string, Element>();
                        int processedSuccessfully = 0;

                        foreach (var dto in elements)
                        {
                            var legacyGroup = dto.Group;
                            // This label is used only in warnings; it falls back to the Id and
                            // then to the literal "unknown".
                            var elementLabel = !string.IsNullOrWhiteSpace(dto.ShortName) ? dto.ShortName : (dto.Id ?? "unknown");
                            bool useCustom;
                            decimal baseValue;
                            decimal baseValueCalc;

                            // There are three cases. A custom DTO with a BaseValue ignores
                            // CustomValues. A custom DTO without one takes its base value and both
                            // scales from CustomValues. A non-custom DTO uses BaseValue, or 0 with
                            // a warning.
                            if (dto.IsCustom)
                            {
                                if (dto.BaseValue.HasValue)
                                {
                                    useCustom = false;
                                    baseValue = dto.BaseValue!.Value;
                                    baseValueCalc = dto.CalcBaseValue ?? 0;
                                }
                                else                                {
                                    // CustomValues is read at indices 0-4 for the minus scale, 5
                                    // for the base value and 6-10 for the plus scale, always as
                                    // absolute values. For example, [-5,-4,-3,-2,-1,10,1,2,3,4,5]
                                    // gives minus Five..One = 5..1, base 10 and plus One..Five =
                                    // 1..5.
                                    useCustom = dto.CustomValues != null && dto.CustomValues.Length > 0;
                                    baseValue = useCustom ? Math.Abs(dto.CustomValues[5]) : 0;
                                    baseValueCalc = 0;
                                    if (!useCustom)
                                        result.Warnings.Add($"Element '{elementLabel}': IsCustom=true and CustomValues is empty.");
                                }
                            }
                            else
                            {
                                useCustom = false;
                                if (!dto.BaseValue.HasValue)
                                    result.Warnings.Add($"Element '{elementLabel}': IsCustom=false and BaseValue is null; using BaseValue 0.");
                                baseValue = dto.BaseValue ?? 0;
                                baseValueCalc = dto.CalcBaseValue ?? 0;
                            }

                            // Without custom values, the scales are filled with decimal.MinValue
                            // and decimal.MaxValue, which AddGoesToDataBase resolves to one shared
                            // row each. Type takes RegularType's name, else SynchronizedType's,
                            // else null. Exceptions while building or converting this object occur
                            // outside the per-element try below, so they roll back the whole
                            // batch.
                            var ice = new ImportElement
                            {
                                Group = ParseElementGroup(legacyGroup),
                                Abbreviation = dto.ShortName,
                                BaseValue = baseValue,
                                BaseValueCalc = baseValueCalc,
                                Name = dto.Name,
                                GoeMinus = new ScaleOfValueGradeOfExecution
                                {
                                    Five = useCustom ? Math.Abs(dto.CustomValues![0]) : decimal.MinValue,
                                    Four = useCustom ? Math.Abs(dto.CustomValues![1]) : decimal.MinValue,
                                    Three = useCustom ? Math.Abs(dto.CustomValues![2]) : decimal.MinValue,
                                    Two = useCustom ? Math.Abs(dto.CustomValues![3]) : decimal.MinValue,
                                    One = useCustom ? Math.Abs(dto.CustomValues![4]) : decimal.MinValue
                                },
                                GoePlus = new ScaleOfValueGradeOfExecution
                                {
                                    One = useCustom ? Math.Abs(dto.CustomValues![6]) : decimal.MaxValue,
                                    Two = useCustom ? Math.Abs(dto.CustomValues![7]) : decimal.MaxValue,
                                    Three = useCustom ? Math.Abs(dto.CustomValues![8]) : decimal.MaxValue,
                                    Four = useCustom ? Math.Abs(dto.CustomValues![9]) : decimal.MaxValue,
                                    Five = useCustom ? Math.Abs(dto.CustomValues![10]) : decimal.MaxValue
                                },
                                SortCode = dto.SortString,
                                UseAsCustom = dto.IsCustom,
                                Type = dto.RegularType != null ? dto.RegularType.Value.ToString() : (dto.SynchronizedType?.ToString() ?? null)
                            };
                            // A null list of difficulty combinations adds none.
                            foreach (var combination in dto.SynchronizedDifficultyCombinations ?? Array.Empty<string>())
                            {
                                var difficultyCombination = new MelbeVex.Infrastructure.DomainModel.Performance.DifficultyCombination()
                                {
                                    Name = combination,
                                };
                                ice.DifficultyCombinations.Add(difficultyCombination);
                            }

                            var season = GetSeason(string.Empty);
                            var element = XmlImporter.ConvertToElement(ice, season, true);

                            // A null result from ConvertToElement is recorded as a failure under
                            // the DTO's ShortName, and nothing is saved for that DTO.
                            if (element != null)
                            {
                                // The key combines group and abbreviation, so the same
                                // abbreviation in two different groups yields two separate
                                // elements.
                                var testName = element.Group.ToString() + "_" + element.Abbreviation;
                                try
                                {
                                    if (temp.TryGetValue(testName, out var dbElement))
                                    {
                                        // Update the existing element
                                        dbElement.BaseValue = element.BaseValue;
                                        // Name is not among the copied fields, so the earlier
                                        // DTO's name is kept.
                                        dbElement.BaseValueCalc = element.BaseValueCalc;
                                        dbElement.SortCode = element.SortCode;
                                        dbElement.Group = element.Group;
                                        // The later DTO's scales are resolved to shared rows first
                                        // and then referenced, so rows used by other elements are
                                        // never edited.
                                        await AddGoesToDataBase(element, session);
                                        dbElement.GoePlus = element.GoePlus;
                                        dbElement.GoeMinus = element.GoeMinus;
                                        dbElement.AdditionalNames.Clear();
                                        foreach (var additionalName in element.AdditionalNames)
                                        {
                                            dbElement.AdditionalNames.Add(additionalName);
                                        }

                                        // The element type is recomputed from the later DTO for
                                        // each subclass. For synchronized skating, the difficulty
                                        // combinations are also rebuilt with their back-reference
                                        // set to the stored element.
                                        switch (dbElement)
                                        {
                                            case ElementSinglePair p:
                                                p.Type = XmlImporter.GetElementType(ice, ice.UseAsCustom);
                                                break;
                                            case ElementIceDance iceDance:
                                                iceDance.Type = XmlImporter.GetElementType(ice, ice.UseAsCustom);
                                                break;
                                            case ElementSoloIceDance soloIceDance:
                                                soloIceDance.Type = XmlImporter.GetElementType(ice, ice.UseAsCustom);
                                                break;
                                            case ElementSynchronizedSkating synchronizedSkating:
                                                synchronizedSkating.Type = XmlImporter.GetSynchronizedElementType(ice, ice.UseAsCustom);
                                                synchronizedSkating.DifficultyCombinations.Clear();
                                                foreach (var difficultyCombination in ice.DifficultyCombinations)
                                                {
                                                    synchronizedSkating.DifficultyCombinations.Add(new MelbeVex.Infrastructure.DomainModel.Performance.DifficultyCombination()
                                                    {
                                                        ElementSynchronizedSkating = synchronizedSkating,
                                                        Name = difficultyCombination.Name
                                                    });
                                                }
                                                break;
                                        }

                                        // Saving again re-runs the scale lookup, which now finds
                                        // the shared rows just assigned.
                                        await SaveToDataBaseAsync(dbElement, session);
                                    }
                                    else
                                    {
                                        await SaveToDataBaseAsync(element, session);
                                        // Only a successfully saved element becomes the map entry
                                        // for later duplicates.
                                        temp[testName] = element;
                                    }
                                    // Counts both inserts and duplicate updates.
                                    processedSuccessfully++;
                                }
                                catch (Exception ex)
                                {
                                    // A failure here counts against this DTO only; the loop
                                    // continues, and the rest of the batch can still commit.
                                    result.EntityErrors[dto.ShortName] = "Save exception group code: " + dto.Group + ", message: " + ex.Message;
                                    result.FailureCount++;
                                }
                            }
                            else
                            {
                                result.EntityErrors[dto.ShortName] = "Unknown element group code: " + dto.Group;
                                result.FailureCount++;
                            }
                        }

                        // SuccessCount is assigned only after a successful commit, so a rollback
                        // leaves it unset.
                        await tx.CommitAsync();
                        result.SuccessCount = processedSuccessfully;
                    }
                    catch (Exception ex)
                    {
                        // A rollback undoes every delete and save in the batch, and one extra
                        // failure is counted on top of any per-element failures.
                        await tx.RollbackAsync();
                        result.FailureCount++;
                        result.EntityErrors["Unknown"] = "Database error: " + ex.Message;
                    }
                }
                // Runs after the session is disposed, following either a commit or a rollback that
                // did not itself throw, because the inner catch does not rethrow.
                ElementCache.Init();
            }
            catch (Exception ex)
            {
                // Reached when the session or transaction cannot be opened, when a rollback
                // throws, or when cache initialization throws; no failure is counted here.
                result.EntityErrors["_GeneralError"] = "Unexpected error in SaveElementsToDatabaseAsync: " + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Resolves the scales to shared rows first, so the element references persisted scale rows
        /// when it is saved.
        /// </summary>
        private static async Task SaveToDataBaseAsync(Element element, ISession session)
        {
            await AddGoesToDataBase(element, session);
            await session.SaveOrUpdateAsync(element);
        }
    }
}
