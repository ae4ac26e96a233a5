/*
 * Declares a callback signature pairing a string id with a Section.
 */
using SystemEditor.SystemFile.Views;

namespace SystemEditor.SystemFile
{
    public delegate void SectionFoundEvent(string id, Section section);
}
