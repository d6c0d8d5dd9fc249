/*
 * Wraps a native player pointer, keeping a typed copy beside the base's.
 */
namespace Dratavex.Engine
{
	public class Player : Actor
	{
		unsafe private dratavex.Player *_rawPlayer;

		unsafe public Player( dratavex.Player *rawPlayer ) : base( (dratavex.Actor*)rawPlayer )
		{
			_rawPlayer = rawPlayer;
		}
	}
}
