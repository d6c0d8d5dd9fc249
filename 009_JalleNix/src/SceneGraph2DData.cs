/*
 * Holds a named list of 2D entity records and writes them out as a braced block, headed by the
 * quoted name, with each child's own output indented one level deeper.
 */
using System.Collections.Generic;

using Dratavex.Utils;

namespace JalleNix
{
	public class SceneGraph2DData
	{
		private string name;
		private List<Entity2DData> children;

		public SceneGraph2DData(string name)
		{
			this.name = name;
			this.children = new List<Entity2DData>();
		}

		public void WriteData(HierarchicalTextWriter writer)
		{
			writer.WriteLine("SceneGraph2D \"{0}\"", name);

			writer.WriteLine("{");
			writer.NestedLevel = writer.NestedLevel + 1;

			foreach (Entity2DData e in children)
			{
				e.WriteData(writer);
			}

			// Undoing the increment leaves the writer's nesting level as it was before this block,
			// so the closing brace and later output line up with the header.
			writer.NestedLevel = writer.NestedLevel - 1;
			writer.WriteLine("}");
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public List<Entity2DData> Children
		{
			get { return this.children; }
			set { this.children = value; }
		} 
	}
}
