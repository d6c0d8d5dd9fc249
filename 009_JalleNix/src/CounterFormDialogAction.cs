using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Maths;
using Dratavex.Error;

namespace JalleNix
{
    /// <summary>
    /// This class is used when a successful OK is made from a CounterFormDialog. Create an
    /// instance, set the public property values, then return it from the p_EditValue() method.
    /// The Table will then handle this by calling the appropriate internal method.
    /// </summary>
    public abstract class CounterFormDialogAction
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        protected CounterFormDialogAction()
        {
        }
    }

    /// <summary>
    /// Use this when you need to add a new entity to the table. Pass this class back from
    /// CounterForm. The Table will call the appropriate internal method.
    /// </summary>
    public class CounterFormAddAction : CounterFormDialogAction
    {
        /// <summary>
        /// Counter's name.
        /// </summary>
        private string name;

        /// <summary>
        /// Counter's context.
        /// </summary>
        private CounterData.ContextType context;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CounterFormAddAction(string name, CounterData.ContextType context)
        {
            this.name = name;
            this.context = context;
        }

        /// <summary>
        /// Returns the name of the counter.
        /// </summary>
        public string Name
        {
            // Null until assigned; nothing in this class sets the field, so a caller may receive
            // null.
            get { return this.name; }
        }

        /// <summary>
        /// Returns the context of the counter.
        /// </summary>
        public CounterData.ContextType Context
        {
            // Defaults to the first member of ContextType when never assigned.
            get { return this.context; }
        }
    }

    /// <summary>
    /// Use this when you need to delete an entity from the table. Pass this class back from
    /// CounterForm. The Table will call the appropriate internal method.
    /// </summary>
    public class CounterFormDeleteAction : CounterFormDialogAction
    {
        /// <summary>
        /// The name of the counter to delete.
        /// </summary>
        private string name;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CounterFormDeleteAction(string name)
        {
            // Stored as given, without a null or empty check; the table receives exactly this
            // value.
            this.name = name;
        }

        /// <summary>
        /// Returns the name of the counter to delete.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }
    }

    /// <summary>
    /// Use this when you need to rename an entity. Pass this class back from CounterForm, and the
    /// Table will call the appropriate internal method.
    /// </summary>
    public class CounterFormRenameAction : CounterFormDialogAction
    {
        /// <summary>
        /// The counter's old name (i.e. what it currently is, is meant to be a read-only property)
        /// </summary>
        private string oldName;

        /// <summary>
        /// The counter's new name (i.e. what it will be renamed to, is meant to be a read-only property)
        /// </summary>
        private string newName;

        /// <summary>
        /// Returns the old name of the counter.
        /// </summary>
        public string OldName
        {
            // Names the counter as it is before the rename; the table uses it to find the entry.
            get { return this.oldName; }
        }

        /// <summary>
        /// Returns the new name of the counter.
        /// </summary>
        public string NewName
        {
            // Not checked against existing names here, so a duplicate may reach the table.
            get { return this.newName; }
        }
    }
}
