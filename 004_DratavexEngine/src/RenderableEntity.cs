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

		/// <summary>
		/// Two wrappers are equal when they point at the same native object, so separately created
		/// wrappers compare equal. GetHashCode is not overridden to match.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		unsafe public override bool Equals(object obj)
		{
			RenderableEntity other = obj as RenderableEntity;
			return other != null && _rawRenderableEntity == other._rawRenderableEntity;
		}

		public unsafe bool IsMainLit
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return Module1.IsRenderableMainLit( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				Module1.SetRenderableMainLit( _rawRenderableEntity, value );
			}
		}

		public unsafe bool Render
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return Module1.IsRenderableVisible( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				Module1.SetRenderableVisible( _rawRenderableEntity, value );
			}
		}

		public unsafe bool RenderBoundingBox
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return Module1.IsRenderableRenderAabb( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				Module1.SetRenderableRenderAabb( _rawRenderableEntity, value );
			}
		}

		/// <summary>
		/// Maps to the native second renderable flag.
		/// </summary>
		public unsafe bool RenderIndividual
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return Module1.IsRenderableFlagTwo( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				Module1.SetRenderableFlagTwo( _rawRenderableEntity, value );
			}
		}

		/// <summary>
		/// Returns null when the native model pointer is null; the setter calls GetRawModel, so a
		/// null value throws.
		/// </summary>
		public unsafe Model Model
		{
			get
			{
				dratavex.Model* rawModel = Module1.GetRenderableModel( _rawRenderableEntity );
				if (rawModel != null)
					return new Model( rawModel );
				else
					return null;
			}
			set
			{
				Module1.SetRenderableModel( _rawRenderableEntity, value.GetRawModel() );
			}
		}

		public unsafe CollisionGeometry Geometry
		{
			get
			{
				dratavex.CollisionGeometry* rawGeometry = Module1.GetRenderableCollisionGeometry( _rawRenderableEntity );
				if ( rawGeometry != null )
					return new CollisionGeometry( rawGeometry );
				else
					return null;
			}
			// Null clears the native collision geometry by passing a null pointer.
			set
			{
				if ( value != null )
					Module1.SetRenderableCollisionGeometry( _rawRenderableEntity, value.GetRawGeometry() );
				else
					Module1.SetRenderableCollisionGeometry( _rawRenderableEntity, (dratavex.CollisionGeometry*)0 );
			}
		}

		public unsafe bool IsFrozen
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return Module1.IsRenderableFrozen( _rawRenderableEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				Module1.SetRenderableFrozen( _rawRenderableEntity, value );
			}
		}

		/// <summary>
		/// Parents the node under this entity.
		/// </summary>
		unsafe public void AddChild( Node child )
		{
			NativeMethods.Node_AddChild( (dratavex.Node*)_rawRenderableEntity, child.GetRawNode() );
		}

		unsafe public void RemoveChild( Node child )
		{
			NativeMethods.Node_RemoveChild( (dratavex.Node*)_rawRenderableEntity, child.GetRawNode() );
		}

		/// <summary>
		/// Uses the model bounds when a model is attached, otherwise falls back to the entity's own
		/// bounds.
		/// </summary>
		public unsafe float BoundingRadius
		{
			get
			{
				if ( Module1.GetRenderableModel( _rawRenderableEntity ) != null )
					return Module1.GetBoundsRadius( Module1.GetModelBounds( Module1.GetRenderableModel( _rawRenderableEntity ) ) );
				else
					return Module1.GetBoundsRadius( Module1.GetEntityBounds( (dratavex.Entity*)_rawRenderableEntity ) );
			}
		}
	}
}
