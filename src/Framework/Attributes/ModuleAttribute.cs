/*
 * Marks a class as a module with a Name and tells whether several instances may exist; it can go
 * on classes only.
 */
using System;

namespace PELDEBEX.Client.Framework.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool AllowMultipleInstances { get; set; }
    }
}
