/*
 * Describes a progress bar on a HUD layout: an image, an orientation, a minimum and maximum, the
 * name of the variable it shows, and whether it hides during interaction. GetObjectData and the
 * private constructor move the base-class fields and these settings through named entries by hand,
 * so both lists must be kept in step when a field is added. Validate checks the variable name
 * against a list of known names. PublishedName is not among the serialized entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Dratavex.IO
{
    [Serializable()]
    public class LayoutHudProgressBarFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// Entry names here must match those read in the private constructor. "versionNumber" is
        /// written but not read back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("imagePathName", imagePathName);
            info.AddValue("orientation", orientation);
            info.AddValue("minimum", minimum);
            info.AddValue("maximum", maximum);
            info.AddValue("variableName", variableName);
            info.AddValue("hideDuringInteraction", hideDuringInteraction);
            info.AddValue("bounds", bounds);
        }

        public LayoutHudProgressBarFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName, Orientation orientation, int minimum, int maximum, string variableName, bool hideDuringInteraction)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.orientation = orientation;
            this.minimum = minimum;
            this.maximum = maximum;
            this.variableName = variableName;
            this.hideDuringInteraction = hideDuringInteraction;
        }

        /// <summary>
        /// Fills fields directly after the implicit call to the parameterless base constructor, so
        /// the base fields come from the stream rather than from constructor arguments.
        /// </summary>
        private LayoutHudProgressBarFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            imagePathName = info.GetString("imagePathName");
            // The enum is read back with GetValue and a cast, matching how AddValue boxed it.
            orientation = (Orientation)info.GetValue("orientation", typeof(Orientation));
            minimum = info.GetInt32("minimum");
            maximum = info.GetInt32("maximum");
            variableName = info.GetString("variableName");
            hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
        }

        /// <summary>
        /// Comparison is by List.Contains, so it is exact and case-sensitive. With variableNames
        /// holding "Score" and variableName "score", one error is appended that names this control
        /// and "score".
        /// </summary>
        public override void Validate(List<string> variableNames, List<string> errors)
        {
            if (!variableNames.Contains(this.variableName))
                errors.Add(String.Format("Progress bar control \"{0}\" references invalid variable (\"{1}\")", Name, this.variableName));
        }

        public string PublishedName
        {
            get { return publishedName;  }
            set { publishedName = value;  }
        }

        public string ImagePathName
        {
            get { return imagePathName; }
        }

        public System.Windows.Forms.Orientation Orientation
        {
            get { return orientation; }
        }

        public int Minimum
        {
            get { return minimum; }
        }

        public int Maximum
        {
            get { return maximum; }
        }

        public string VariableName
        {
            get { return variableName; }
        }

        public bool HideDuringInteraction
        {
            set { hideDuringInteraction = value;  }
            get { return hideDuringInteraction;  }
        }

        private string publishedName;
        private string imagePathName;
        private Orientation orientation;
        private int minimum;
        private int maximum;
        private string variableName;
        private bool hideDuringInteraction;

        /// <summary>
        /// Written as "versionNumber" on each save.
        /// </summary>
        private static int currentVersionNumber = 1;
    }
}
