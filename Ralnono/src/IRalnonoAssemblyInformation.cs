/*
 * Declares a read-only contract for an assembly's author, name, description and Version, all
 * exposed through getters only.
 */
using System;

namespace Ralnono
{
    /// <summary>
    /// Assembly information
    /// </summary>
    public interface IRalnonoAssemblyInformation
    {
        string assemblyAuthor { get; }
        Version assemblyVersion { get; }
        string assemblyName { get; }
        string assemblyDescription { get; }
    }
}
