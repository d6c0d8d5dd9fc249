using System;

namespace Dratavex.IO
{
    /// <summary>
    /// Provides the data describing an individual logic variable
    /// </summary>
    [Serializable()]
    public class LogicVariableData : System.Runtime.Serialization.ISerializable, IComparable
    {
        private ContextType context; //!< The context of this variable
        private string name; //!< The name of the variable
        private VariableType variableType; //!< The type of the variable

        /// <summary>
        /// Creates the data for a variable of the given context, name and type
        /// </summary>
        public LogicVariableData(ContextType context, string name, VariableType variableType)
        {
            this.context = context;
            this.name = name;
            this.variableType = variableType;
        }

        /// <summary>
        /// Serialises object data
        /// </summary>
        /// <param name="info">The serialisation information into which the data is serialised</param>
        /// <param name="streamingContext">The serialisation context</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("context", context);
            info.AddValue("name", name);
            info.AddValue("variableType", variableType);
        }

        private LogicVariableData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Enums are stored by numeric value. Reordering or inserting members of ContextType or
            // VariableType changes what existing files load as.
            this.context = (ContextType)info.GetValue("context", typeof(ContextType));
            name = info.GetString("name");
            variableType = (VariableType)info.GetValue("variableType", typeof(VariableType));
        }

        private static int currentVersion = 1;

        /// <summary>
        /// Compares this logic variable data to another logic variable data
        /// </summary>
        /// <param name="obj">The logic variable data to which to compare this one</param>
        /// <returns>-1 if this logic variable data preceeds the provided one in a sorted list (i.e. if its name
        /// precedes the name of the logic variable specified), 1 if its name succeeds it and 0 if the object are equal in ordering</returns>
        public int CompareTo(object obj)
        {
            // A null argument also fails this test, so it throws ArgumentException rather than
            // sorting first.
            if (obj is LogicVariableData)
            {
                LogicVariableData lvd = (LogicVariableData)obj;

                // Orders by name alone, using culture-sensitive string comparison. Variables that
                // differ only in context or type compare as 0. A null name on this instance throws
                // NullReferenceException.
                return (this.name.CompareTo(lvd.name));
            }
            else
            {
                throw new ArgumentException("Object is not a LogicVariableData", "obj");
            }
        }

        /// <summary>
        /// Gets the string that should be presented to the user describing the specified type
        /// </summary>
        /// <param name="type">The variable type to describe</param>
        /// <returns>The user-facing name of the variable type</returns>
        public static String VariableTypeAsString(VariableType type)
        {
            switch (type)
            {
                case VariableType.WholeNumber:
                    return ("Whole Number");
                case VariableType.DecimalNumber:
                    return ("Decimal Number");
                case VariableType.Text:
                    return ("Text");
                case VariableType.SoundClip:
                    return ("Sound Clip");
                // Reached by an integer cast to VariableType outside the four members, or by a new
                // member added without a case here.
                default:
                    throw new System.ApplicationException("Unrecognised variable type");
            }
        }

        /// <summary>
        /// Gets or sets the context of this variable.  This identifies where it is declared.
        /// </summary>
        /// <value>The context of the variable</value>
        public LogicVariableData.ContextType Context
        {
            get { return (this.context); }
            set { this.context = value; }
        }

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>The variable's name.</value>
        public string Name
        {
            get { return (this.name); }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the type of the variable
        /// </summary>
        /// <value>An enumerated value identifying the type of the data contained within the variable</value>
        public VariableType Type
        {
            get { return (this.variableType); }
            set { this.variableType = value; }
        }

        /// <summary>
        /// An enumeration listing the valid contexts for a variable.
        /// </summary>
        public enum ContextType
        {
            Journey, //!< The variable is available throughout the whole of the Journey
            Scene //!< The variable is available only within the scene in which it is declared
        }

        /// <summary>
        /// An enumeration listing the valid types of a variable
        /// </summary>
        public enum VariableType
        {
            WholeNumber, //!< The variable stores a number without decimal places
            DecimalNumber, //!< The variable stores a floating-point number (i.e. a number with decimal places)
            Text, //!< The variable stores a string
            SoundClip //!< The variable stores a sound asset
        }


    }
}
