/*
 * Supplies a PrintDocument for printing and a set of property pages.
 */
using System.Drawing.Printing;
namespace SystemEditor
{
    public interface IPrintSupport
    {
        PrintDocument PrintHanlder { get; }
        PropertyPages OptionPages { get; }
    }
}
