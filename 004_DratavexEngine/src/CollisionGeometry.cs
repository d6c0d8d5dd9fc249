/*
 * Wraps a native collision geometry as a resource and returns its raw pointer cast from the base
 * field.
 */
namespace Dratavex.Engine
{
	public class CollisionGeometry : Resource
	{
		unsafe public CollisionGeometry( dratavex.CollisionGeometry *rawGeometry ) : base( ((dratavex.Resource*)rawGeometry) )
		{
		}

		unsafe public dratavex.CollisionGeometry* GetRawGeometry()
		{
			return (dratavex.CollisionGeometry*)resource_;
		}
	}
}
