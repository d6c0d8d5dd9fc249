using System;
using System.Runtime.InteropServices;
namespace Dratavex.Engine
{
	/// <summary>
	/// Disposing destroys the native billboard through the resource manager. Disposing twice would
	/// destroy it twice, because nothing is recorded here.
	/// </summary>
	public class Billboard : Resource, IDisposable
	{
		unsafe public Billboard(dratavex.Resource *parg) : base(parg)
		{
		}

		/// <summary>
		/// Creates a billboard showing the texture rectangle (u, v, width, height) of the
		/// material.
		/// </summary>
		unsafe public Billboard( Engine engine, string name, Material material, float texU, float texV, float texWidth, float texHeight )
			: base( (dratavex.Resource*)NativeMethods.ResourceManager_CreateBillboard( (dratavex.ResourceManager*)NativeHelpers.GetResourceManager(), name, material.GetRawMaterial(), texU, texV, texWidth, texHeight ) )
		{
		}

		/// <summary>
		/// A new native billboard with the same name, material and texture rectangle.
		/// </summary>
		unsafe public object Clone()
		{
			return new Billboard( (dratavex.Resource*)NativeMethods.ResourceManager_CloneBillboard( (dratavex.ResourceManager*)NativeHelpers.GetResourceManager(), (dratavex.Billboard*)resource_ ) );
		}

		public unsafe string Name
		{
			get
			{
				return new string( NativeHelpers.GetResourceName( resource_ ) );
			}
		}

		unsafe private void DestroyResource()
		{
			NativeHelpers.DestroyBillboardResource( (dratavex.ResourceManager*)NativeHelpers.GetResourceManager(), (dratavex.Billboard*)resource_ );
		}

		unsafe public dratavex.Billboard* GetRawBillboard()
		{
			return (dratavex.Billboard*)resource_;
		}

		/// <summary>
		/// Native destruction happens only on explicit disposal; a false argument does nothing.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool isDisposing)
		{
			if (isDisposing)
				DestroyResource();
		}

		// Implementation of the IDisposable interface
		public void Dispose()
		{
			// Invoke the worker dispose method
			Dispose(true);

			// Supress calling the finalizer, since we did an explicit cleanup already
			GC.SuppressFinalize(this);
		}
	}
}
