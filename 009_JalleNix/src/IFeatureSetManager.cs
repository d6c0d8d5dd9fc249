/*
 * Contract for querying which editor features are enabled, classifying node and interaction types
 * as advanced, and validating features.
 */
using System;
using Dratavex.IO;
using Dratavex.Engine;

namespace JalleNix
{
	internal interface IFeatureSetManager
	{
		bool IsAdvancedNodeType (Type type);
		bool IsAdvancedInteractionType (Dratavex.IO.Interaction.Type type);

		bool AreAdvancedFeaturesEnabled
		{
			get;
		}

		bool IsIOSWatermarkDisabled
		{
			get;
		}

		bool IsCustomCScriptAvailable
		{
			get;
		}

		bool ExportsEnabled
		{
			get;
		}

		void ValidateFeatures ();
	}
}
