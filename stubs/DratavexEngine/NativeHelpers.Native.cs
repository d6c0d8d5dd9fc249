// Stand-in for the native 3D engine (C++): the NativeHelpers members that the wrapper and the rest
// of NativeHelpers call and that stand for engine work or native fields, and the engine's singletons.
// Native objects are zeroed blocks of unmanaged memory (see NativeHeap); the layouts follow the
// offsets the NativeHelpers methods read, and fields of the stand-in's own are pointer-width.
using System;
using System.Runtime.InteropServices;
using TreeMapNode = std.TreeMapNodeBase._Node;
using TreeSetNode = std.TreeSetNodeBase._Node;
using QueueNode = std.QueueNodeBase._Node;
using OrderedMapNode = std.OrderedMapNodes._Node;
using StringSetNode = std.StringSetNodes._Node;
using InteractionNode = std.InteractionTree._Node;

internal unsafe partial class NativeHelpers
{
    internal struct RawCharString
    {
        private sbyte* chars_;
    }

    // The engine's singletons; CreateEngine sets them and ShutdownEngine clears them.
    internal static dratavex.EntityContainer* EntityContainerInstance;
    internal static dratavex.EntityDefinitionContainer* EntityDefinitionContainerInstance;
    internal static dratavex.ResourceManager* ResourceManagerInstance;
    internal static dratavex.InteractionContainer* InteractionContainerInstance;
    internal static dratavex.CollisionGeometryContainer* CollisionGeometryContainerInstance;
    internal static dratavex.CollisionManager* CollisionManagerInstance;
    internal static dratavex.LayoutContainer* LayoutContainerInstance;
    internal static dratavex.Sprite2DContainer* Sprite2DContainerInstance;
    internal static dratavex.VariableContainer* VariableContainerInstance;
    internal static dratavex.CScriptFunctionContainer* ScriptFunctionContainerInstance;
    internal static dratavex.ParticleAnimationContainer* animationContainer;
    internal static dratavex.MaterialContainer* m_materialContainer;
    internal static dratavex.ModelContainer* m_modelContainer;
    internal static dratavex.TextureContainer* m_textureContainer;
    internal static dratavex.RenderTargetManager* m_renderTargetManager;
    internal static dratavex.RenderTargetContainer* renderTargetmanager;
    internal static dratavex.Render2DManager* render2dManager;

    // C runtime
    internal static double Sin(double x) { return Math.Sin(x); }
    internal static double Cos(double x) { return Math.Cos(x); }
    internal static double Abs(double x) { return Math.Abs(x); }
    internal static double Sqrt(double x) { return Math.Sqrt(x); }

    internal static void delete(void* pointer)
    {
        FreeNativeBuffer(pointer);
    }

    internal static void FreeNativeBuffer(void* buffer)
    {
        NativeHeap.Free(buffer);
    }

    internal static int CompareStrings(sbyte* left, sbyte* right)
    {
        // strcmp: a null buffer reads as the empty string.
        int index = 0;
        while (true)
        {
            byte l = left == null ? (byte)0 : (byte)left[index];
            byte r = right == null ? (byte)0 : (byte)right[index];
            if (l != r)
            {
                return l < r ? -1 : 1;
            }
            if (l == 0)
            {
                return 0;
            }
            index++;
        }
    }

    // Strings always keep their characters in a separate buffer: on 64-bit the buffer pointer at
    // offset 4 covers the inline storage at offset 8.
    internal static void AssignString(dratavex.String* str, sbyte* charString, uint offset)
    {
        int length = 0;
        if (charString != null)
        {
            charString += offset;
            while (charString[length] != 0)
            {
                length++;
            }
        }
        sbyte* buffer = (sbyte*)NativeHeap.Allocate(length + 1);
        for (int index = 0; index < length; index++)
        {
            buffer[index] = charString[index];
        }
        DestroyString(str);
        *(sbyte**)((byte*)str + StringBufferOffset) = buffer;
    }

    internal static void DestroyString(dratavex.String* str)
    {
        FreeStringBuffer(str);
        *(sbyte**)((byte*)str + StringBufferOffset) = null;
    }

    internal static void CopyBufferData(dratavexprivate.Utf16BufferData* target, dratavexprivate.Utf16BufferData* source)
    {
        // The characters (zero-terminated UTF-16) are copied into a buffer of the target's own.
        char* from = *(char**)((byte*)source + 8);
        int length = 0;
        while (from != null && from[length] != '\0')
        {
            length++;
        }
        char* buffer = (char*)NativeHeap.Allocate((length + 1) * 2);
        for (int index = 0; index < length; index++)
        {
            buffer[index] = from[index];
        }
        NativeHeap.Free(*(char**)((byte*)target + 8));
        *(char**)((byte*)target + 8) = buffer;
    }

