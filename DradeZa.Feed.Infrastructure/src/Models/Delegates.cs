/*
 * Delegate types: ReceiveDelegate takes any transport data item, and TimeCallBack has a
 * native-style signature with integer and pointer-sized arguments.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Models;

public delegate void ReceiveDelegate(IDataTransportType dataItem);
public delegate void TimeCallBack(uint uTimerID, uint uMsg, IntPtr dwUser, IntPtr dw1, IntPtr dw2);
