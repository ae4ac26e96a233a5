/*
 * Converts a text value into a yes/no spelling chosen by the mode. True, yes, y and 1 count as
 * true in any letter case, and every other value counts as false.
 */
using System;

namespace SystemEditor.SystemFile.Printing
{
    public class BooleanFormatter : Formatter
    {
        private BooleanMode _Mode = BooleanMode.YesNo;
        /// <summary>
        /// Builds a formatter with no field that prints in the given mode.
        /// </summary>
        public BooleanFormatter(BooleanMode mode)
            : base(null)
        {
            _Mode = mode;
        }

        /// <summary>
        /// The mode stays at the YesNo default until the Mode property is set.
        /// </summary>
        public BooleanFormatter(Field field) : base(field) { }

        public BooleanMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        public override string Format(string value)
        {
            bool boolValue = false;
            // Lowercasing makes "YES" and "Yes" match; value must not be null.
            string temp = value.ToLower();

            boolValue = (temp == "true" || temp == "yes" || temp == "y" || temp == "1");

            if (_Mode == BooleanMode.YesNo)
            {
                if (!boolValue)
                    return "No";
                else
                    return "Yes";
            }
            else if (_Mode == BooleanMode.YN)
            {
                if (!boolValue)
                    return "N";
                else
                    return "Y";
            }
            else if (_Mode == BooleanMode.Y)
            {
                // In Y mode a false value prints as an empty string.
                if (!boolValue)
                    return "";
                else
                    return "Y";
            }

            // Any mode not handled above prints False or True.
            if (!boolValue)
                return "False";

            return "True";
        }
    }
}
