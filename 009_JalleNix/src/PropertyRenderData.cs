#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.Forms;
using Dratavex.Maths;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Asset;

#endregion // Using Directives

namespace JalleNix
{
#region PropertyRenderData

    /// <summary>
    /// Stores data related to the rendering of a node property.
    /// </summary>
    public class PropertyRenderData
    {
        #region Members

        // Node name region and text properties.
        Rectangle nameRegionBounds;
        /// <summary>
        /// Each text rectangle is meant to lie inside its matching region rectangle. No check here
        /// enforces that, so callers must keep them consistent.
        /// </summary>
        Rectangle nameTextBounds;
        string nameText;

        // Property name region and text properties.
        Rectangle propertyNameRegionBounds;
        Rectangle propertyNameTextBounds;
        string propertyNameText;

        // Property value region and text properties.
        Rectangle dataRegionBounds;
        Rectangle dataTextBounds;
        /// <summary>
        /// This holds the property whose value is drawn in the data region. A null here leaves that
        /// row with no property behind it.
        /// </summary>
        NodeProperty dataProperty;

        #endregion

        #region NameRegionBounds

        /// <summary>
        /// Gets or sets the logical node's name region bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the name of the logical node is displayed.
        /// </remarks>
        public Rectangle NameRegionBounds
        {
            // Rectangle is a value type, so the getter returns a copy. Changing a field on that
            // copy has no effect on the stored bounds, and the whole rectangle must be assigned
            // back.
            get { return nameRegionBounds; }
            set { nameRegionBounds = value; }
        }

        #endregion

        #region NameTextBounds

        /// <summary>
        /// Gets or sets the logical node's name text bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the name of the logical node
        /// is drawn. It should be smaller than the name region bounds.
        /// </remarks>
        public Rectangle NameTextBounds
        {
            get { return nameTextBounds; }
            set { nameTextBounds = value; }
        }

        #endregion

        #region NameText

        /// <summary>
        /// Gets or sets the text of the logical node specified by 
        /// <see cref="NameTextBounds"/>.
        /// </summary>
        public string NameText
        {
            get { return nameText; }
            set { nameText = value; }
        }

        #endregion

        #region PropertyNameRegionBounds

        /// <summary>
        /// Gets or sets the property name region bounds in the client
        /// coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the property name of the logical node is
        /// displayed.
        /// </remarks>
        public Rectangle PropertyNameRegionBounds
        {
            get { return propertyNameRegionBounds; }
            set { propertyNameRegionBounds = value; }
        }

        #endregion

        #region PropertyNameTextBounds

        /// <summary>
        /// Gets or sets the property name text bounds in the client
        /// coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the property name of the 
        /// logical node is drawn. It should be smaller than the property name
        /// region bounds.
        /// </remarks>
        public Rectangle PropertyNameTextBounds
        {
            get { return propertyNameTextBounds; }
            set { propertyNameTextBounds = value; }
        }

        #endregion

        #region PropertyNameText

        /// <summary>
        /// Gets or sets the text of the logical node property specified by
        /// <see cref="PropertyNameTextBounds"/>.
        /// </summary>
        public string PropertyNameText
        {
            get { return propertyNameText; }
            set { propertyNameText = value; }
        }

        #endregion

        #region DataRegionBounds

        /// <summary>
        /// Gets or sets the logical node property data region bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the data of the logical node property is
        /// displayed.
        /// </remarks>
        public Rectangle DataRegionBounds
        {
            get { return dataRegionBounds; }
            set { dataRegionBounds = value; }
        }

        #endregion

        #region DataTextBounds

        /// <summary>
        /// Gets or sets the logical node property data text bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the data of the logical
        /// node property is drawn. It should be smaller than the data
        /// region bounds.
        /// </remarks>
        public Rectangle DataTextBounds
        {
            get { return dataTextBounds; }
            set { dataTextBounds = value; }
        }

        #endregion

        #region DataProperty

        /// <summary>
        /// Gets or sets the logical node property specified by 
        /// <see cref="DataTextBounds"/>.
        /// </summary>
        public NodeProperty DataProperty
        {
            get { return dataProperty; }
            set { dataProperty = value; }
        }

        #endregion
    }

#endregion // PropertyRenderData
}
