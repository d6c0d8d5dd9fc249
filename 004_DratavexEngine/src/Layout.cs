/*
 * Wraps a native layout as a resource and adds no members of its own.
 */
namespace Dratavex.Engine
{
	public class Layout : Resource
	{
		unsafe public Layout( dratavex.Layout *rawLayout ) : base( (dratavex.Resource*)rawLayout )
		{
		}
	} 
}
