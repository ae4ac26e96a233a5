/*
 * Maps a field's constraint type name to the formatter class that prints it. The table is built
 * once in the static constructor, and each call to Create makes a new formatter instance for the
 * given field.
 */
using System;
using System.Collections.Generic;

namespace SystemEditor.SystemFile.Printing
{
    public static class FormatterFactory
    {
        /// <summary>
        /// Keys are lowercase, and several names share one class; for example, date and time both
        /// use TextFormatter.
        /// </summary>
        static Dictionary<string, Type> Formatters;

        static FormatterFactory()
        {
            Formatters = new Dictionary<string, Type>();

            Formatters.Add("int", typeof(IntegerFormatter));
            Formatters.Add("uint", typeof(IntegerFormatter));
            Formatters.Add("byte", typeof(IntegerFormatter));
            Formatters.Add("short", typeof(IntegerFormatter));
            Formatters.Add("ushort", typeof(IntegerFormatter));

            Formatters.Add("string", typeof(TextFormatter));
            Formatters.Add("password", typeof(TextFormatter));
            Formatters.Add("ipv4", typeof(Ipv4Formatter));

            Formatters.Add("double", typeof(FloatFormatter));
            Formatters.Add("enum", typeof(EnumFormatter));
            Formatters.Add("enum2", typeof(EnumFormatter));

            Formatters.Add("bool", typeof(BooleanFormatter));
            Formatters.Add("float", typeof(FloatFormatter));
            Formatters.Add("boolean", typeof(BooleanFormatter));

            Formatters.Add("mac", typeof(MacAddressFormatter));

            Formatters.Add("date", typeof(TextFormatter));
            Formatters.Add("time", typeof(TextFormatter));
        }

        /// <summary>
        /// Create a formatter to format value
        /// by type of field
        /// </summary>
        public static Formatter Create(Field field)
        {
            Type formatter;
            try
            {
                // The type name is lowercased before lookup, so "INT" finds IntegerFormatter; an
                // unknown name makes the indexer throw.
                formatter = Formatters[field.Constraint.Type.ToLower()];
                // Each registered class needs a public constructor taking one Field, because the
                // field is passed as the only argument.
                return Activator.CreateInstance(formatter, new object[] { field }) as Formatter;
            }
            catch (Exception)
            {
                // A null field, an unknown type or a constructor failure all become this one
                // generic exception, without the original exception attached.
                throw new Exception("Create Formatter error.");
            }
        }
    }
}
