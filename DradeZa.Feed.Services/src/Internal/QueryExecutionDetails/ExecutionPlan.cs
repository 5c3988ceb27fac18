/*
 * Wraps the root of a query execution tree and derives summary data from it on each read.
 * AffectedMembers walks the tree recursively, collecting member names from member steps and
 * descending into aggregation children. TotalTime adds up the ExecutionTime of the top-level steps
 * only. Equality compares the step lists element by element, relying on each step's Equals
 * override.
 */
using System.Collections.Generic;
using System.Linq;

using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.QueryExecutionDetails
{
    internal class ExecutionPlan : IExecutionPlan
    {
        public ExecutionPlan(IExecutionStep root)
        {
            // The list always holds exactly one step, the root, so TotalTime is that root's
            // ExecutionTime and two plans compare by their roots.
            ExecutionSteps = new List<IExecutionStep> { root };
        }

        private bool Equals(IExecutionPlan executionPlan)
        {
            if (executionPlan == null)
            {
                return false;
            }

            if (executionPlan.ExecutionSteps == null || ExecutionSteps == null)
            {
                return false;
            }

            var plans = executionPlan.ExecutionSteps.ToArray();
            var steps = ExecutionSteps.ToArray();

            if (plans.Length != steps.Length)
            {
                return false;
            }

            for (var i = 0; i < steps.Length; i++)
            {
                if (!object.Equals(steps[i], plans[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Names are gathered depth-first in step order and then deduplicated; for example, a
        /// member step A followed by an aggregation over A and B yields A, B. Null step lists and
        /// null steps add nothing.
        /// </summary>
        private IEnumerable<string> GetMemberNames(IEnumerable<IExecutionStep> executionSteps)
        {
            var affectedMembers = new List<string>();

            if (executionSteps != null)
            {
                foreach (var executionStep in executionSteps)
                {
                    if (executionStep == null)
                    {
                        continue;
                    }

                    var memberExecutionStep = executionStep as IMemberExecutionStep;

                    if (memberExecutionStep != null)
                    {
                        affectedMembers.Add(memberExecutionStep.MemberName);
                    }

                    var aggregationStep = executionStep as IAggregationStep;

                    if (aggregationStep != null)
                    {
                        affectedMembers.AddRange(GetMemberNames(aggregationStep.Steps));
                    }
                }
            }

            return affectedMembers.Distinct();
        }

        private System.TimeSpan GetTotalTime(IEnumerable<IExecutionStep> executionSteps)
        {
            var totalTime = System.TimeSpan.Zero;

            // Only direct steps are summed; children of an aggregation count only through the
            // aggregation's own ExecutionTime.
            foreach (var executionStep in executionSteps)
            {
                totalTime = totalTime.Add(executionStep.ExecutionTime);
            }

            return totalTime;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IExecutionPlan);
        }

        public IEnumerable<string> AffectedMembers
        {
            get
            {
                return GetMemberNames(ExecutionSteps);
            }
        }

        public System.TimeSpan TotalTime
        {
            get
            {
                return GetTotalTime(ExecutionSteps);
            }
        }

        public IEnumerable<IExecutionStep> ExecutionSteps
        {
            get;
        }
    }
}
