/*
 * Describes a progress bar control in a layout: image, orientation, a minimum and maximum, and the
 * name of the variable it shows. Its fields are saved and loaded under matching keys with version
 * 2. Validate reports the control if that variable isn't among the known names.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Dratavex.IO
{
    /// <summary>
    /// Summary description for LayoutProgressBarFileData.
    /// </summary>
    [Serializable]
    public class LayoutProgressBarFileData
        : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// Not set by the constructor and not part of the serialized data, so it is null after
        /// construction or loading until PublishedName is assigned.
        /// </summary>
        private String publishedName;
        private String imagePathName;

        private Orientation orientation;

        private int minimum;
        private int maximum;

        private String variableName;

        private static int currentVersionNumber = 2;

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);

            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);

            info.AddValue("orientation", orientation);
            info.AddValue("minimum", minimum);
            info.AddValue("maximum", maximum);

            info.AddValue("variableName", variableName);
        }

        public LayoutProgressBarFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, String imagePathName, Orientation orientation, int minimum, int maximum, String variableName)
            : base(uid, name, mandatory, bounds)
        {
            // Unlike the bitmap image control, the path is stored as given, without removing the
            // startup folder.
            this.imagePathName = imagePathName;
            this.orientation = orientation;
            this.minimum = minimum;
            this.maximum = maximum;
            this.variableName = variableName;
        }

        /// <summary>
        /// Reads back the keys GetObjectData writes; orientation is cast from the stored enum
        /// value.
        /// </summary>
        private LayoutProgressBarFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            imagePathName = info.GetString("imagePathName");
            orientation = (Orientation)info.GetValue("orientation", typeof(Orientation));
            minimum = info.GetInt32("minimum");
            maximum = info.GetInt32("maximum");
            variableName = info.GetString("variableName");
        }

        /// <summary>
        /// Uses List.Contains, so the match is exact and case-sensitive: with variableNames
        /// {"Health"} and variableName "health", one error is added, e.g. Progress bar control
        /// "Bar1" references invalid variable ("health"). Nothing is added when the name matches.
        /// </summary>
        public override void Validate(List<String> variableNames, List<String> errors)
        {
            if (!variableNames.Contains(this.variableName))
            {
                errors.Add(String.Format("Progress bar control \"{0}\" references invalid variable (\"{1}\")",
                                         this.Name, this.variableName));
            }
        }

        public string PublishedName
        {
            get { return publishedName; }
            set { publishedName = value; }
        }

        public String ImagePathName
        {
            get { return imagePathName; }
        }

        public Orientation Orientation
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

        public String VariableName
        {
            get { return variableName; }
        }
    }
}
