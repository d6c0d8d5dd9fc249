using Dratavex.Engine;

namespace JalleNix
{
	/// <summary>
	///     This class wraps an NPC of the scene loaded into the tool's world.
	/// </summary>
	class ToolNPC
	{
		//the underlying engine NPC
		private NPC npc;


		/// <summary>
		///     Wraps the given NPC.
		/// </summary>
		public ToolNPC( NPC npc )
		{
			this.npc = npc;
		}
	}
}
