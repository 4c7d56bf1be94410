/*
 * Chooses which operation each poll runs. Round-robin runs the operations in turn, so with three
 * of them calls go 0, 1, 2, 0. Random order picks any one on each call. Both lock, so parallel
 * polls keep a consistent counter or generator.
 */
using System;
using System.Collections.Generic;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// Picks the operation that each poll of a module runs.
    /// </summary>
    public abstract class OperationOrder
    {
        public abstract Operation Next(IList<Operation> operations);
    }

    public class RoundRobinOperationOrder : OperationOrder
    {
        private int next;

        public override Operation Next(IList<Operation> operations)
        {
            lock (this)
                return operations[next++ % operations.Count];
        }
    }

    public class RandomOperationOrder : OperationOrder
    {
        private readonly Random random = new Random();

        public override Operation Next(IList<Operation> operations)
        {
            lock (random)
                return operations[random.Next(operations.Count)];
        }
    }
}
