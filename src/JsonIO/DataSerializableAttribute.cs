using System;

namespace JsonIO {
    /// <summary>
    /// Marks a class or struct whose [DataName] members JsonReader fills.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class DataSerializableAttribute : Attribute {
    }
}
