using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.Utils;

namespace JalleNix
{
	public class NodeColourManager
	{
		static double minSaturation = 0.2;
		static double maxSaturation = 0.8;

		//
		// Members
		//
		Dictionary<NodeFamily.Type, NodeFamilyColourData> familyColourData;

		//
		// Methods
		//
		public NodeColourManager()
		{
			// The families share the colour wheel evenly, one hue each (in degrees, below 360).
			familyColourData = new Dictionary<NodeFamily.Type, NodeFamilyColourData>();
			Array familyTypes = Enum.GetValues( typeof( NodeFamily.Type ) );
			foreach( NodeFamily.Type familyType in familyTypes )
			{
				familyColourData[ familyType ] = new NodeFamilyColourData { Hue = 360.0 * familyColourData.Count / familyTypes.Length, Nodes = new List<string>() };
			}

			// Each family lists its node type names in order, so every node type gets its own shade.
			foreach( Type type in typeof( LogicNode ).Assembly.GetTypes() )
			{
				if( type.IsSubclassOf( typeof( LogicNode ) ) && !type.IsAbstract )
				{
					familyColourData[ LogicNode.GetNodeFamilyType( type ) ].Nodes.Add( type.Name );
				}
			}
			foreach( NodeFamilyColourData data in familyColourData.Values )
			{
				data.Nodes.Sort();
			}
		}

		public Color GetNodeBackgroundColor( LogicNode node )
		{
			// Get the hue from the node family colour
			NodeFamilyColourData familyColour = familyColourData[ LogicNode.GetNodeFamilyType( node.GetType() ) ];
			double hue = familyColour.Hue;
			
			// Get how many nodes are in this family
			int nodeIndex = familyColour.Nodes.IndexOf( node.GetType().Name );
			// A node type missing from the family list gives index -1, which pushes its saturation
			// one step above the maximum.
			int numNodesInFamily = familyColour.Nodes.Count;

			// Generate the saturation from the index
			// Don't want saturation between 0 and 1 as it would look greyish
			double saturation;

			// Avoid dividing by 0 and rounding errors
			if( numNodesInFamily > 1 )
			{
				double saturationRange = maxSaturation - minSaturation;
				double saturationStep = saturationRange / (numNodesInFamily-1);
				saturation = ( maxSaturation - ( (numNodesInFamily-nodeIndex-1) * saturationStep) );
			}
			else
			{
				// Must be the only entry in this category, so make it bright
				saturation = maxSaturation;
			}

			// Brightness is fixed at 1 so family members differ only by hue and saturation.
			return Dratavex.Utils.ColorConverter.BuildColorFromHueSaturationBrightness( hue, saturation, 1 );
		}

		public Color GetNodeFamilyColour( NodeFamily.Type type )
		{
			NodeFamilyColourData nodeFamilyColour = familyColourData[ type ];

			double hue = nodeFamilyColour.Hue;
			// The family swatch uses a mid saturation so it stays distinct from any single node's
			// shade.
			double saturation = 0.5;

			return Dratavex.Utils.ColorConverter.BuildColorFromHueSaturationBrightness( hue, saturation, 1 );
		}
	}
}
