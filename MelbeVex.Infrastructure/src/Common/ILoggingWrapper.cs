/*
 * Logging facade with error, info and warning levels in plain and formatted forms, exception forms
 * for error and warning only, paired trace calls that pass a handle, and separate input and output
 * messages.
 */
using System;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace MelbeVex.Infrastructure.Common;

public interface ILoggingWrapper
{
	// simple message
	void Error(string message);
	void Info(string message);
	void Warn(string message);

	// format / args
	void Error(string messageFormat, params object[] formatArguments);
	void Info(string messageFormat, params object[] formatArguments);
	void Warn(string messageFormat, params object[] formatArguments);

	// exception + message
	void Error(System.Exception exception, string message);
	void Warn(System.Exception exception, string message);

	// trace
	void TraceMessage(string message);
	/// <summary>
	/// TraceStart returns the handle that TraceStop takes, so a caller has to keep each handle
	/// until it stops that trace.
	/// </summary>
	ILoggingTraceHandle TraceStart(string message);
	void TraceStop(ILoggingTraceHandle handle);

	// input / output
	void InputMessage(string message);
	void OutputMessage(string message);
}