    // The vector allocators hold no state, so exchanging them changes nothing.
    internal static void dft(std.TypelessVectorAllocator* target, std.TypelessVectorAllocator* source)
    {
    }

    // Node storage: three links, a 36-byte value, the colour and nil bytes (52 bytes a node).
    private const int TreeNodeSize = 52;

    /// <summary>
    /// These allocators return zero-filled blocks; C++ standard allocators return uninitialized
    /// storage.
    /// </summary>
    internal static std.MapTree._Node* AllocateNodeMemory(uint count, int hint)
    {
        return (std.MapTree._Node*)NativeHeap.Allocate((int)count * TreeNodeSize);
    }

    internal static TreeSetNode* AllocateTreeNodeStorage(uint count, int hint)
    {
        return (TreeSetNode*)NativeHeap.Allocate((int)count * TreeNodeSize);
    }

    internal static OrderedMapNode* AllocateNodeArray(uint count, void* hint)
    {
        return (OrderedMapNode*)NativeHeap.Allocate((int)count * TreeNodeSize);
    }

    internal static dratavex.MaterialFile.loaded_material* AllocateMaterialStorage(uint count, int hint)
    {
        return (dratavex.MaterialFile.loaded_material*)NativeHeap.Allocate((int)count * 36);
    }

    internal static std.NativeTimeline* AllocateTimelines(uint count, int hint)
    {
        return (std.NativeTimeline*)NativeHeap.Allocate((int)count * 16);
    }

    internal static dratavex.ParticleAnimationEvent* AllocateEventArray(uint count, int hint)
    {
        return (dratavex.ParticleAnimationEvent*)NativeHeap.Allocate((int)count * 44);
    }

    /// <summary>
    /// This and the two helpers below throw InvalidOperationException, whereas the C++ standard
    /// library's vector throws std::length_error when it grows too long.
    /// </summary>
    internal static void ThrowVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static void ThrowEventVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static void ThrowMaterialLengthError()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    // Tree walks (links at 0, 4 and 8, value at 12, sentinel byte at 49)
    internal static TreeMapNode** GetTreeMapRootLink(dratavex.TreeMap* map)
    {
        return (TreeMapNode**)((byte*)*(TreeMapNode**)((byte*)map + 4) + 4);
    }

    internal static sbyte* GetTreeMapNodeNilFlag(TreeMapNode* node)
    {
        return (sbyte*)((byte*)node + NodeIsNilOffset);
    }

    internal static TreeMapNode** GetTreeMapNodeLeftLink(TreeMapNode* node)
    {
        return (TreeMapNode**)node;
    }

    internal static TreeMapNode** GetTreeMapNodeRightLink(TreeMapNode* node)
    {
        return (TreeMapNode**)((byte*)node + 8);
    }

    internal static dratavex.String* GetTreeMapNodeKey(TreeMapNode* node)
    {
        return (dratavex.String*)((byte*)node + 12);
    }

    internal static sbyte* GetTreeSetNodeNilFlag(TreeSetNode* node)
    {
        return (sbyte*)((byte*)node + NodeIsNilOffset);
    }

    internal static TreeSetNode** GetTreeSetNodeLeftLink(TreeSetNode* node)
    {
        return (TreeSetNode**)node;
    }

    internal static TreeSetNode** GetTreeSetNodeParentLink(TreeSetNode* node)
    {
        return (TreeSetNode**)((byte*)node + 4);
    }

    internal static TreeSetNode** GetTreeSetNodeRightLink(TreeSetNode* node)
    {
        return (TreeSetNode**)((byte*)node + 8);
    }

    internal static TreeSetNode* FindTreeSetMaxNode(TreeSetNode* node)
    {
        while (*GetTreeSetNodeNilFlag(*GetTreeSetNodeRightLink(node)) == 0)
        {
            node = *GetTreeSetNodeRightLink(node);
        }
        return node;
    }

    internal static dratavex.QueueBase.iterator* SetQueueIteratorNode(dratavex.QueueBase.iterator* iterator, QueueNode* node)
    {
        *(QueueNode**)iterator = node;
        return iterator;
    }

    internal static dratavex.QueueKeyStorage* GetQueueIteratorElement(dratavex.QueueBase.iterator* iterator)
    {
        return GetQueueNodeValueRef(*(QueueNode**)iterator);
    }

    internal static dratavex.QueueKeyStorage* GetQueueNodeValueRef(QueueNode* node)
    {
        return (dratavex.QueueKeyStorage*)((byte*)node + 12);
    }

