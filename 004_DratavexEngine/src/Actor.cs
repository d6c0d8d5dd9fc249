/*
 * Wraps a native actor pointer, keeping a typed copy beside the base's.
 */
namespace Dratavex.Engine
{
	public class Actor : InteractionEntity
	{
		unsafe private dratavex.Actor *_rawActor;

		unsafe public Actor( dratavex.Actor *rawActor ) : base( (dratavex.InteractionEntity*)rawActor )
		{
			_rawActor = rawActor;
		}
	}
}
