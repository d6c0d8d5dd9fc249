// Stand-in for the native 3D engine (C++): the engine's native types, declared as unmanaged structs
// with the fields the wrapper names. Types whose objects the stand-in creates carry the size their
// field offsets need, so blocks allocated at sizeof(T) hold every field the program sets.
global using KeyComparer = std.KeyComparer;

using System.Runtime.InteropServices;

namespace dratavex
{
    /// <summary>
    /// Entities (offsets read by NativeHelpers): node flags 16, type flags 20, id 24, name 28, reference
    /// count 60, parent 64, children 72 (count 80), processor 88, position 376, orientation 388,
    /// scale 416, octree link 432, definition 448, bounds 476, transforms 512 and 576, enabled 712.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 720)]
    public struct Entity
    {
        [FieldOffset(432)]
        public OctreeLink OctreeLink_;
    }

    /// <summary>
    /// Link of an entity in its scene's octree: the next link and the octree it is in.
    /// </summary>
    public unsafe struct OctreeLink
    {
        public OctreeLink* Next_;
        public EntityOctree* Octree_;
    }

    /// <summary>
    /// The resources a container holds, in the order they were added.
    /// </summary>
    public unsafe struct ResourceTable
    {
        public void** Items_;
        public int Count_;
        public int Capacity_;
    }
}

