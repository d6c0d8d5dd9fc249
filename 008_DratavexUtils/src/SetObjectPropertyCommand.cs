/*
 * Command that sets one public property on an object through reflection, and restores the
 * property's earlier value on Undo.
 */
namespace Dratavex.Utils
{
    using System.Reflection;

    public class SetObjectPropertyCommand : BaseCommand
    {
        private object obj;
        private PropertyInfo propertyInfo;
        private object newValue;
        private object originalValue;

        public SetObjectPropertyCommand(object obj, System.Type type, string property, object value)
        {
            this.obj = obj;
            // GetProperty returns null when no public property has that name, so the GetValue call
            // below then throws.
            propertyInfo = type.GetProperty(property);
            newValue = value;
            // The value to restore is read here at construction, not at Do, so a later change to
            // the property is overwritten by Undo.
            originalValue = propertyInfo.GetValue(obj, null);
        }

        protected override void DoImpl()
        {
            propertyInfo.SetValue(obj, newValue, null);
        }

        protected override void UndoImpl()
        {
            propertyInfo.SetValue(obj, originalValue, null);
        }
    }
}
