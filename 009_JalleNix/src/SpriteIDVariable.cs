/*
 * Generates the script text that declares an integer variable holding a Sprite2D ID, then assigns
 * it either by looking up an existing sprite by name or by creating one, depending on the init
 * mode chosen at construction.
 */
using System.IO;

using Dratavex.Maths;

namespace JalleNix
{
	/// <summary>Represents a script variable of type integer, handling Sprite2D ID values, like:
	///
	///     integer MyVariable;
	///     MyVariable := GetSprite2D( "S1" )
	///
	/// </summary>
	internal class SpriteIDVariable : Variable
	{
		string						spriteName;
		string						texturePathName;
		VariableCollection.InitMode	initMode;

		public SpriteIDVariable(string spriteName, VariableCollection.InitMode initMode)
			: base(spriteName)
		{
			this.spriteName = spriteName;
			this.initMode = initMode;
		}

		public override string GetDeclarationScript()
		{
			return string.Format ("integer {0}", Name);
		}

		public override string GetInitialisationScript()
		{
			// Any init mode other than these two yields an empty initialisation string, so only
			// the declaration carries content.
			if (initMode == VariableCollection.InitMode.GetFromContainer)
			{
				return string.Format ("{0} := GetSprite2D( \"{1}\" )", this.Name, spriteName);
			}
			else if (initMode == VariableCollection.InitMode.Create)
			{
				return string.Format ("{0} := CreateSprite2D( \"{1}\" )", this.Name, spriteName);
			}
			else
			{
                return "";
			}
		}
	}
}
