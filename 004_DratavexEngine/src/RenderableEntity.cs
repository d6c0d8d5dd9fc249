/*
 * Wraps a native renderable entity. It adds render flags, a model, collision geometry, child nodes
 * and a bounding radius on top of Entity. Equality compares native pointers, so separate wrappers
 * over the same native object are equal. Each property forwards to native helpers on every access,
 * and the model and geometry getters return null when nothing is attached.
 */
using System.Runtime.InteropServices;
namespace Dratavex.Engine
{
	public class RenderableEntity : Entity
	{
		unsafe dratavex.RenderableEntity *_rawRenderableEntity;

		unsafe public RenderableEntity( dratavex.RenderableEntity *rawRenderableEntity ) : base( (dratavex.Entity*)rawRenderableEntity )
		{
			_rawRenderableEntity = rawRenderableEntity;
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		unsafe public override bool Equals(object obj)
		{
			RenderableEntity other = obj as RenderableEntity;
			// Two wrappers built from the same native pointer compare equal, and null or a
			// different type compares unequal.
			return other != null && _rawRenderableEntity == other._rawRenderableEntity;
		}

		public unsafe bool IsMainLit
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsRenderableMainLit( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetRenderableMainLit( _rawRenderableEntity, value );
			}
		}

		public unsafe bool Render
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				// Render is backed by the native visible flag.
				return NativeHelpers.IsRenderableVisible( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetRenderableVisible( _rawRenderableEntity, value );
			}
		}

		public unsafe bool RenderBoundingBox
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				// RenderBoundingBox is backed by the native Aabb render flag.
				return NativeHelpers.IsRenderableRenderAabb( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetRenderableRenderAabb( _rawRenderableEntity, value );
			}
		}

		public unsafe bool RenderIndividual
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				// RenderIndividual is backed by the FlagTwo helpers as they are named.
				return NativeHelpers.IsRenderableFlagTwo( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetRenderableFlagTwo( _rawRenderableEntity, value );
			}
		}

		public unsafe Model Model
		{
			get
			{
				dratavex.Model* rawModel = NativeHelpers.GetRenderableModel( _rawRenderableEntity );
				if (rawModel != null)
					return new Model( rawModel );
				else
					return null;
			}
			set
			{
				// value must not be null, because its raw model pointer is read.
				NativeHelpers.SetRenderableModel( _rawRenderableEntity, value.GetRawModel() );
			}
		}

		public unsafe CollisionGeometry Geometry
		{
			get
			{
				dratavex.CollisionGeometry* rawGeometry = NativeHelpers.GetRenderableCollisionGeometry( _rawRenderableEntity );
				if ( rawGeometry != null )
					return new CollisionGeometry( rawGeometry );
				else
					return null;
			}
			set
			{
				// Unlike Model, a null value is accepted and clears the geometry by writing a null
				// pointer.
				if ( value != null )
					NativeHelpers.SetRenderableCollisionGeometry( _rawRenderableEntity, value.GetRawGeometry() );
				else
					NativeHelpers.SetRenderableCollisionGeometry( _rawRenderableEntity, (dratavex.CollisionGeometry*)0 );
			}
		}

		public unsafe bool IsFrozen
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsRenderableFrozen( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetRenderableFrozen( _rawRenderableEntity, value );
			}
		}

		/// <summary>
		/// Parents the node under this entity.
		/// </summary>
		unsafe public void AddChild( Node child )
		{
			// This entity's pointer is reinterpreted as a node pointer, and child must not be
			// null.
			NativeMethods.Node_AddChild( (dratavex.Node*)_rawRenderableEntity, child.GetRawNode() );
		}

		unsafe public void RemoveChild( Node child )
		{
			NativeMethods.Node_RemoveChild( (dratavex.Node*)_rawRenderableEntity, child.GetRawNode() );
		}

		public unsafe float BoundingRadius
		{
			get
			{
				// The model's bounds are used when a model is attached, and the entity's own
				// bounds otherwise. The model getter is called twice on the first path.
				if ( NativeHelpers.GetRenderableModel( _rawRenderableEntity ) != null )
					return NativeHelpers.GetBoundsRadius( NativeHelpers.GetModelBounds( NativeHelpers.GetRenderableModel( _rawRenderableEntity ) ) );
				else
					return NativeHelpers.GetBoundsRadius( NativeHelpers.GetEntityBounds( (dratavex.Entity*)_rawRenderableEntity ) );
			}
		}
	}
}
