using System;

namespace JsonIO {
    /// <summary>
    /// The key a field or property is stored under in the data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DataNameAttribute : Attribute {
        public readonly string name;

        public DataNameAttribute(string name)
        {
            this.name = name;
        }
    }
}
