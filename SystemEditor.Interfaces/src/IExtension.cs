/*
 * Contract for a plug-in: descriptive strings, plus Init, which receives the ISystemEditor host,
 * and Term.
 */
using System;
namespace SystemEditor
{
    public interface IExtension
    {
        string Name { get; }
        string Description { get; }
        string Company { get; }
        string Version { get; }

        bool Init(ISystemEditor framework);
        bool Term();
    }
}
