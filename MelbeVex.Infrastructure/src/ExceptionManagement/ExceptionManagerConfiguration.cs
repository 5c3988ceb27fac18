/*
 * Builds one Enterprise Library exception policy named ExceptionShielding, which turns server
 * exceptions into client-facing error codes, and installs it as the process-wide exception
 * manager. Each mapped type gets an entry whose handler swaps the exception for a SignalR
 * HubException whose message is the code. For example, SaveSegmentException becomes a HubException
 * with message E0010, and that new exception is thrown. FormatException is handled differently:
 * its handler replaces it with a plain Exception carrying a fixed message, and its post-handling
 * action tells the caller to rethrow.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Exception;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace MelbeVex.Infrastructure.ExceptionManagement
{
    public class ExceptionManagerConfiguration
    {
        public static ExceptionManager CreateExceptionManager()
        {
            var policyDefinitionList = new List<ExceptionPolicyDefinition>();
            // Enterprise Library chooses the entry whose type is closest in the thrown exception's
            // inheritance chain. System.Exception (E0000) therefore catches every type not listed,
            // while FormatException and each listed type keep their own entry. Each type can
            // appear only once in this list.
            var entries = new List<ExceptionPolicyEntry>
                          {
                              new ExceptionPolicyEntry(typeof (System.FormatException), PostHandlingAction.NotifyRethrow,
                                                       new IExceptionHandler[]
                                                       {
                                                           new ReplaceHandler(
                                                               "Application error will be ignored and processing will continue.",
                                                               typeof (System.Exception))
                                                       }),
                              MapExceptionErrorCode<System.Exception>("E0000"),
                              MapExceptionErrorCode<AddPersonToCoupleCategoryException>("E0001"),
                              MapExceptionErrorCode<CompetitorResultAlreadyLocked>("E0002"),
                              MapExceptionErrorCode<NHibernate.ObjectNotFoundException>("E0003"),
                              MapExceptionErrorCode<EntryWithdrawnCanNotBeSetException>("E0004"),
                              MapExceptionErrorCode<NHibernate.Exceptions.ConstraintViolationException>("E0005"),
                              MapExceptionErrorCode<EntryCanNotBeDeletedException>("E0006"),
                              MapExceptionErrorCode<PrintPathException>("E0007"),
                              MapExceptionErrorCode<PrinterNotFoundException>("E0008"),
                              MapExceptionErrorCode<ListToolStarterWatcherException>("E0009"),
                              MapExceptionErrorCode<SaveSegmentException>("E0010"),
                              MapExceptionErrorCode<EntryDoesNotMatchException>("E0011"),
                              MapExceptionErrorCode<EntryParticipationDoesNotMatch>("E0012"),
                              MapExceptionErrorCode<SaveCoupleMissingManOrWomanOrBothException>("E0013"),
                              MapExceptionErrorCode<SaveCoupleContainOnlyOneManAndOneWomanException>("E0014"),
                              MapExceptionErrorCode<SaveCoupleSamePersonInBothRolesException>("E0024"),
                              MapExceptionErrorCode<StartListWithSameNumbers>("E0015"),
                              MapExceptionErrorCode<DtConfigNonTeamCompetitionException>("E0016"),
                              MapExceptionErrorCode<DtConfigException>("E0017"),
                              MapExceptionErrorCode<PrintSystemVariableException>("E0018"),
                              MapExceptionErrorCode<SegmentNotFoundException>("E0019"),
                              MapExceptionErrorCode<CompetitorResultNotFoundException>("E0020"),
                              MapExceptionErrorCode<SaveCategoryException>("E0021"),
                              MapExceptionErrorCode<ListToolStarterException>("E0022"),
                              MapExceptionErrorCode<SkatingArchiveException>("E0023")
                          };
            // Callers must pass this exact policy name when handling exceptions, or no entry
            // applies.
            policyDefinitionList.Add(new ExceptionPolicyDefinition("ExceptionShielding", entries));


            var manager = new ExceptionManager(policyDefinitionList);
            // With true, a second call throws because a manager is already set, so this method
            // should run once per process.
            ExceptionPolicy.SetExceptionManager(manager, true);
            return manager;
        }

        /// <summary>
        /// Builds one policy entry that maps exception type T to the given error code.
        /// </summary>
        private static ExceptionPolicyEntry MapExceptionErrorCode<T>(string errorCode)
        {
            // ThrowNewException makes the caller throw the handler's HubException in place of the
            // original exception.
            return new ExceptionPolicyEntry(typeof (T), PostHandlingAction.ThrowNewException,
                                            new IExceptionHandler[]
                                            {
                                                new HubExceptionResolver(errorCode)
                                            });
        }
    }
}
