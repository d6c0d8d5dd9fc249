namespace Dratavex.Utils
{
    using System.Reflection;

    public class SetObjectPropertyCommand : BaseCommand
    {
        private object obj;
        private PropertyInfo propertyInfo;
        private object newValue;
        private object originalValue;

        protected override void DoImpl()
        {
            // Undo writes originalValue back, so that field must hold the value read before this
            // first runs.
            propertyInfo.SetValue(obj, newValue, null);
        }

        protected override void UndoImpl()
        {
            propertyInfo.SetValue(obj, originalValue, null);
        }
    }
}
