/*
 * Wraps a native interaction resource as a list of page-link commands. Commands builds a fresh
 * list from the native count and index on every read. ExportToInteractionFile writes a quoted-name
 * header and a brace block, and inside that block each command writes its own lines one nesting
 * level deeper.
 */
using System.Collections.Generic;
using Dratavex.Utils;
namespace Dratavex.Engine
{
	public class Interaction : Resource
	{
		unsafe public Interaction( dratavex.Interaction *rawInteraction ) : base( (dratavex.Resource*)rawInteraction )
		{
		}

		unsafe public List<PageLinkCommand> Commands
		{
			get
			{
				List<PageLinkCommand> temp = null;
				temp = new List<PageLinkCommand>();
				uint commandCount = NativeHelpers.GetInteractionCommandCount( (dratavex.Interaction*)resource_ );
				// A native count of zero yields an empty list. Each index from 0 up to count minus
				// 1 becomes a new command wrapper.
				for( uint currentCommand=0; currentCommand!=commandCount; currentCommand++ )
				{
					temp.Add( new PageLinkCommand( NativeHelpers.GetInteractionCommand( (dratavex.Interaction*)resource_, currentCommand ) ) );
				}
				return temp;
			}
		}

		unsafe public void RemoveCommand( int commandIndex )
		{
			NativeHelpers.RemoveInteractionCommand( (dratavex.Interaction*)resource_, commandIndex );
		}
		
		unsafe public dratavex.Interaction* GetRawInteraction()
		{
			return (dratavex.Interaction*)resource_;
		}

		public void ExportToInteractionFile(HierarchicalTextWriter writer)
		{
			writer.WriteLine("Interaction \"{0}\"", Name);
			writer.WriteLine("{");
			// The level is raised so that command lines are indented inside the braces, and it
			// must be lowered again before the closing brace.
			writer.NestedLevel++;
			foreach (PageLinkCommand currentCommand in Commands)
			{
				currentCommand.ExportToInteractionFile(writer);
			}
			writer.NestedLevel--;
			writer.WriteLine("}");
			// Ends each interaction with a blank line, so consecutive exports stay separated.
			writer.WriteLine("");
		}
	}
}
