/*
 * Runs PowerShell scripts and commands through one PowerShell instance that is created on first
 * use and shared by every caller behind a single lock. Each run method holds the lock while it
 * makes sure the instance exists, clears the output streams and commands left by the previous run,
 * adds the command with its positional arguments or named parameters, invokes it and logs each
 * record in the error stream. An exception during invocation is logged and becomes an empty
 * result. The script-path methods first check that the file exists, and they log a missing file or
 * empty output before returning an empty result. GetPSObjProperty and the single- and multi-result
 * helpers turn returned objects into the string value of one named property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Microsoft.PowerShell;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.Monitoring.Plugins
{
    /// <summary>
    /// Runs PowerShell scripts and commands on a shared PowerShell instance.
    /// </summary>
    public static class PowerShellExecutor
    {
        #region attributes

        /// <summary>
        /// Guards _powerShell and _initialized. Every run method holds it from Initialize through
        /// the error-stream scan, so one script runs at a time and the streams that are read belong
        /// to that run.
        /// </summary>
        private static readonly object _psLock             = new object();

        /// <summary>
        /// Created once by Initialize and reused by every call. Its command list and streams are
        /// reset at the start of each run instead of building a new instance.
        /// </summary>
        private static PowerShell _powerShell;
        /// <summary>
        /// Set only after _powerShell is assigned, so if creation throws, this stays false and the
        /// next call tries again.
        /// </summary>
        private static bool       _initialized;

        #endregion

        #region public static methods

        /// <summary>
        /// Executes a file and loads the response
        /// </summary>
        /// <returns>Returns the value of the requested property from the first result</returns>
        public static string ExecutePowerShellScriptSingleResult(ILoggingManager loggingManager, string scriptPath, string property)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
            // ExecutePowerShellScript returns an empty array or list rather than null on every
            // failure path it has, so the count checks and indexing below need no null test.
            IReadOnlyList<string> result = ExecutePowerShellScript(loggingManager, scriptPath, property);

            // The count covers only objects whose property was present and non-null. For example,
            // three usable objects give one warning and the first value.
            if (result.Count > 1)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Warn("{0} script returned more than one result. Using only the first one.", scriptPath);
            }

            if (result.Count > 0)
            {
                return result[0];
            }
            // Reached for a missing script, an exception, no output, or objects that all lack the
            // property. Callers cannot tell these cases from a real empty value.
            return string.Empty;

        }

        /// <summary>
        /// Executes a file and loads the response
        /// </summary>
        /// <returns>Returns the values of the requested property from all results</returns>
        public static IReadOnlyList<string> ExecutePowerShellScript(ILoggingManager loggingManager, string scriptPath, string property)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            // Running the StartuptScript via PowerShell
            if(!File.Exists(scriptPath))
            {
                // The file check happens outside the lock, so a missing script never waits on the
                // shared instance. It returns an empty array instead of throwing.
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("PowerShell script does not exists: {0}", scriptPath);
                return new string[0];
            }

            System.Collections.ObjectModel.Collection<PSObject> psObjCollection;

            lock (_psLock)
            {
                Initialize();
                // Clearing first means the error loop below sees only records from this run, not
                // records from whichever call used the shared instance before.
                _powerShell.Streams.ClearStreams();
                // Commands build up on the instance, so without this the previous call's command
                // would run again ahead of this one.
                _powerShell.Commands.Clear();
                _powerShell.Commands.AddCommand(scriptPath);

                try
                {
                    // Non-terminating errors do not throw. They land in Streams.Error and are only
                    // logged, so any output produced is still returned.
                    psObjCollection = _powerShell.Invoke();

                    foreach (ErrorRecord psError in _powerShell.Streams.Error)
                    {
                        loggingManager.StdkFrameworkLoggingApplicationHandler.Error(psError.Exception.Message);
                    }
                }
                catch (Exception ex)
                {
                    // if any errors occur, log those and skip this script.
                    loggingManager.StdkFrameworkLoggingApplicationHandler.Error(ex);

                    return new string[0];
                }
            }

            if (psObjCollection == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("{0} returned null", scriptPath);
                return new string[0];
            }

            // No output objects is treated as a warning rather than an error.
            if (psObjCollection.Count == 0)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Warn("{0} did not return any result.", scriptPath, psObjCollection.Count);
                return new string[0];
            }

            // fetching the requested property in the script return
            var res = new List<string>();

            foreach (PSObject psobj in psObjCollection)
            {
                // A name that is not present yields null here rather than an exception, so each
                // object is checked on its own.
                PSPropertyInfo value = psobj.Properties[property];
                if (value == null)
                {
                    loggingManager.StdkFrameworkLoggingApplicationHandler.Error("{0} result does not contain the expected property '{1}'", scriptPath, property);
                    // Objects without the property are skipped, so the list can be shorter than
                    // the output. For example, three objects where one lacks the property yield
                    // two strings.
                    continue;
                }

                if (value.Value == null)
                {
                    loggingManager.StdkFrameworkLoggingApplicationHandler.Error("{0} result, property {1} is null", scriptPath, property);
                    continue;
                }
                // Whatever type the property holds is turned into text with ToString.
                res.Add(value.Value.ToString());
            }

            return res;
        }
        /// <summary>
        /// Runs an existing script file with positional arguments through ExecutePowerShellCommand,
        /// adding the file check and the empty-output warning.
        /// </summary>
        [CLSCompliant(false)]
        public static IEnumerable<PSObject> ExecutePowerShellScriptArgs(ILoggingManager loggingManager, string scriptPath, params string[] arguments)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            // Running the StartuptScript via PowerShell
            if(!File.Exists(scriptPath))
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("PowerShell script does not exists: {0}", scriptPath);
                return Enumerable.Empty<PSObject>();
            }

            // The script path is passed as the command name, so the same locking and error logging
            // apply.
            IEnumerable<PSObject> psObjCollection = ExecutePowerShellCommand(loggingManager, scriptPath, arguments);

            if (psObjCollection == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("{0} returned null", scriptPath);
                return Enumerable.Empty<PSObject>();
            }

            // The value here is a collection returned by Invoke or an empty sequence, so Any()
            // does not run the script again.
            if (psObjCollection.Any() == false)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Warn("{0} did not return any result.", scriptPath);
                return Enumerable.Empty<PSObject>();
            }

            return psObjCollection;
        }

        /// <summary>
        /// Runs a command name or script path with positional string arguments. It checks for no
        /// file, and it returns output without logging empty results.
        /// </summary>
        [CLSCompliant(false)]
        public static IEnumerable<PSObject> ExecutePowerShellCommand(ILoggingManager loggingManager, string command, params string[] arguments)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            System.Collections.ObjectModel.Collection<PSObject> psObjCollection;

            lock (_psLock)
            {
                Initialize();
                _powerShell.Streams.ClearStreams();
                _powerShell.Commands.Clear();
                _powerShell.Commands.AddCommand(command);
                foreach (var argument in arguments)
                {
                    // Each argument is appended as a positional argument to the command just
                    // added, in array order.
                    _powerShell.AddArgument(argument);
                }

                try
                {
                    psObjCollection = _powerShell.Invoke();

                    foreach (ErrorRecord psError in _powerShell.Streams.Error)
                    {
                        loggingManager.StdkFrameworkLoggingApplicationHandler.Error(psError.Exception.Message);
                    }
                }
                catch (Exception ex)
                {
                    // if any errors occur, log those and skip this script.
                    loggingManager.StdkFrameworkLoggingApplicationHandler.Error(ex);

                    return Enumerable.Empty<PSObject>();
                }

            }

            return psObjCollection;
        }

        /// <summary>
        /// Follows the same steps as ExecutePowerShellCommand but takes a logger directly and
        /// rejects a blank command up front. Error-stream records are logged at Info level,
        /// prefixed with the command, so they do not show up as errors.
        /// </summary>
        [CLSCompliant(false)]
        public static IEnumerable<PSObject> ExecutePowerShellCommandNoStdErr(ILoggingApplicationHandler logger, string command, params string[] arguments)
        {
            Guard.ArgumentNotNull(logger, nameof(logger));
            Guard.ArgumentNotNullOrWhiteSpace(command, nameof(command));

            System.Collections.ObjectModel.Collection<PSObject> psObjCollection;

            lock (_psLock)
            {
                Initialize();
                _powerShell.Streams.ClearStreams();
                _powerShell.Commands.Clear();
                _powerShell.Commands.AddCommand(command);
                foreach (var argument in arguments)
                {
                    _powerShell.AddArgument(argument);
                }

                try
                {
                    psObjCollection = _powerShell.Invoke();

                    foreach (ErrorRecord psError in _powerShell.Streams.Error)
                    {
                        logger.Info("[{0}] {1}", command, psError.Exception.Message);
                    }
                }
                catch (Exception ex)
                {
                    // if any errors occur, log those and skip this script.
                    logger.Error(ex, "Exception from {0}", command);

                    return Enumerable.Empty<PSObject>();
                }

            }

            return psObjCollection;
        }

        /// <summary>
        /// Runs a script with named parameters, turning each dictionary entry into a parameter name
        /// and its string value.
        /// </summary>
        [CLSCompliant(false)]
        public static IEnumerable<PSObject> ExecutePowerShellScriptParameters(ILoggingManager loggingManager, string scriptPath, IDictionary<string, string> parameters)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
            Guard.ArgumentNotNull(parameters, nameof(parameters));

            // Running the StartuptScript via PowerShell
            if(!File.Exists(scriptPath))
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("PowerShell script does not exists: {0}", scriptPath);
                return Enumerable.Empty<PSObject>();
            }

            System.Collections.ObjectModel.Collection<PSObject> psObjCollection;

            lock (_psLock)
            {
                Initialize();
                _powerShell.Streams.ClearStreams();
                _powerShell.Commands.Clear();
                _powerShell.Commands.AddCommand(scriptPath);
                foreach (KeyValuePair<string, string> param in parameters)
                {
                    // AddParameter attaches each pair to the script command added just above.
                    // Dictionary order decides the order in which they are added.
                    _powerShell.AddParameter(param.Key, param.Value);
                }

                try
                {
                    psObjCollection = _powerShell.Invoke();

                    foreach (ErrorRecord psError in _powerShell.Streams.Error)
                    {
                        loggingManager.StdkFrameworkLoggingApplicationHandler.Error(psError.Exception.Message);
                    }
                }
                catch (Exception ex)
                {
                    // if any errors occur, log those and skip this script.
                    loggingManager.StdkFrameworkLoggingApplicationHandler.Error(ex);

                    return Enumerable.Empty<PSObject>();
                }
            }

            if (psObjCollection == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("{0} returned null", scriptPath);
                return Enumerable.Empty<PSObject>();
            }

            if (psObjCollection.Count == 0)
            {
                // The parameters are listed as key-colon-value pairs joined by commas, so { Name =
                // svc, Mode = x } appears as "Name: svc,Mode: x".
                loggingManager.StdkFrameworkLoggingApplicationHandler.Warn("{0} did not return any result with the arguments '{1}'.", scriptPath, string.Join(",", parameters.Select(p => p.Key + ": " + p.Value)));
                return Enumerable.Empty<PSObject>();
            }


            return psObjCollection;
        }

        /// <summary>
        /// Reads one property of an object as a string and returns an empty string for every
        /// failure. canBeNull only decides whether a null value is logged as an error.
        /// </summary>
        [CLSCompliant(false)]
        public static string GetPSObjProperty(ILoggingManager loggingManager, PSObject psObject, string property, bool canBeNull = false)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
            Guard.ArgumentNotNull(psObject, nameof(psObject));

            if (psObject.Properties == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("The result does not have any property");
                return string.Empty;
            }

            PSPropertyInfo value = psObject.Properties[property];
            if (value == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Result does not contain the expected property '{0}'", property);
                return string.Empty;
            }

            // When null is allowed, a null value gives an empty string with nothing logged.
            if (canBeNull && value.Value == null)
            {
                return string.Empty;
            }

            if (canBeNull == false && value.Value == null)
            {
                loggingManager.StdkFrameworkLoggingApplicationHandler.Error("Property {0} is null", property);
                return string.Empty;
            }

            return value.Value.ToString();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Called only while _psLock is held, so checking the flag and then creating the instance
        /// needs no further synchronization.
        /// </summary>
        private static void Initialize()
        {
            if(_initialized)
            {
                return;
            }

            // CreateDefault starts the session with PowerShell's default built-in commands and
            // providers.
            InitialSessionState initSessionState = InitialSessionState.CreateDefault();
            // Bypass lets script files run in this session whatever execution policy is configured
            // on the machine.
            initSessionState.ExecutionPolicy = ExecutionPolicy.Bypass;
            _powerShell = PowerShell.Create(initSessionState);

            _initialized = true;
        }

        #endregion
    }
}
