/*
 * Wraps a native model resource. Its size queries and its flags are forwarded to native helpers on
 * each read, and skeleton set-up, rendering and mesh building are passed on with the model's raw
 * pointer. Nothing is cached, so each property reflects the native model at the moment of the
 * call.
 */
using System.Runtime.InteropServices;
namespace Dratavex.Engine
{
	public class Model : Resource
	{
		unsafe public Model( dratavex.Model *rawModel ) : base( ((dratavex.Resource*)rawModel) )
		{
		}

		unsafe public float Height
		{
			get
			{
				return NativeHelpers.GetModelHeight( (dratavex.Model*)resource_ );
			}
		}

		unsafe public float Width
		{
			get
			{
				return NativeHelpers.GetModelWidth( (dratavex.Model*)resource_ );
			}
		}

		unsafe public float Depth
		{
			get
			{
				return NativeHelpers.GetModelDepth( (dratavex.Model*)resource_ );
			}
		}

		unsafe public float Base
		{
			get
			{
				return NativeHelpers.GetModelBase( (dratavex.Model*)resource_ );
			}
		}

		public unsafe bool IsVBS
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsModelVbs( (dratavex.Model*)resource_ );
			}
		}

		public unsafe bool IsCharacter
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsModelCharacter( (dratavex.Model*)resource_ );
			}
		}

		public unsafe void InitialiseSkeleton()
		{
			// The fixed arguments are passed exactly as shown, and no caller choice is exposed.
			NativeHelpers.InitialiseModelSkeleton( (dratavex.Model*)resource_, 0, 0.0f );
		}

		unsafe public void Render()
		{
			NativeHelpers.RenderModel( (dratavex.Model*)resource_, 0 );
		}

		/// <summary>
		/// Builds the model's render meshes from its loaded data.
		/// </summary>
		unsafe public void CreateMeshes()
		{
			// This call goes through NativeMethods rather than NativeHelpers, unlike the other
			// members.
			NativeMethods.Model_CreateMeshes( (dratavex.Model*)resource_ );
		}

		/// <summary>
		/// Returns the base resource pointer cast to a model, for helpers that need the typed form.
		/// </summary>
		unsafe public dratavex.Model* GetRawModel()
		{
			return (dratavex.Model*)resource_;
		}
	}
}