namespace dratavex
{
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct Actor { }
    public unsafe struct AnimatedInstance { }
    public unsafe struct Billboard { }
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct BillboardEntity { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public unsafe struct BoundingBox { }
    public unsafe struct CScriptFunction { }
    public unsafe struct CScriptFunctionContainer { }
    public unsafe struct CScriptProcessor { }
    [StructLayout(LayoutKind.Sequential, Size = 1572)]
    public unsafe struct Camera { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct Circle2 { }
    public unsafe struct CollisionGeometry { }
    public unsafe struct CollisionGeometryContainer { }
    public unsafe struct CollisionManager { }
    public unsafe struct Control { }
    public unsafe struct Engine { }
    public unsafe struct EngineCreateResult
    {
        public enum Type
        {
            EngineCreateResult_Success,
            EngineCreateResult_UnableToInitialiseEngine,
            EngineCreateResult_UnableToInitialisePakLibrary,
            EngineCreateResult_UnableToInitialiseZipLibrary,
            EngineCreateResult_UnableToInitialiseGraphics,
            EngineCreateResult_UnableToInitialiseWebSaveSystem,
            EngineCreateResult_UnableToInitialiseInput,
            EngineCreateResult_UnableToInitialiseAudio,
        }
    }
    public unsafe struct EntityContainer { }
    public unsafe struct EntityDefinition { }
    public unsafe struct EntityDefinitionContainer { }
    public unsafe struct EntityOctree { }
    public unsafe struct EntityRegistry { }
    [StructLayout(LayoutKind.Sequential, Size = 1572)]
    public unsafe struct FreeCamera { }
    public unsafe struct Interaction { }
    public unsafe struct InteractionContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct InteractionEntity { }
    public unsafe struct InteractionPage { }
    public unsafe struct InteractionRegistry { }
    public unsafe struct InteractionTable { }
    public unsafe struct KeyComparer { }
    public unsafe struct KeyValueStorage { }
    public unsafe struct Layout { }
    public unsafe struct LayoutContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 1496)]
    public unsafe struct Light
    {
        public enum Type
        {
            POINT = 1,
            SPOT = 2,
            DIRECTIONAL = 3,
        }
    }
    public unsafe struct MapBase2
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct MapNodeAllocator { }
    public unsafe struct Material { }
    public unsafe struct MaterialAllocatorTag { }
    public unsafe struct MaterialContainer { }
    public unsafe struct MaterialFile
    {
        public unsafe struct loaded_material { }
    }
    public unsafe struct MaterialList { }
    public unsafe struct MaterialListBase { }
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public unsafe struct Matrix4 { }
    public unsafe struct MemoryOwner { }
    public unsafe struct Model { }
    public unsafe struct ModelContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct NPC { }
    public unsafe struct NativeCellCopier { }
    public unsafe struct NativeCopyAssigner { }
    public unsafe struct NativeCopyForwarder { }
    public unsafe struct NativeCopyHelper { }
    public unsafe struct NativeEntityDefinitionTable { }
    public unsafe struct NativeEntityLookup { }
    public unsafe struct NativeListCopier { }
    public unsafe struct NativeMaterialCache { }
    public unsafe struct NativeModelCache { }
    public unsafe struct NativeNodeCopier { }
    public unsafe struct NativeParticleCache { }
    public unsafe struct NativeRangeCopier { }
    public unsafe struct NativeSlotCopier { }
    public unsafe struct NativeTableCopier { }
    public unsafe struct NativeTextureCache { }
    public unsafe struct NativeValueC { }
    [StructLayout(LayoutKind.Sequential, Size = 104)]
    public unsafe struct Node { }
    public unsafe struct NodeAllocator2 { }
    public unsafe struct PageControl { }
    public unsafe struct PageLinkCommand { }
    public unsafe struct ParticleAnimation { }
    public unsafe struct ParticleAnimationBuilder { }
    public unsafe struct ParticleAnimationContainer { }
    /// <summary>
    /// One event of a timeline: its type, then up to ten floats (or the billboard pointer).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)]
    public unsafe struct ParticleAnimationEvent
    {
        public enum Type
        {
            Alpha,
            AngularSpeed,
            Billboard,
            Colour,
            ColourRGB,
            Damping,
            End,
            Gravity,
            ResetTranslation,
            Rotate,
            Rotation,
            Scale,
            Speed,
            SpeedMultiplier,
            Translation,
            Transparency,
            Velocity,
            VelocityRotate,
            Wait,
        }
    }
    public unsafe struct ParticleAnimationStore { }
    public unsafe struct ParticleSystem { }
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct Player { }
    public unsafe struct QueueBase
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct QueueKeyStorage { }
    public unsafe struct Render2DManager { }
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public unsafe struct RenderCommand { }
    public unsafe struct RenderTarget { }
    public unsafe struct RenderTargetContainer { }
    public unsafe struct RenderTargetManager { }
    [StructLayout(LayoutKind.Sequential, Size = 1552)]
    public unsafe struct RenderableEntity { }
    public unsafe struct Resource { }
    public unsafe struct ResourceManager
    {
        public enum Type
        {
            Model,
            Texture,
            Material,
            CollisionGeometry,
            Billboard,
            ParticleAnimation,
            EntityDefinition,
            Interaction,
            Layout,
            Sprite2D,
            String,
        }
    }
    [StructLayout(LayoutKind.Sequential, Size = 1712)]
    public unsafe struct SceneGraph { }
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    public unsafe struct Segment { }
    public unsafe struct SetBase
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct SetKeyStorage { }
    public unsafe struct SetNodeAllocator { }
    public unsafe struct SizeProbe { }
    [StructLayout(LayoutKind.Sequential, Size = 1576)]
    public unsafe struct SplineEntity
    {
        public enum add_point_style
        {
            AddPointStyle_LineSegment,
            AddPointStyle_Curve,
            AddPointStyle_Terminate,
        }
    }
    public unsafe struct Sprite2D { }
    public unsafe struct Sprite2DContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 104)]
    public unsafe struct StateEntity { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    public unsafe struct String { }
    public unsafe struct StringHolder { }
    public unsafe struct StringResource { }
    public unsafe struct Texture { }
    public unsafe struct TextureContainer { }
    public unsafe struct TreeMap { }
    public unsafe struct TreeSet
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct UTF16 { }
    public unsafe struct Variable { }
    public unsafe struct VariableContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct Vector2 { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct Vector3 { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public unsafe struct Vector4 { }
    public unsafe struct World { }
}
namespace std
{
    public unsafe struct AnimationStateList { }
    public unsafe struct BlockIterator
    {
        private void* _Ptr;
    }
    public unsafe struct CurveAllocatorBase { }
    public unsafe struct DefinitionMap { }
    public unsafe struct EventConstIterator
    {
        private void* _Ptr;
    }
    public unsafe struct EventIterator
    {
        private void* _Ptr;
    }
    public unsafe struct EventVectorHead { }
    public unsafe struct EventVectorIterator
    {
        private void* _Ptr;
    }
    public unsafe struct InteractionEntry { }
    public unsafe struct InteractionMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct InteractionTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct KeyComparer { }
    public unsafe struct ListMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
    }
    public class ListMapNodes : ListMapTree { }
    public class ListMapTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct ListMapValue { }
    public unsafe struct MapBase
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct MapEntry { }
    public unsafe struct MapEntryAllocator { }
    public unsafe struct MapNodeAllocator { }
    public unsafe struct MapNodeBase
    {
        public unsafe struct _Node { }
    }
    public unsafe struct MapRangePair { }
    public class MapTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct NativeCurveCopier { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public unsafe struct NativeTimeline { }
    public unsafe struct NativeTrackCopier { }
    public unsafe struct NodeAllocator { }
    public unsafe struct NodeDeallocator { }
    public unsafe struct NodeFactory { }
    public unsafe struct OrderedMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct OrderedMapNodes
    {
        public unsafe struct _Node { }
    }
    public unsafe struct QueueNodeBase
    {
        public unsafe struct _Node { }
    }
    public unsafe struct SetBase2
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct SetEntry { }
    public unsafe struct SetHolder { }
    public unsafe struct SetNodeBase
    {
        public unsafe struct _Node { }
    }
    public unsafe struct SetStorage { }
    public unsafe struct SetTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct SizeLimits { }
    public unsafe struct SortedMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct SortedMapNodes
    {
        public unsafe struct _Node { }
    }
    public unsafe struct SortedMapValue { }
    public unsafe struct SortedSet
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct SortedSetNodes
    {
        public unsafe struct _Node { }
    }
    public unsafe struct SortedSetValue { }
    public unsafe struct StdList
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct StdListAllocator { }
    public unsafe struct StdListStorage { }
    public unsafe struct StdListTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct StdListValue { }
    public unsafe struct StdMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public class StdMapTree : MapTree { }
    public unsafe struct StdSet
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct StorageBlock { }
    public unsafe struct StorageOwner { }
    public unsafe struct StringMapTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct StringSet
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
        public unsafe struct iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct StringSetElement { }
    public unsafe struct StringSetNodes
    {
        public unsafe struct _Node { }
    }
    public unsafe struct StringSetTree
    {
        public unsafe struct _Node { }
    }
    public unsafe struct TrackAllocatorBase { }
    public unsafe struct TreeMapNodeBase
    {
        public unsafe struct _Node { }
    }
    public unsafe struct TreeSetNodeBase
    {
        public unsafe struct _Node { }
    }
    public unsafe struct TypelessVectorAllocator { }
    public unsafe struct ValueMap
    {
        public unsafe struct const_iterator
        {
            private void* _Ptr;
        }
    }
    public unsafe struct ValueMapNodes
    {
        public unsafe struct _Node { }
    }
    public unsafe struct ValueMapValue { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public unsafe struct VectorBase { }
    public unsafe struct VectorHead { }
    public unsafe struct _Nonscalar_ptr_iterator_tag { }
    public unsafe struct _Range_checked_iterator_tag { }
    public unsafe struct _Swap_move_tag { }
    public unsafe struct _Undefined_move_tag { }
    public unsafe struct bidirectional_iterator_tag { }
    public unsafe struct random_access_iterator_tag { }
}

namespace dratavexprivate
{
    public unsafe struct PooledString { }
    public unsafe struct Utf16Buffer { }
    public unsafe struct Utf16BufferData { }
    public unsafe struct utf16_t { }
}
