using System;

namespace LorvaTor
{
    /// <summary>
    /// The script execution order the editor tooling sets for the class; LifeCycleManager reads
    /// GetExecutionOrder instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecutionOrderAttribute : Attribute
    {
        public readonly int Order;

        public ExecutionOrderAttribute(int i_Order) { Order = i_Order; }
    }

    /// <summary>
    /// Marks a field the scene must fill.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NotNullAttribute : Attribute
    {
    }
}
