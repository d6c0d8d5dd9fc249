using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    /// <summary>
    /// Wraps a native 2D sprite resource and exposes its material. Material builds a new wrapper on
    /// each read, even around a null pointer, so HasMaterial is the check to make first.
    /// </summary>
    public class Sprite2D : Resource
    {
        unsafe public Sprite2D(dratavex.Sprite2D *rawSprite2D) :
            base((dratavex.Resource*)rawSprite2D)
        {
        }

        unsafe public bool HasMaterial
        {
            get
            {
                return (GetMaterial((dratavex.Sprite2D*)resource_) != null) ? true : false;
            }
        }

        unsafe public Material Material
        {
            get
            {
                return new Material(GetMaterial((dratavex.Sprite2D*)resource_));
            }
        }
    }
}
