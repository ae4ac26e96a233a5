/*
 * Names four boolean modes, TrueFalse through Y, valued zero to three.
 */
using SystemEditor.SystemFile.Views;

namespace SystemEditor.SystemFile.Printing
{
    public enum BooleanMode
    {
        TrueFalse = 0,
        YesNo = 1,
        YN = 2,
        Y = 3
    }
}
