/*
 * Contract for registering a typed callback for a named live function.
 */
using System;

namespace MelbeVex.Ui.Infrastructure.Interfaces
{
    public interface ILiveHandler
    {
        void On<T>(string liveFunctionname, Action<T> callBack);
    }
}
