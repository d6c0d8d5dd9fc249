namespace Dratavex.Engine
{
	/// <summary>
	/// Keeps a typed native NPC pointer. It is pointed at the same object that is passed up to
	/// Actor.
	/// </summary>
	public class NPC : Actor
	{
		unsafe private dratavex.NPC *_rawNPC;

		unsafe public NPC( dratavex.NPC *rawNPC ) : base( (dratavex.Actor*)rawNPC )
		{
			_rawNPC = rawNPC;
		}

		/// <summary>
		/// Sets the NPC up from its definition (model, movement and animations).
		/// </summary>
		unsafe public void Initialise()
		{
			NativeMethods.NPC_Initialise( _rawNPC );
		}
	}
}
