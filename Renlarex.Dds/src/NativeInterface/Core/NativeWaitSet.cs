using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Core
{
    internal sealed class NativeWaitSet
      : IDisposable
    {
        internal NativeWaitSet([MaybeNull] WaitSetProperty property)
        {
            IntPtr ptr = default;

            if (property != null)
            {
                DDS_WaitSetProperty_t pHandle = default;
                property.ToNative(ref pHandle);

                ptr = DDS_WaitSet.new_ex(in pHandle).CheckResult();
            }
            else
            {
                ptr = DDS_WaitSet.@new().CheckResult();
            }

            try
            {
                // If wrapping fails, the catch deletes the native wait set directly, because no
                // handle owns it yet; once wrapped, only the handle's release deletes it.
                Handle = new DDS_WaitSet(ptr, p => DDS_WaitSet.delete(p).IsOk());
                ((SafeHandle)Handle).CheckResult();
            }
            catch( Exception )
            {
              /* Clean up the native wait_set, if we've failed to create a
                * safe handle.
                */
              DDS_WaitSet.delete(ptr);
              throw;
            }
        }

        ~NativeWaitSet() => this.Dispose(false);



        #region Methods
        internal void AttachCondition(Condition condition) =>
        DDS_WaitSet.attach_condition(this.Handle, (DDS_Condition)condition.NativeCondition.ConditionHandle).CheckResult();

        internal bool DetachCondition(Condition condition)
        {
            var retcode = DDS_WaitSet.detach_condition(this.Handle, (DDS_Condition)condition.NativeCondition.ConditionHandle);
            /* Return false if the precondition is not met; any other error
             * throws an exception. */
            if( retcode == DDS_ReturnCode_t.DDS_RETCODE_PRECONDITION_NOT_MET )
            {
                return false;
            }

            retcode.CheckResult();
            return true;
        }

        internal IEnumerable<Condition> Wait(Duration maxWait)
        {

            var condSeq = default(DDS_ConditionSeq);

            DDS_Duration_t pMaxWait = new DDS_Duration_t
            {
                sec = maxWait.Seconds,
                nanosec = maxWait.Nanoseconds
            };


            var retcode =  DDS_WaitSet.waitI(this.Handle, ref condSeq, in pMaxWait);

            // A timeout gives an empty list, not an exception; any other error throws below.
            if (retcode == DDS_ReturnCode_t.DDS_RETCODE_TIMEOUT)
            {
                return ImmutableList<Condition>.Empty;
            }

            retcode.CheckResult();

            // True here selects triggered conditions; Conditions passes False to list every
            // attached one.
            var num_conditions = DDS_WaitSet.start_conditions_iteratorI(this.Handle, RENLAREXBool.True);
            try{
              var conditions = new List<Condition>(num_conditions);

              for(var i=0; i < num_conditions; i++)
              {
                var p = DDS_WaitSet.get_next_conditionI(this.Handle, RENLAREXBool.True);
                // Null pointers and conditions with no managed counterpart are skipped, so the
                // list can be shorter than num_conditions.
                if( p != IntPtr.Zero ) {
                    var condition = NativeCondition.GetManagedCondition<Condition>(p);
                    if( condition != null ) {
                        conditions.Add(condition);
                    }
                }

              }

              /* Return a new list, requiring the enumeration be done in the
                * iterator. This assures the WaitSet is properly relinquished for
                * another wait. */
              return conditions;
            }
            finally {
              DDS_WaitSet.end_conditions_iteratorI(this.Handle);
              // The iterator is ended before the wait, in this order, even if a lookup throws, so
              // the wait set can be waited on again.
              DDS_WaitSet.end_waitI(this.Handle);
            }
        }

        internal IEnumerable<Condition> Conditions
        {
            get
            {
                var num_conditions = DDS_WaitSet.start_conditions_iteratorI(this.Handle, RENLAREXBool.False);

                try {
                    var conditions = new List<Condition>(num_conditions);

                    for(var i=0; i < num_conditions; i++)
                    {
                        var p = DDS_WaitSet.get_next_conditionI(this.Handle, RENLAREXBool.False);
                        if( p != IntPtr.Zero )
                        {
                            var condition = NativeCondition.GetManagedCondition<Condition>(p);
                            if( condition != null ) {
                                conditions.Add(condition);
                            }
                        }
                    }

                    // Return a new list, requiring the enumeration be done in the iterator.
                    // This assures the WaitSet is properly relinquished for
                    // another wait.
                    return conditions;
                } finally {
                    DDS_WaitSet.end_conditions_iteratorI(this.Handle);
                }

            }


        }




        internal void DispatchNext()
        {
            Condition cond = null;

            var condSeq = default(DDS_ConditionSeq);
            DDS_Duration_t pMaxWait = new DDS_Duration_t
            {
                sec = Duration.Infinite.Seconds,
                nanosec = Duration.Infinite.Nanoseconds
            };

            // Wait for a condition to trigger; ignore result since we don't
            // have to process conditions
            DDS_WaitSet.waitI(this.Handle, ref condSeq, in pMaxWait);

            // Take the first active condition
            DDS_WaitSet.start_conditions_iteratorI(this.Handle, RENLAREXBool.True);
            try {
                // Only the first triggered condition is dispatched; others wait for later calls.
                var p = DDS_WaitSet.get_next_conditionI(this.Handle, RENLAREXBool.True);
                if( p == IntPtr.Zero ) {
                    // Returning here still runs the finally block.
                    return;
                }

                cond = NativeCondition.GetManagedCondition<Condition>(p);
            }
            finally {
                DDS_WaitSet.end_conditions_iteratorI(this.Handle);
                DDS_WaitSet.end_waitI(this.Handle);
            }

            // The handler runs only after the iterator and wait are ended, so it runs with the
            // wait set released.
            cond?.TriggerEvent();
        }
        #endregion


        #region Properties
        internal DDS_WaitSet Handle { get; }

        public bool Disposed { get; private set; }
        #endregion

        private void Dispose(bool disposing)
        {
            /* Not much purpose of having this flag in the absence of managed
             * objects being disposed, when other than checking this in
             * operations like this in our own code. Nonetheless, it seemed
             * best to set it before the actual unmanaged resources are
             * disposed.
             */
            Disposed = true;
            // Handle can be null when the finalizer runs on an object whose constructor threw
            // before Handle was assigned.
            if (this.Handle?.IsInvalid == false)
            {
                this.Handle.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The handle is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

    }
}
