/*
 * Wraps a native entity and exposes its flags, position, orientation, offset and transforms
 * through native helper calls. Getters copy native floats into new Position, Vector3 or Matrix4
 * objects, so changing a returned object leaves the entity unchanged until it is assigned back.
 * The Translation, Rotation and Scale setters write the native state first and then raise OnMove,
 * which is how listeners learn of changes made through this wrapper.
 */
using System.Runtime.InteropServices;
using Dratavex.Maths;
namespace Dratavex.Engine
{
	public class Entity : StateEntity
	{
		public delegate void Move(Entity entity);
		/// <summary>
		/// Raised by the Translation, Rotation and Scale setters after each write, even when the
		/// new value equals the old one.
		/// </summary>
		public event Move OnMove;

		/// <summary>
		/// Holds the same address that was passed to the base, typed as an entity so helper calls
		/// need no cast.
		/// </summary>
		private unsafe dratavex.Entity* _rawEntity;

		unsafe public Entity(dratavex.Entity* rawEntity) : base( (dratavex.StateEntity*)rawEntity )
		{
			_rawEntity = rawEntity;
		}

		public unsafe bool IsActive
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsStateEntityFlagged( (dratavex.StateEntity*)_rawEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetStateEntityFlagged( (dratavex.StateEntity*)_rawEntity, value );
			}
		}

		public unsafe Dratavex.Maths.Position Translation
		{
			get
			{
				Dratavex.Maths.Position returnPosition = null;
				// GetEntityPosition is called once per component, and indices 0 to 2 of the
				// returned float block become X, Y and Z.
				returnPosition = new Dratavex.Maths.Position( ((float*)NativeHelpers.GetEntityPosition(_rawEntity))[0],
															 ((float*)NativeHelpers.GetEntityPosition(_rawEntity))[1],
															 ((float*)NativeHelpers.GetEntityPosition(_rawEntity))[2] );
				return returnPosition;
			}
			set
			{
				// value must not be null, since its X, Y and Z are read before the native call.
				NativeHelpers.SetEntityPosition(_rawEntity, value.X, value.Y, value.Z);
				raise_OnMove(this);
			}
		}

		unsafe public Dratavex.Maths.Vector3 Rotation
		{
			get
			{
				Dratavex.Maths.Vector3 returnVector = null;
				// The native orientation is held in radians and handed out in degrees, so a stored
				// 1.5708 reads back as about 90.
				returnVector = new Dratavex.Maths.Vector3( NativeHelpers.RadiansToDegrees( ((float*)NativeHelpers.GetEntityOrientation(_rawEntity))[0] ),
															NativeHelpers.RadiansToDegrees( ((float*)NativeHelpers.GetEntityOrientation(_rawEntity))[1] ),
															NativeHelpers.RadiansToDegrees( ((float*)NativeHelpers.GetEntityOrientation(_rawEntity))[2] ) );
				return returnVector;
			}
			set
			{
				// Degrees are converted back to radians before storing, so setting (0, 180, 0)
				// stores about (0, 3.1416, 0).
				NativeHelpers.SetEntityOrientation( _rawEntity,
											NativeHelpers.DegreesToRadians( value.X ),
											NativeHelpers.DegreesToRadians( value.Y ),
											NativeHelpers.DegreesToRadians( value.Z ) );
				raise_OnMove(this);
			}
		}

		unsafe public Dratavex.Maths.Vector3 Scale
		{
			get
			{
				Dratavex.Maths.Vector3 returnVector = null;
				// Scale is read from and written to the native offset block as three raw floats,
				// with no unit conversion.
				returnVector = new Dratavex.Maths.Vector3( ((float*)NativeHelpers.GetEntityOffset(_rawEntity))[0],
															((float*)NativeHelpers.GetEntityOffset(_rawEntity))[1],
															((float*)NativeHelpers.GetEntityOffset(_rawEntity))[2] );
				return returnVector;
			}
			set
			{
				NativeHelpers.SetEntityOffset( _rawEntity, value.X, value.Y, value.Z );
				raise_OnMove(this);
			}
		}

		unsafe public Dratavex.Maths.Matrix4 LocalTransform
		{
			get
			{
				dratavex.Matrix4 *temp = NativeHelpers.GetEntityLocalTransform( _rawEntity );
				float* elements = (float*)temp;
				Dratavex.Maths.Matrix4 returnMatrix = null;
				// The 16 floats go to the constructor in native memory order, so element k of the
				// block becomes argument k.
				returnMatrix = new Dratavex.Maths.Matrix4( elements[0], elements[1], elements[2], elements[3],
															elements[4], elements[5], elements[6], elements[7],
															elements[8], elements[9], elements[10], elements[11],
															elements[12], elements[13], elements[14], elements[15] );
				return returnMatrix;
			}
		}

		unsafe public Dratavex.Maths.Matrix4 WorldTransform
		{
			get
			{
				dratavex.Matrix4 *temp = NativeHelpers.GetEntityWorldTransform( _rawEntity );
				float* elements = (float*)temp;
				Dratavex.Maths.Matrix4 returnMatrix = null;
				// The same element-by-element copy as LocalTransform, taken from the native world
				// transform.
				returnMatrix = new Dratavex.Maths.Matrix4( elements[0], elements[1], elements[2], elements[3],
															elements[4], elements[5], elements[6], elements[7],
															elements[8], elements[9], elements[10], elements[11],
															elements[12], elements[13], elements[14], elements[15] );
				return returnMatrix;
			}
		}

		public unsafe bool IsStatic
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				// IsStatic reads and writes the native enabled flag as it is, with no inversion.
				return NativeHelpers.IsEntityEnabled( _rawEntity );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetEntityEnabled( _rawEntity, value );
			}
		}

		protected void raise_OnMove(Entity entity)
		{
			// Copying the delegate to a local first means that a handler removed between the null
			// check and the call cannot lead to invoking null.
			Move handler = OnMove;
			if ( handler != null )
				handler(entity);
		}

		/// <summary>
		/// The definition the entity was made from; null when it has none.
		/// </summary>
		unsafe public EntityDefinition Definition
		{
			get
			{
				dratavex.EntityDefinition* rawDefinition = NativeHelpers.GetEntityDefinition( _rawEntity );
				if ( rawDefinition != null )
					return new EntityDefinition( rawDefinition );
				else
					return null;
			}
			set
			{
				// A null value clears the definition by passing a null pointer, and the getter
				// then returns null.
				NativeHelpers.SetEntityDefinition( _rawEntity, (value != null) ? value.GetRawEntityDefinition() : null );
			}
		}

		unsafe public dratavex.Entity* GetRawEntity()
		{
			return _rawEntity;
		}
	}
}