    internal static dratavex.String* AsQueueKeyString(dratavex.QueueKeyStorage* value)
    {
        return (dratavex.String*)value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqualQueueIterator(dratavex.QueueBase.const_iterator* left, dratavex.QueueBase.const_iterator* right)
    {
        return *(QueueNode**)left == *(QueueNode**)right;
    }

    internal static void IncrementQueueConstIterator(dratavex.QueueBase.const_iterator* iterator)
    {
        QueueNode** current = (QueueNode**)iterator;
        if (*GetQueueNodeNilFlag(*current) != 0)
        {
            return;
        }
        if (*GetQueueNodeNilFlag(*GetQueueNodeRightLink(*current)) == 0)
        {
            QueueNode* node = *GetQueueNodeRightLink(*current);
            while (*GetQueueNodeNilFlag(*GetQueueNodeLeftLink(node)) == 0)
            {
                node = *GetQueueNodeLeftLink(node);
            }
            *current = node;
        }
        else
        {
            QueueNode* parent;
            while (true)
            {
                parent = *GetQueueNodeParentLink(*current);
                if (*GetQueueNodeNilFlag(parent) != 0 || *current != *GetQueueNodeRightLink(parent))
                {
                    break;
                }
                *current = parent;
            }
            *current = parent;
        }
    }

    internal static QueueNode* FindQueueLowerBoundNode(dratavex.QueueBase* queue, dratavex.String* key)
    {
        QueueNode* node = *GetQueueNodeParentLink(*(QueueNode**)((byte*)queue + 4));
        QueueNode* bound = *(QueueNode**)((byte*)queue + 4);
        while (*GetQueueNodeNilFlag(node) == 0)
        {
            if (CompareStringKeysLess((std.KeyComparer*)queue, GetQueueNodeKey(node), key))
            {
                node = *GetQueueNodeRightLink(node);
            }
            else
            {
                bound = node;
                node = *GetQueueNodeLeftLink(node);
            }
        }
        return bound;
    }

    internal static InteractionNode** GetInteractionLeftLink(InteractionNode* node)
    {
        return (InteractionNode**)node;
    }

    internal static std.InteractionEntry* GetInteractionNodeStorage(InteractionNode* node)
    {
        return (std.InteractionEntry*)((byte*)node + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InteractionIteratorEquals(std.InteractionMap.const_iterator* left, std.InteractionMap.const_iterator* right)
    {
        return *(InteractionNode**)left == *(InteractionNode**)right;
    }

    internal static void StepInteractionIterator(std.InteractionMap.const_iterator* iterator)
    {
        InteractionNode** current = (InteractionNode**)iterator;
        if (*((byte*)*current + NodeIsNilOffset) != 0)
        {
            return;
        }
        InteractionNode* right = *(InteractionNode**)((byte*)*current + 8);
        if (*((byte*)right + NodeIsNilOffset) == 0)
        {
            while (*((byte*)*GetInteractionLeftLink(right) + NodeIsNilOffset) == 0)
            {
                right = *GetInteractionLeftLink(right);
            }
            *current = right;
        }
        else
        {
            InteractionNode* parent;
            while (true)
            {
                parent = *(InteractionNode**)((byte*)*current + 4);
                if (*((byte*)parent + NodeIsNilOffset) != 0 || *current != *(InteractionNode**)((byte*)parent + 8))
                {
                    break;
                }
                *current = parent;
            }
            *current = parent;
        }
    }

    internal static OrderedMapNode** OrderedMapLeftLinkOf(OrderedMapNode* node)
    {
        return (OrderedMapNode**)node;
    }

    internal static OrderedMapNode** OrderedMapParentLinkOf(OrderedMapNode* node)
    {
        return (OrderedMapNode**)((byte*)node + 4);
    }

    internal static OrderedMapNode** OrderedMapRightLinkOf(OrderedMapNode* node)
    {
        return (OrderedMapNode**)((byte*)node + 8);
    }

    internal static sbyte* OrderedMapNilFlagOf(OrderedMapNode* node)
    {
        return (sbyte*)((byte*)node + NodeIsNilOffset);
    }

    internal static OrderedMapNode** OrderedMapRootLinkOf(std.OrderedMap* map)
    {
        return OrderedMapParentLinkOf(*(OrderedMapNode**)((byte*)map + 4));
    }

    internal static dratavexprivate.PooledString* OrderedMapValueSlotOf(OrderedMapNode* node)
    {
        return (dratavexprivate.PooledString*)((byte*)node + 12);
    }

    internal static OrderedMapNode* OrderedMapMaximumNode(OrderedMapNode* node)
    {
        while (*OrderedMapNilFlagOf(*OrderedMapRightLinkOf(node)) == 0)
        {
            node = *OrderedMapRightLinkOf(node);
        }
        return node;
    }

    internal static std.OrderedMap.iterator* OrderedMapIteratorInit(std.OrderedMap.iterator* iterator, OrderedMapNode* node)
    {
        *(OrderedMapNode**)iterator = node;
        return iterator;
    }

    internal static StringSetNode** StringSetRootLinkOf(std.StringSet* set)
    {
        return (StringSetNode**)((byte*)*(StringSetNode**)((byte*)set + 4) + 4);
    }

    internal static sbyte* StringSetNilFlagOf(StringSetNode* node)
    {
        return (sbyte*)((byte*)node + NodeIsNilOffset);
    }

    internal static StringSetNode** StringSetLeftLinkOf(StringSetNode* node)
    {
        return (StringSetNode**)node;
    }

    internal static StringSetNode** StringSetRightLinkOf(StringSetNode* node)
    {
        return (StringSetNode**)((byte*)node + 8);
    }

    internal static std.StringSet.iterator* StringSetIteratorInit(std.StringSet.iterator* iterator, StringSetNode* node)
    {
        *(StringSetNode**)iterator = node;
        return iterator;
    }

    internal static uint GetTreeSize(std.SetBase2* set)
    {
        return *(uint*)((byte*)set + 8);
    }

    internal static void EqualRange(std.MapBase* map, std.MapRangePair* output, dratavex.String* key)
    {
        // Keys are unique, so the range is the lower bound and, on a match, the node after it.
        std.StringMapTree._Node* lower = FindMapLowerBound(map, key);
        std.MapBase.const_iterator upper;
        *(std.StringMapTree._Node**)&upper = lower;
        if (*GetNodeIsNilPtr(lower) == 0 && !CompareStringKeysLess((std.KeyComparer*)map, key, GetNodeKey3(lower)))
        {
            IncrementMapIterator(&upper);
        }
        ((std.StringMapTree._Node**)output)[0] = lower;
        ((std.StringMapTree._Node**)output)[1] = *(std.StringMapTree._Node**)&upper;
    }


    internal static void CopyRenderCommand(dratavex.RenderCommand* target, dratavex.RenderCommand* renderCommand)
    {
        *target = *renderCommand;
    }

    // Particle timelines: vectors (first, last, end at 4, 8, 12) of 44-byte events.
    internal static void ConstructVector16(std.VectorBase* vector)
    {
        *(void**)((byte*)vector + 4) = null;
        *(void**)((byte*)vector + 8) = null;
        *(void**)((byte*)vector + 12) = null;
    }

    internal static void DestroyVector16(std.VectorBase* vector)
    {
        FreeVectorBuffer(vector);
    }

    internal static void DestroyRange16(std.NativeTimeline* first, std.NativeTimeline* last, std.NativeCurveCopier* allocator)
    {
        DestroyRange16(first, last, allocator, GetPointerTag(&first, &last));
    }

    internal static void DestroyEventRangeTagged(dratavex.ParticleAnimationEvent* first, dratavex.ParticleAnimationEvent* last, std.NativeTrackCopier* allocator)
    {
        DestroyEventRangeTagged(first, last, allocator, GetPointerIteratorTag(&first, &last));
    }

    // Events hold plain values; destroying one frees nothing.
    internal static void DestroyAt(std.NativeTrackCopier* allocator, dratavex.ParticleAnimationEvent* eventPointer)
    {
    }

    internal static void ConstructEvent(dratavex.ParticleAnimationEvent* target, dratavex.ParticleAnimationEvent* value)
    {
        Buffer.MemoryCopy(value, target, 44, 44);
    }

    internal static void ConstructTimeline(std.NativeTimeline* target, std.NativeTimeline* value)
    {
        if (ReserveEvents(target, GetEventCountFromRange(value)))
        {
            *(dratavex.ParticleAnimationEvent**)((byte*)target + 8) = CopyEventRange(target, *(dratavex.ParticleAnimationEvent**)((byte*)value + 4), *(dratavex.ParticleAnimationEvent**)((byte*)value + 8), *(dratavex.ParticleAnimationEvent**)((byte*)target + 4));
        }
    }

    internal static void ClearEvents(std.NativeTimeline* timeline)
    {
        DestroyEventRange(timeline, *(dratavex.ParticleAnimationEvent**)((byte*)timeline + 4), *(dratavex.ParticleAnimationEvent**)((byte*)timeline + 8));
        *(dratavex.ParticleAnimationEvent**)((byte*)timeline + 8) = *(dratavex.ParticleAnimationEvent**)((byte*)timeline + 4);
    }

    internal static dratavex.ParticleAnimationEvent* CopyEvents(dratavex.ParticleAnimationEvent* first, dratavex.ParticleAnimationEvent* last, dratavex.ParticleAnimationEvent* destination)
    {
        for (; first != last; first = (dratavex.ParticleAnimationEvent*)((byte*)first + 44))
        {
            Buffer.MemoryCopy(first, destination, 44, 44);
            destination = (dratavex.ParticleAnimationEvent*)((byte*)destination + 44);
        }
        return destination;
    }

    internal static void FillEventSpan(dratavex.ParticleAnimationEvent* first, dratavex.ParticleAnimationEvent* last, dratavex.ParticleAnimationEvent* value)
    {
        for (; first != last; first = (dratavex.ParticleAnimationEvent*)((byte*)first + 44))
        {
            Buffer.MemoryCopy(value, first, 44, 44);
        }
    }

    internal static dratavex.ParticleAnimationEvent* UninitCopyEventRange(std.EventConstIterator first, std.EventConstIterator last, dratavex.ParticleAnimationEvent* destination, std.NativeTrackCopier* allocator)
    {
        return UninitCopyEventPointers(*(dratavex.ParticleAnimationEvent**)&first, *(dratavex.ParticleAnimationEvent**)&last, destination, allocator);
    }

    internal static dratavex.ParticleAnimationEvent* UninitCopyEventPointers(dratavex.ParticleAnimationEvent* first, dratavex.ParticleAnimationEvent* last, dratavex.ParticleAnimationEvent* destination, std.NativeTrackCopier* allocator)
    {
        for (; first != last; first = (dratavex.ParticleAnimationEvent*)((byte*)first + 44))
        {
            FillEvent(allocator, destination, first);
            destination = (dratavex.ParticleAnimationEvent*)((byte*)destination + 44);
        }
        return destination;
    }

    internal static void UninitFillEvents(dratavex.ParticleAnimationEvent* destination, uint count, dratavex.ParticleAnimationEvent* value, std.NativeTrackCopier* allocator)
    {
        for (uint index = 0; index < count; index++)
        {
            FillEvent(allocator, (dratavex.ParticleAnimationEvent*)((byte*)destination + index * 44), value);
        }
    }

    internal static std.NativeTimeline* UninitCopyTimelines(std.NativeTimeline* first, std.NativeTimeline* last, std.NativeTimeline* destination, std.NativeCurveCopier* allocator)
    {
        for (; first != last; first = (std.NativeTimeline*)((byte*)first + 16))
        {
            ConstructAt(allocator, destination, first);
            destination = (std.NativeTimeline*)((byte*)destination + 16);
        }
        return destination;
    }

    internal static void UninitFillTimelines(std.NativeTimeline* destination, uint count, std.NativeTimeline* value, std.NativeCurveCopier* allocator)
    {
        for (uint index = 0; index < count; index++)
        {
            ConstructAt(allocator, (std.NativeTimeline*)((byte*)destination + index * 16), value);
        }
    }



    internal static dratavex.ParticleAnimation* FindCachedAnimation(dratavex.NativeParticleCache* cache, sbyte* identifier, sbyte* className)
    {
        return (dratavex.ParticleAnimation*)NativeHeap.FindByName((dratavex.ResourceTable*)cache, identifier);
    }

    internal static dratavex.EntityDefinition* LookupEntityDefinition(dratavex.EntityRegistry* registry, sbyte* identifier, sbyte* className)
    {
        return (dratavex.EntityDefinition*)NativeHeap.FindByName((dratavex.ResourceTable*)registry, identifier);
    }

    internal static dratavex.Interaction* LookupInteraction(dratavex.InteractionTable* table, sbyte* identifier, sbyte* classname)
    {
        return (dratavex.Interaction*)NativeHeap.FindByName((dratavex.ResourceTable*)table, identifier);
    }

    // Segment: start at 0, end at 12, direction at 24, length at 36, flag at 44.
    internal static void SetSegmentPoints(dratavex.Segment* segment, dratavex.Vector3* segmentStart, dratavex.Vector3* segmentEnd)
    {
        float* start = (float*)segmentStart;
        float* end = (float*)segmentEnd;
        InitVector3((dratavex.Vector3*)segment, start[0], start[1], start[2]);
        InitVector3((dratavex.Vector3*)((byte*)segment + 12), end[0], end[1], end[2]);
        SubtractVector3((dratavex.Vector3*)segmentEnd, (dratavex.Vector3*)((byte*)segment + 24), (dratavex.Vector3*)segmentStart);
        *(float*)((byte*)segment + 36) = SquareRootFloat(SquaredLength((dratavex.Vector3*)((byte*)segment + 24)));
        UpdateSegmentFlag(segment);
    }

    // Entity transform: local = scale * rotation(x, y, z) * translation, for row vectors; the world
    // transform is the local one times the parent's world transform.
    private const int LocalTransformOffset = 512;
    private const int WorldTransformOffset = 576;

    internal static dratavex.Matrix4* GetEntityLocalTransform(dratavex.Entity* entity)
    {
        return (dratavex.Matrix4*)((byte*)entity + LocalTransformOffset);
    }

    internal static dratavex.Matrix4* GetEntityWorldTransform(dratavex.Entity* entity)
    {
        return (dratavex.Matrix4*)((byte*)entity + WorldTransformOffset);
    }

    internal static void UpdateEntityTransform(dratavex.Entity* entity)
    {
        float* scale = stackalloc float[16];
        float* rotationTranslation = stackalloc float[16];
        SetScaleMatrix((dratavex.Matrix4*)scale, GetEntityOffset(entity));
        SetRotationTranslationMatrix((dratavex.Matrix4*)rotationTranslation, GetEntityOrientation(entity), GetEntityPosition(entity));
        MultiplyMatrices((float*)GetEntityLocalTransform(entity), scale, rotationTranslation);
        dratavex.Node* parent = GetNodeParent((dratavex.Node*)entity);
        if (parent != null && IsNodeFlagged(parent))
        {
            MultiplyMatrices((float*)GetEntityWorldTransform(entity), (float*)GetEntityLocalTransform(entity), (float*)GetEntityWorldTransform((dratavex.Entity*)parent));
        }
        else
        {
            Buffer.MemoryCopy(GetEntityLocalTransform(entity), GetEntityWorldTransform(entity), 64, 64);
        }
        for (int index = 0; index < GetNodeChildCount((dratavex.Node*)entity); index++)
        {
            dratavex.Node* child = GetNodeChild((dratavex.Node*)entity, index);
            if (IsNodeFlagged(child))
            {
                UpdateEntityTransform((dratavex.Entity*)child);
            }
        }
    }

    internal static void SetRotationMatrix(dratavex.Matrix4* matrix, dratavex.Vector3* angles)
    {
        float* x = stackalloc float[16];
        float* y = stackalloc float[16];
        float* z = stackalloc float[16];
        float* xy = stackalloc float[16];
        SetRotationXMatrix((dratavex.Matrix4*)x, ((float*)angles)[0]);
        SetRotationYMatrix((dratavex.Matrix4*)y, ((float*)angles)[1]);
        SetRotationZMatrix((dratavex.Matrix4*)z, ((float*)angles)[2]);
        MultiplyMatrices(xy, x, y);
        MultiplyMatrices((float*)matrix, xy, z);
    }

    private static void MultiplyMatrices(float* result, float* left, float* right)
    {
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                float sum = 0f;
                for (int k = 0; k < 4; k++)
                {
                    sum += left[row * 4 + k] * right[k * 4 + column];
                }
                result[row * 4 + column] = sum;
            }
        }
    }

    // Bounds: minimum at 0, maximum at 12, radius at 24.
    internal static float GetBoundsRadius(dratavex.BoundingBox* bounds)
    {
        return *(float*)((byte*)bounds + 24);
    }

    // Scene graph nodes: the parent and a growable array of children, pointer-width fields the
    // stand-in keeps after the reference count at 60.
    private const int NodeParentFieldOffset = 64;
    private const int NodeChildrenOffset = 72;
    private const int NodeChildCountOffset = 80;
    private const int NodeChildCapacityOffset = 84;

    internal static int GetNodeReferenceCount(dratavex.Node* node)
    {
        return *(int*)((byte*)node + 60);
    }

    internal static dratavex.Node* GetNodeParent(dratavex.Node* node)
    {
        return *(dratavex.Node**)((byte*)node + NodeParentFieldOffset);
    }

    internal static int GetNodeChildCount(dratavex.Node* node)
    {
        return *(int*)((byte*)node + NodeChildCountOffset);
    }

    internal static dratavex.Node* GetNodeChild(dratavex.Node* node, int index)
    {
        return (*(dratavex.Node***)((byte*)node + NodeChildrenOffset))[index];
    }

    internal static void NodeAddChild(dratavex.Node* node, dratavex.Node* child)
    {
        int count = GetNodeChildCount(node);
        if (count == *(int*)((byte*)node + NodeChildCapacityOffset))
        {
            int capacity = count == 0 ? 4 : count * 2;
            dratavex.Node** grown = (dratavex.Node**)NativeHeap.Allocate(capacity * sizeof(dratavex.Node*));
            for (int index = 0; index < count; index++)
            {
                grown[index] = GetNodeChild(node, index);
            }
            NativeHeap.Free(*(dratavex.Node***)((byte*)node + NodeChildrenOffset));
            *(dratavex.Node***)((byte*)node + NodeChildrenOffset) = grown;
            *(int*)((byte*)node + NodeChildCapacityOffset) = capacity;
        }
        (*(dratavex.Node***)((byte*)node + NodeChildrenOffset))[count] = child;
        *(int*)((byte*)node + NodeChildCountOffset) = count + 1;
        *(dratavex.Node**)((byte*)child + NodeParentFieldOffset) = node;
    }

    internal static void NodeRemoveChild(dratavex.Node* node, dratavex.Node* child)
    {
        int count = GetNodeChildCount(node);
        for (int index = 0; index < count; index++)
        {
            if (GetNodeChild(node, index) == child)
            {
                MoveChild(node, index, count - 1);
                *(int*)((byte*)node + NodeChildCountOffset) = count - 1;
                *(dratavex.Node**)((byte*)child + NodeParentFieldOffset) = null;
                return;
            }
        }
    }

    // Moves the child at index to newIndex, shifting the children between them by one.
    private static void MoveChild(dratavex.Node* node, int index, int newIndex)
    {
        dratavex.Node** children = *(dratavex.Node***)((byte*)node + NodeChildrenOffset);
        dratavex.Node* moved = children[index];
        for (; index < newIndex; index++)
        {
            children[index] = children[index + 1];
        }
        for (; index > newIndex; index--)
        {
            children[index] = children[index - 1];
        }
        children[newIndex] = moved;
    }

    internal static void NodeMoveChildToTop(dratavex.Node* node, int index)
    {
        MoveChild(node, index, 0);
    }

    internal static void NodeMoveChildUp(dratavex.Node* node, int index)
    {
        if (index > 0)
        {
            MoveChild(node, index, index - 1);
        }
    }

    internal static void NodeMoveChildDown(dratavex.Node* node, int index)
    {
        if (index < GetNodeChildCount(node) - 1)
        {
            MoveChild(node, index, index + 1);
        }
    }

    internal static void NodeMoveChildToBottom(dratavex.Node* node, int index)
    {
        MoveChild(node, index, GetNodeChildCount(node) - 1);
    }

    internal static dratavex.CScriptProcessor* GetStateEntityProcessor(dratavex.StateEntity* entity)
    {
        return *(dratavex.CScriptProcessor**)((byte*)entity + 88);
    }

    internal static void SetStateEntityFlagged(dratavex.StateEntity* entity, [MarshalAs(UnmanagedType.U1)] bool flagged)
    {
        *((byte*)entity + 97) = (byte)(flagged ? 1 : 0);
    }

    // The definition an entity was made from sits after its octree link, at 448.
    internal static dratavex.EntityDefinition* GetEntityDefinition(dratavex.Entity* entity)
    {
        return *(dratavex.EntityDefinition**)((byte*)entity + 448);
    }

    internal static void SetEntityDefinition(dratavex.Entity* entity, dratavex.EntityDefinition* definition)
    {
        *(dratavex.EntityDefinition**)((byte*)entity + 448) = definition;
    }

    // A billboard entity's hit state follows its billboard pointer, at 1532.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBillboardHit(dratavex.BillboardEntity* billboardEntity)
    {
        return *((byte*)billboardEntity + 1532) != 0;
    }

    internal static void SetBillboardHit(dratavex.BillboardEntity* billboardEntity, [MarshalAs(UnmanagedType.U1)] bool hit)
    {
        *((byte*)billboardEntity + 1532) = (byte)(hit ? 1 : 0);
    }

    internal static void SetEntityInteraction(dratavex.InteractionEntity* entity, dratavex.Interaction* interaction)
    {
        *(dratavex.Interaction**)((byte*)entity + 1540) = interaction;
    }

    // The entity keeps its own reference on the model it is given (callers release the one
    // their lookup took).
    internal static void SetRenderableModel(dratavex.RenderableEntity* entity, dratavex.Model* model)
    {
        if (model != null)
        {
            *(int*)model += 1;
        }
        *(dratavex.Model**)((byte*)entity + 1444) = model;
    }

    internal static void SetRenderableCollisionGeometry(dratavex.RenderableEntity* entity, dratavex.CollisionGeometry* geometry)
    {
        *(dratavex.CollisionGeometry**)((byte*)entity + 1444 + sizeof(void*)) = geometry;
    }

    internal static void SetBillboard(dratavex.BillboardEntity* billboardEntity, dratavex.Billboard* billboard)
    {
        *(dratavex.Billboard**)((byte*)billboardEntity + 1524) = billboard;
    }

    // Resources: type at 4, id at 8, name at 12, file name at 44.
    internal static sbyte* GetResourceFileName(dratavex.Resource* resource)
    {
        return GetStringChars((dratavex.String*)((byte*)resource + 44));
    }

    internal static void DestroyBillboardResource(dratavex.ResourceManager* resourceManager, dratavex.Billboard* billboard)
    {
        NativeHeap.Remove((dratavex.ResourceTable*)resourceManager, billboard);
        NativeHeap.DestroyResource((dratavex.Resource*)billboard);
    }

    // Models: bounds at 216; the VBS and character flags follow them.
    internal static float GetModelHeight(dratavex.Model* model)
    {
        float* bounds = (float*)GetModelBounds(model);
        return bounds[4] - bounds[1];
    }

    internal static float GetModelWidth(dratavex.Model* model)
    {
        float* bounds = (float*)GetModelBounds(model);
        return bounds[3] - bounds[0];
    }

    internal static float GetModelDepth(dratavex.Model* model)
    {
        float* bounds = (float*)GetModelBounds(model);
        return bounds[5] - bounds[2];
    }

    internal static float GetModelBase(dratavex.Model* model)
    {
        return ((float*)GetModelBounds(model))[1];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModelVbs(dratavex.Model* model)
    {
        return *((byte*)model + 244) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModelCharacter(dratavex.Model* model)
    {
        return *((byte*)model + 245) != 0;
    }

    // Only a character model has a skeleton; the stand-in records that it was set up.
    internal static void InitialiseModelSkeleton(dratavex.Model* model, int animationSet, float blendTime)
    {
        if (IsModelCharacter(model))
        {
            *((byte*)model + 246) = 1;
        }
    }

    // The stand-in draws nothing.
    internal static void RenderModel(dratavex.Model* model, int renderFlags)
    {
    }

    // Interactions keep their commands in an array at 76 with the count at 84.
    internal static uint GetInteractionCommandCount(dratavex.Interaction* interaction)
    {
        return *(uint*)((byte*)interaction + 84);
    }

    internal static dratavex.PageLinkCommand* GetInteractionCommand(dratavex.Interaction* interaction, uint index)
    {
        return (*(dratavex.PageLinkCommand***)((byte*)interaction + 76))[index];
    }

    internal static void RemoveInteractionCommand(dratavex.Interaction* interaction, int index)
    {
        dratavex.PageLinkCommand** commands = *(dratavex.PageLinkCommand***)((byte*)interaction + 76);
        uint count = GetInteractionCommandCount(interaction);
        for (uint next = (uint)index + 1; next < count; next++)
        {
            commands[next - 1] = commands[next];
        }
        *(uint*)((byte*)interaction + 84) = count - 1;
    }

    // Page link commands: type at 0, page at 8, names at 16 and 48.
    internal static int GetCommandType(dratavex.PageLinkCommand* command)
    {
        return *(int*)command;
    }

    internal static dratavex.InteractionPage* GetCommandPage(dratavex.PageLinkCommand* command)
    {
        return *(dratavex.InteractionPage**)((byte*)command + 8);
    }

    internal static dratavex.String* GetCommandName(dratavex.PageLinkCommand* command)
    {
        return (dratavex.String*)((byte*)command + 16);
    }

    internal static dratavex.String* GetCommandName2(dratavex.PageLinkCommand* command)
    {
        return (dratavex.String*)((byte*)command + 48);
    }

    // Interaction pages: name at 0, layout name at 32, static flag at 64, controls at 72 (count 80).
    internal static dratavex.String* GetPageName(dratavex.InteractionPage* page)
    {
        return (dratavex.String*)page;
    }

    internal static dratavex.String* GetPageLayoutName(dratavex.InteractionPage* page)
    {
        return (dratavex.String*)((byte*)page + 32);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPageStatic(dratavex.InteractionPage* page)
    {
        return *((byte*)page + 64) != 0;
    }

    internal static uint GetPageControlCount(dratavex.InteractionPage* page)
    {
        return *(uint*)((byte*)page + 80);
    }

    internal static dratavex.PageControl* GetPageControlAt(dratavex.InteractionPage* page, uint index)
    {
        return (*(dratavex.PageControl***)((byte*)page + 72))[index];
    }

    // Controls: type at 0, name at 8, layout element name at 40, list control at 72.
    internal static int GetControlType(dratavex.Control* control)
    {
        return *(int*)control;
    }

    internal static sbyte* GetControlName(dratavex.Control* control)
    {
        return GetStringChars((dratavex.String*)((byte*)control + 8));
    }

    internal static dratavex.String* GetPageControlLayoutElementName(dratavex.PageControl* control)
    {
        return (dratavex.String*)((byte*)control + 40);
    }

    internal static dratavex.PageControl* GetPageControlList(dratavex.PageControl* control)
    {
        return *(dratavex.PageControl**)((byte*)control + 72);
    }
}
