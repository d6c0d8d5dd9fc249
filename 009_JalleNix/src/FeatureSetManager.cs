/*
 * Keeps one shared set of licence-driven feature flags for the program, created on first use of
 * TheFeatureSetManager. The constructor builds the list of advanced node types and then calls
 * ValidateFeatures. ValidateFeatures resets every flag to its default, decodes the licence key
 * held in the settings and turns on flags from bits in the key's feature mask. Callers read the
 * flags through the read-only public properties and ask IsAdvancedNodeType or
 * IsAdvancedInteractionType whether a given type needs advanced features.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Windows.Forms;

namespace JalleNix
{
    internal class FeatureSetManager : IFeatureSetManager
    {
        /// <summary>
        /// Stays null until TheFeatureSetManager is first read.
        /// </summary>
        private static IFeatureSetManager theFeatureSetManager_;

        /// <summary>
        /// The first read runs the private constructor, so the licence key is read at that point.
        /// Every later read returns the same instance.
        /// </summary>
        internal static IFeatureSetManager TheFeatureSetManager
        {
            get
            {
                if ( theFeatureSetManager_ == null )
                {
                    theFeatureSetManager_ = new FeatureSetManager();
                }
                return theFeatureSetManager_;
            }
        }

        /// <summary>
        /// Makes the lists of advanced types and reads the features of the stored licence key.
        /// </summary>
        private FeatureSetManager()
        {
            // Both lists must exist before PopulateAdvancedTypes adds to them and before any
            // IsAdvanced query runs.
            advancedNodeTypes = new List<System.Type>();
            advancedInteractionTypes = new List<Dratavex.IO.Interaction.Type>();
            PopulateAdvancedTypes();
            ValidateFeatures();
        }

        // public members are exposed, though the values themselves are private with the
        // setters being private.
        #region FeatureSet State Members
        private List<System.Type> advancedNodeTypes;
        private List<Dratavex.IO.Interaction.Type> advancedInteractionTypes;

        private bool advancedFeaturesEnabled = false;
        public bool AreAdvancedFeaturesEnabled
        {
            get
            {
                return advancedFeaturesEnabled;
            }
            private set
            {
                advancedFeaturesEnabled = value;
            }
        }

        private bool isIOSWatermarkDisabled = false;
        public bool IsIOSWatermarkDisabled
        {
            get
            {
                return isIOSWatermarkDisabled;
            }
            private set
            {
                isIOSWatermarkDisabled = value;
            }
        }

        private bool isCustomCScriptAvailable = false;
        public bool IsCustomCScriptAvailable
        {
            get
            {
                return isCustomCScriptAvailable;
            }
            private set
            {
                isCustomCScriptAvailable = value;
            }
        }

        private bool exportsEnabled = false;
        public bool ExportsEnabled
        {
            get
            {
                return exportsEnabled;
            }
            private set
            {
                exportsEnabled = value;
            }
        }

        /// <summary>
        /// IsAdvancedNodeType compares by exact System.Type, so a subclass of one of these nodes is
        /// not matched unless it is added here as well.
        /// </summary>
        private void PopulateAdvancedTypes()
        {
            advancedNodeTypes.Add( typeof( PlayFlashNode ) );
            advancedNodeTypes.Add( typeof( GetScormDataNode ) );
            advancedNodeTypes.Add( typeof( SetScormDataNode ) );
            advancedNodeTypes.Add( typeof( InitialiseScormNode ) );
            advancedNodeTypes.Add( typeof( FinishScormNode ) );
            advancedNodeTypes.Add( typeof( StopFlashNode ) );
        }

        public bool IsAdvancedNodeType( System.Type type )
        {
            return advancedNodeTypes.Contains( type );
        }

        public bool IsAdvancedInteractionType( Dratavex.IO.Interaction.Type type )
        {
            return advancedInteractionTypes.Contains( type );
        }
        #endregion

        #region FeatureSet Methods
        /// <summary>
        /// Recomputes all four flags from scratch each time it is called, so it gives a fresh
        /// result if the stored key has changed since the last call.
        /// </summary>
        public void ValidateFeatures()
        {
            AreAdvancedFeaturesEnabled = false;

            IsIOSWatermarkDisabled = false;

            // Custom script and exports are enabled whatever the key holds. Only the two flags
            // above depend on the licence.
            IsCustomCScriptAvailable = true;
            ExportsEnabled = true;

            string licenseKey = JalleNix.Properties.Settings.Default.LicenseKey;

            // A null or empty key skips decoding, so the defaults set above stand.
            if ( !String.IsNullOrEmpty( licenseKey ) )
            {
                try
                {
                    Key decoded = Key.Decode( licenseKey );

                    ExportsEnabled = true;

                    // Features is treated as a bit mask: bit value 1 turns on advanced features
                    // and bit value 2 turns off the iOS watermark. For example, Features = 3 sets
                    // both flags, and Features = 2 sets only IsIOSWatermarkDisabled.
                    if ( ( decoded.Features & 1 ) > 0 )
                    {
                        AreAdvancedFeaturesEnabled = true;
                    }

                    if ( ( decoded.Features & 2 ) > 0 )
                    {
                        IsIOSWatermarkDisabled = true;
                    }
                }
                catch ( ArgumentException ae )
                {
                    // Only an ArgumentException is caught here; any other exception leaves this
                    // method. The bad key is blanked in the settings, and both key-driven flags
                    // are forced back to false.
                    MessageBox.Show( "The license data retrieved from server was corrupt or malformed", "Failed to get license" );
                    LogFile.Add( "Exception: The license data retrieved from server was corrupt or malformed" );
                    LogFile.Add( ae.ToString() );
                    JalleNix.Properties.Settings.Default.LicenseKey = "";
                    AreAdvancedFeaturesEnabled = false;
                    IsIOSWatermarkDisabled = false;
                }
            }
            // Runs on every path: after a good key, a bad key or no key.
            LogFile.Add( "AreAdvancedFeaturesEnabled: {0}", AreAdvancedFeaturesEnabled );
            LogFile.Add( "IsIOSWatermarkDisabled: {0}", IsIOSWatermarkDisabled );
        }
        #endregion
    }
}
