/*
 * Contract for nestable elements that write themselves through a hierarchical text writer.
 */
using Dratavex.Utils;

namespace JalleNix
{
	public interface ICScriptElement
	{
		void AddChildElement (ICScriptElement childElement);
		void WriteData (HierarchicalTextWriter writer);
	}
}
