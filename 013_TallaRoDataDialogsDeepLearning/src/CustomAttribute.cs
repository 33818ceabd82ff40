/*
 * Holds a name and an object value, both set once by the constructor and readable only.
 */
using TallaRo.Data.Dialogs.Generic;
using TallaRo.Data.Dialogs.Shapes;

namespace TallaRo.Data.Dialogs.DeepLearning
{
public class CustomAttribute
{
    public string Name { get; }
    public object Value { get; }
    public CustomAttribute(string name, object value)
    {
        Name = name;
        Value = value;
    }
}
}
