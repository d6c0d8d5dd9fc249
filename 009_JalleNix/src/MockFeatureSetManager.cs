/*
 * Implements the feature-set interface with fixed answers: no node or interaction type counts as
 * advanced, and validation does nothing.
 */
using System;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    class MockFeatureSetManager : IFeatureSetManager
    {
        #region IFeatureSetManager Members

        public bool IsAdvancedNodeType(Type type)
        {
            return false;
        }

        public bool IsAdvancedInteractionType(Dratavex.IO.Interaction.Type type)
        {
            return false;
        }

        /// <summary>
        /// These flags can only be set inside this class and nothing here sets them, so each reads
        /// as false.
        /// </summary>
        public bool ExportsEnabled
        {
            get;
            private set;
        }

        public bool AreAdvancedFeaturesEnabled
        {
            get;
            private set;
        }

        public bool IsIOSWatermarkDisabled
        {
            get;
            private set;
        }

        public bool IsCustomCScriptAvailable
        {
            get;
            private set;
        }

        public void ValidateFeatures()
        {
        }

        #endregion
    }
}
