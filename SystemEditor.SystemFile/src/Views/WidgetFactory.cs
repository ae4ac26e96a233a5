/*
 * Maps lowercase type names to Widget classes and builds a widget for a field. The static
 * constructor seeds the table, Register adds or replaces entries, and Create looks up the field's
 * constraint type, lowercased.
 */
using System;
using System.Collections.Generic;

namespace SystemEditor.SystemFile.Views
{
    public static class WidgetFactory
    {
        static Dictionary<string, Type> Widgets;

        static WidgetFactory()
        {
            Widgets = new Dictionary<string, Type>();

            // Several names share one class: int, uint, byte, short and ushort all map to
            // IntegerWidget.
            Widgets.Add("int", typeof(IntegerWidget));
            Widgets.Add("uint", typeof(IntegerWidget));
            Widgets.Add("byte", typeof(IntegerWidget));
            Widgets.Add("short", typeof(IntegerWidget));
            Widgets.Add("ushort", typeof(IntegerWidget));

            Widgets.Add("string", typeof(TextWidget));
            Widgets.Add("password", typeof(TextWidget));

            Widgets.Add("ipv4", typeof(Ipv4Widget));
            Widgets.Add("double", typeof(FloatWidget));

            Widgets.Add("enum", typeof(ChoiceWidget));
            Widgets.Add("enum2", typeof(ChoiceWidget2));

            Widgets.Add("bool", typeof(CheckWidget));
            Widgets.Add("float", typeof(FloatWidget));
            Widgets.Add("boolean", typeof(CheckWidget));

            Widgets.Add("mac", typeof(MacAddressWidget));
            Widgets.Add("date", typeof(DateWidget));
            Widgets.Add("time", typeof(TimeWidget));
        }

        public static void Register(string name, Type type)
        {
            // The indexer overwrites an existing name rather than throwing. Create lowercases its
            // key, so names with capitals here are never found.
            Widgets[name] = type;
        }

        public static Widget Create(Field field)
        {
            try
            {
                Type type = Widgets[field.Constraint.Type.ToLower()];
                // The mapped type needs a constructor that takes a Field. If the object is not a
                // Widget, 'as' yields null.
                Widget w = Activator.CreateInstance(type, new object[] { field }) as Widget;
                return w;
            }
            catch (Exception)
            {
                // An unknown name, a null constraint or a failed constructor all become this one
                // generic Exception, with no inner exception.
                throw new Exception("Create Widger error.");
            }
        }
    }
}
