/*
 * Provides raw pointer helpers over native engine objects. These cover fixed-offset field
 * accessors for lights, textures and render targets, getters for static container singletons, a
 * buffer of 36-byte material entries, and navigation over several red-black-tree-shaped containers
 * (tree map, tree set, map, set and queue). Each tree keeps a head node whose pointer sits 4 bytes
 * into the container; the head's left, parent and right links serve as leftmost node, root and
 * rightmost node, and a non-zero nil flag marks the head and leaf sentinels. An iterator is a
 * single node pointer, so begin, end and find just store a node and equality compares pointers.
 * Destroying node values and material entries only tears down their strings; memory is released by
 * a separate delete.
 */
using dratavex;
using TreeMapNode = std.TreeMapNodeBase._Node;
using TreeSetNode = std.TreeSetNodeBase._Node;
using MapNode = std.MapNodeBase._Node;
using SetNode = std.SetNodeBase._Node;
using QueueNode = std.QueueNodeBase._Node;

internal unsafe partial class NativeHelpers {
    /// <summary>
    /// Returns the first node whose key is not less than _Keyval, or the head node when no such
    /// node exists. The walk goes right past smaller keys and otherwise records the node and goes
    /// left, so the last recorded node holds the smallest key ≥ _Keyval. Example: keys "a", "c",
    /// "e" with "c" at the root and _Keyval "b": "c" is recorded and the walk goes left to "a",
    /// then right to a nil leaf, so the result is "c". The map pointer itself is passed as the
    /// comparator.
    /// </summary>
    internal static TreeMapNode* FindLowerBound(TreeMap* map, String* _Keyval) {
        TreeMapNode* _Pnode = *GetTreeMapRootLink(map);
        // Starting from the head means an empty tree, or one whose keys are all smaller, yields
        // the end position.
        TreeMapNode* _Pdnode = *(TreeMapNode**)(((byte*)map) + 4);
        while (*GetTreeMapNodeNilFlag(_Pnode) == 0) {
            if (CompareStringKeysLess((KeyComparer*)map, GetTreeMapNodeKey(_Pnode), _Keyval)) {
                _Pnode = *GetTreeMapNodeRightLink(_Pnode);
            } else {
                _Pdnode = _Pnode;
                _Pnode = *GetTreeMapNodeLeftLink(_Pnode);
            }
        }
        return _Pdnode;
    }
    /// <summary>
    /// Reinterprets the value storage as a String, so the key must sit at offset zero of the value.
    /// </summary>
    internal static String* AsString(StringHolder* _Val) {
        return (String*)_Val;
    }
    /// <summary>
    /// The probe pointer 3 bytes into the set is passed, but ComputeMaxSize never reads it, so the
    /// result is always the fixed limit.
    /// </summary>
    internal static uint GetContainerMaxSize(TreeSet* set) {
        return ComputeMaxSize((SizeProbe*)(((byte*)set) + 3));
    }
    internal static TreeSet.const_iterator* AdvanceTreeSetIterator(TreeSet.const_iterator* it) {
        IncrementTreeSetIterator(it);
        return it;
    }
    /// <summary>
    /// Returns 119304647 whatever allocator is passed; the greater-than-zero guard only keeps the
    /// result at least 1.
    /// </summary>
    internal static uint ComputeMaxSize(SizeProbe* allocator) {
        uint ret = 119304647U;
        return (ret) > (0U) ? ret : 1U;
    }
    /// <summary>
    /// The allocator argument is not used; only the count reaches AllocateTreeNodeStorage.
    /// </summary>
    internal static TreeSetNode* AllocateTreeNodes(NodeAllocator2* allocator, uint _Count) {
        return AllocateTreeNodeStorage(_Count, 0);
    }
    /// <summary>
    /// Moves the iterator to the in-order predecessor. From the head it goes to the head's right
    /// link (the rightmost node); from a node with a left subtree it goes to that subtree's
    /// maximum; otherwise it climbs to the first ancestor whose right subtree holds the node.
    /// Example: stepping back from the smallest node climbs left-child links up to the root, whose
    /// parent is the head, so the iterator ends on the head.
    /// </summary>
    internal static void IncrementTreeSetIterator(TreeSet.const_iterator* it) {
        TreeSetNode** _Ptr = (TreeSetNode**)it;
        if (*GetTreeSetNodeNilFlag(*_Ptr) != 0) {
            *_Ptr = *GetTreeSetNodeRightLink(*_Ptr);
        } else if (*GetTreeSetNodeNilFlag(*GetTreeSetNodeLeftLink(*_Ptr)) == 0) {
            *_Ptr = FindTreeSetMaxNode(*GetTreeSetNodeLeftLink(*_Ptr));
        } else {
            TreeSetNode* _Pnode;
            // Climbs while the current node is its parent's left child; stopping at the head or at
            // a right child leaves _Pnode as the predecessor ancestor.
            while (true) {
                _Pnode = *GetTreeSetNodeParentLink(*_Ptr);
                if ((*GetTreeSetNodeNilFlag(_Pnode) != 0) || (*_Ptr != *GetTreeSetNodeLeftLink(_Pnode))) {
                    break;
                }
                *_Ptr = _Pnode;
            }
            if (*GetTreeSetNodeNilFlag(*_Ptr) == 0) {
                *_Ptr = _Pnode;
            }
        }
    }
    /// <summary>
    /// Returns the tag unchanged; the iterator argument only selects this overload.
    /// </summary>
    internal static std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* tag, TreeSet.const_iterator* it) {
        return tag;
    }
    /// <summary>
    /// Stores the clear colour as a raw 32-bit value at byte 116; the channel packing is not
    /// interpreted here.
    /// </summary>
    internal static void SetClearColour(RenderTarget* self, uint colour) {
        *(uint*)(((byte*)self) + 116) = colour;
    }
    /// <summary>
    /// Reads the pointer at byte 52 as is; no null check is made, so callers get null back if
    /// nothing is stored there.
    /// </summary>
    internal static RenderTarget* GetActiveRenderTarget(RenderTargetContainer* self) {
        return *(RenderTarget**)(((byte*)self) + 52);
    }
    /// <summary>
    /// DebuggerStepThrough lets the debugger step over this plain static field read.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static RenderTargetContainer* GetRenderTargetContainer() {
        return renderTargetmanager;
    }
    /// <summary>
    /// Writes x, y, z, w into four consecutive floats, the layout the light colour setters rely on.
    /// </summary>
    internal static void SetVector4(Vector4* self, float _x, float _y, float _z, float _w) {
        float* _Element = (float*)self;
        _Element[0] = _x;
        _Element[1] = _y;
        _Element[2] = _z;
        _Element[3] = _w;
    }
    /// <summary>
    /// Light layout used by these accessors: type at 1444, one-byte main-light flag at 1448,
    /// Vector3 position at 1452 (12 bytes, ending at 1464), diffuse Vector4 at 1464 and specular
    /// Vector4 at 1480, 16 bytes after diffuse.
    /// </summary>
    internal static void SetLightKind(Light* self, Light.Type lightType) {
        *(Light.Type*)(((byte*)self) + 1444) = lightType;
    }
    internal static Light.Type GetLightKind(Light* self) {
        return *(Light.Type*)(((byte*)self) + 1444);
    }
    /// <summary>
    /// U1 marshalling and the bool store keep the flag one byte wide, matching the byte read in
    /// IsMainLight.
    /// </summary>
    internal static void SetMainLight(Light* self, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]bool mainLight) {
        *(bool*)(((byte*)self) + 1448) = mainLight;
    }
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMainLight(Light* self) {
        // Any non-zero byte counts as true, not only 1.
        return *(((byte*)self) + 1448) != 0;
    }
    /// <summary>
    /// Returns a pointer into the light, so writes through it change the light's position directly.
    /// </summary>
    internal static Vector3* GetLightPosition(Light* self) {
        return (Vector3*)(((byte*)self) + 1452);
    }
    /// <summary>
    /// Alpha is forced to 1, so callers supply only RGB and any earlier alpha is overwritten.
    /// </summary>
    internal static void SetDiffuseColour(Light* self, float red, float green, float blue) {
        SetVector4((Vector4*)(((byte*)self) + 1464), red, green, blue, 1f);
    }
    internal static Vector4* GetDiffuseColour(Light* self) {
        return (Vector4*)(((byte*)self) + 1464);
    }
    /// <summary>
    /// Same as the diffuse setter, 16 bytes further on, with alpha again forced to 1.
    /// </summary>
    internal static void SetSpecularColour(Light* self, float red, float green, float blue) {
        SetVector4((Vector4*)(((byte*)self) + 1480), red, green, blue, 1f);
    }
    internal static Vector4* GetSpecularColour(Light* self) {
        return (Vector4*)(((byte*)self) + 1480);
    }
    /// <summary>
    /// Treats the start of the MaterialFile as its material list, destroys the entries and frees
    /// the buffer, leaving the list empty; self is returned for chaining.
    /// </summary>
    internal static MaterialFile* ResetMaterialFile(MaterialFile* self) {
        ReleaseMaterials((MaterialList*)self);
        return self;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static MaterialContainer* GetMaterialContainer() {
        return m_materialContainer;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static TextureContainer* GetTextureContainer() {
        return m_textureContainer;
    }
    /// <summary>
    /// Forwards to an empty method, so nothing is released here.
    /// </summary>
    internal static void DisposeMaterialListBase(MaterialListBase* self) {
        DisposeNothing((MaterialAllocatorTag*)self);
    }
    /// <summary>
    /// Prepares an empty buffer for _Capacity entries of 36 bytes. The pointers at offsets 4, 8 and
    /// 12 (first, last, end) are cleared first, so a buffer they held is not freed here; call
    /// ReleaseMaterials before reusing a list. Capacity 0 returns false with all three null.
    /// Otherwise it returns true with first == last (no entries constructed) and end = first +
    /// capacity × 36, e.g. capacity 4 puts end 144 bytes past first.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ReserveMaterials(MaterialList* self, uint _Capacity) {
        MaterialFile.loaded_material** _First = (MaterialFile.loaded_material**)(((byte*)self) + 4);
        MaterialFile.loaded_material** _Last = (MaterialFile.loaded_material**)(((byte*)self) + 8);
        MaterialFile.loaded_material** _End = (MaterialFile.loaded_material**)(((byte*)self) + 12);
        *_First = null;
        *_Last = null;
        *_End = null;
        bool _Temp;
        if (_Capacity == 0U) {
            _Temp = false;
        } else {
            // A capacity above ComputeMaxMaterials (119304647) goes to ThrowMaterialLengthError
            // instead of allocating; 119304647 × 36 = 4294967292, so any accepted capacity keeps
            // the byte size within a 32-bit uint.
            if (GetMaterialCapacity(self) < _Capacity) {
                ThrowMaterialLengthError();
            } else {
                *_First = AllocateMaterials((NativeCopyHelper*)self, _Capacity);
                *_Last = *_First;
                *_End = (MaterialFile.loaded_material*)(((byte*)*_First) + _Capacity * 36U);
            }
            _Temp = true;
        }
        return _Temp;
    }
    /// <summary>
    /// Destroys the constructed entries [first, last) before freeing the whole buffer [first, end);
    /// the order matters because destruction reads the entries. The count passed to FreeMaterials
    /// is the byte span / 36, e.g. 144 bytes gives 4.
    /// </summary>
    internal static void ReleaseMaterials(MaterialList* self) {
        MaterialFile.loaded_material** _First = (MaterialFile.loaded_material**)(((byte*)self) + 4);
        MaterialFile.loaded_material** _Last = (MaterialFile.loaded_material**)(((byte*)self) + 8);
        MaterialFile.loaded_material** _End = (MaterialFile.loaded_material**)(((byte*)self) + 12);
        // A null first means nothing is allocated, so a second call on the same list does nothing.
        if (*_First != null) {
            DestroyMaterialRange(self, *_First, *_Last);
            FreeMaterials((NativeCopyHelper*)self, *_First, (uint)((((byte*)*_End) - ((byte*)*_First)) / 36));
        }
        *_First = null;
        *_Last = null;
        *_End = null;
    }
    /// <summary>
    /// Has no body, so calling it releases nothing.
    /// </summary>
    internal static void DisposeNothing(MaterialAllocatorTag* allocator) {
    }
    /// <summary>
    /// Returns its argument; no allocator state exists to copy.
    /// </summary>
    internal static NativeCopyHelper* GetMaterialAllocator(NativeCopyHelper* allocator) {
        return allocator;
    }
    /// <summary>
    /// Returns the target unchanged and ignores other, so assignment copies nothing.
    /// </summary>
    internal static NativeCopyHelper* AssignMaterialAllocator(NativeCopyHelper* allocator, NativeCopyHelper* other) {
        return allocator;
    }
    /// <summary>
    /// Upper limit checked by ReserveMaterials; it comes from the fixed constant in
    /// ComputeMaxMaterials.
    /// </summary>
    internal static uint GetMaterialCapacity(MaterialList* self) {
        return ComputeMaxMaterials((NativeCopyHelper*)self);
    }
    /// <summary>
    /// Passes the list as allocator and a non-scalar tag so every entry gets its destructor run.
    /// </summary>
    internal static void DestroyMaterialRange(MaterialList* self, MaterialFile.loaded_material* _First, MaterialFile.loaded_material* _Last) {
        DestroyMaterialElements(_First, _Last, (NativeCopyHelper*)self, default(std._Nonscalar_ptr_iterator_tag));
    }
    /// <summary>
    /// Returns the first argument; other is ignored.
    /// </summary>
    internal static MaterialAllocatorTag* SelectMaterialAllocator(MaterialAllocatorTag* allocator, NativeCopyHelper* other) {
        return allocator;
    }
    /// <summary>
    /// _Count is ignored; the whole block goes back with one delete on the pointer from
    /// AllocateMaterials.
    /// </summary>
    internal static void FreeMaterials(NativeCopyHelper* allocator, MaterialFile.loaded_material* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// The allocator is unused; only the count reaches AllocateMaterialStorage.
    /// </summary>
    internal static MaterialFile.loaded_material* AllocateMaterials(NativeCopyHelper* allocator, uint _Count) {
        return AllocateMaterialStorage(_Count, 0);
    }
    /// <summary>
    /// Same fixed 119304647 as ComputeMaxSize, with the same at-least-1 guard.
    /// </summary>
    internal static uint ComputeMaxMaterials(NativeCopyHelper* allocator) {
        uint ret = 119304647U;
        return (ret) > (0U) ? ret : 1U;
    }
    /// <summary>
    /// Begin is the node found through the head's left link, the leftmost node.
    /// </summary>
    internal static MapBase2.iterator* BeginMapIterator(MapBase2* map, MapBase2.iterator* result) {
        SetMapIteratorNode(result, *GetMapLeftmostLink(map));
        return result;
    }
    /// <summary>
    /// End is the head node at map + 4; incrementing past the last real node lands here, so a loop
    /// that runs until equality with this iterator stops after the maximum.
    /// </summary>
    internal static MapBase2.iterator* EndMapIterator(MapBase2* map, MapBase2.iterator* result) {
        SetMapIteratorNode(result, *(MapNode**)(((byte*)map) + 4));
        return result;
    }
    /// <summary>
    /// Returns the current node's value storage; nothing checks that the iterator is not at end.
    /// </summary>
    internal static KeyValueStorage* GetMapIteratorValue(MapBase2.iterator* it) {
        return GetMapIteratorElement(it);
    }
    internal static MapBase2.const_iterator* AdvanceMapConstIterator(MapBase2.const_iterator* it) {
        IncrementMapConstIterator2(it);
        return it;
    }
    /// <summary>
    /// Negation of IsEqualMapIterator, so it compares node identity, not keys.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotEqualMapIterator(MapBase2.const_iterator* it, MapBase2.const_iterator* _Right) {
        bool _Temp;
        if (!IsEqualMapIterator(it, _Right)) {
            _Temp = true;
        } else {
            _Temp = false;
        }
        return _Temp;
    }
    /// <summary>
    /// Node field accessors: the left link is at offset 0 and the rest use the shared Node*Offset
    /// constants, which the map, set and queue helpers here all read.
    /// </summary>
    internal static sbyte* GetMapNodeColorFlag(MapNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeColorOffset);
    }
    /// <summary>
    /// A non-zero flag marks the head or a leaf sentinel; every tree loop in this class stops on
    /// it.
    /// </summary>
    internal static sbyte* GetMapNodeNilFlag(MapNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeIsNilOffset);
    }
    /// <summary>
    /// The key is the String at the start of the node's value storage.
    /// </summary>
    internal static String* GetMapNodeKey(MapNode* _Pnode) {
        return AsKeyString(GetMapNodeValueRef(_Pnode));
    }
    internal static MapNode** GetMapNodeLeftLink(MapNode* _Pnode) {
        return (MapNode**)(_Pnode);
    }
    internal static MapNode** GetMapNodeParentLink(MapNode* _Pnode) {
        return (MapNode**)(((byte*)_Pnode) + NodeParentOffset);
    }
    internal static MapNode** GetMapNodeRightLink(MapNode* _Pnode) {
        return (MapNode**)(((byte*)_Pnode) + NodeRightOffset);
    }
    /// <summary>
    /// Positions result at the lower bound rather than an exact match: the node found may hold a
    /// larger key than _Keyval, or be the end node, so the caller must compare the key.
    /// </summary>
    internal static MapBase2.iterator* FindMapIterator(MapBase2* map, MapBase2.iterator* result, String* _Keyval) {
        SetMapIteratorNode(result, FindMapLowerBoundNode(map, _Keyval));
        return result;
    }
    /// <summary>
    /// The head's left link, read by BeginMapIterator for the smallest node.
    /// </summary>
    internal static MapNode** GetMapLeftmostLink(MapBase2* map) {
        return GetMapNodeLeftLink(*(MapNode**)(((byte*)map) + 4));
    }
    /// <summary>
    /// Performs a left rotation around _Wherenode: its right child _Pnode takes its place, _Pnode's
    /// left subtree becomes _Wherenode's right subtree, and _Wherenode becomes _Pnode's left child.
    /// In-order sequence is preserved and colour flags are not touched. _Wherenode's right child
    /// must be a real node, since its links are rewritten.
    /// </summary>
    internal static void EraseMapNode(MapBase2* map, MapNode* _Wherenode) {
        MapNode* _Pnode = *GetMapNodeRightLink(_Wherenode);
        *GetMapNodeRightLink(_Wherenode) = *GetMapNodeLeftLink(_Pnode);
        // Only a real child gets its parent link rewritten; nil sentinels keep their own links.
        if (*GetMapNodeNilFlag(*GetMapNodeLeftLink(_Pnode)) == 0) {
            *GetMapNodeParentLink(*GetMapNodeLeftLink(_Pnode)) = _Wherenode;
        }
        *GetMapNodeParentLink(_Pnode) = *GetMapNodeParentLink(_Wherenode);
        // Whatever link referred to _Wherenode, the head's root link or a parent's left or right
        // link, must now point at _Pnode, or the rotated subtree would be cut off from the tree.
        if (_Wherenode == *GetMapRootLink(map)) {
            *GetMapRootLink(map) = _Pnode;
        } else if (_Wherenode == *GetMapNodeLeftLink(*GetMapNodeParentLink(_Wherenode))) {
            *GetMapNodeLeftLink(*GetMapNodeParentLink(_Wherenode)) = _Pnode;
        } else {
            *GetMapNodeRightLink(*GetMapNodeParentLink(_Wherenode)) = _Pnode;
        }
        *GetMapNodeLeftLink(_Pnode) = _Wherenode;
        *GetMapNodeParentLink(_Wherenode) = _Pnode;
    }
    /// <summary>
    /// Follows right links until the next one is nil; _Pnode must itself be a real node.
    /// </summary>
    internal static MapNode* FindMapMaxNode(MapNode* _Pnode) {
        while (*GetMapNodeNilFlag(*GetMapNodeRightLink(_Pnode)) == 0) {
            _Pnode = *GetMapNodeRightLink(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Follows left links until the next one is nil, giving the subtree's minimum; _Pnode must be a
    /// real node.
    /// </summary>
    internal static MapNode* FindMapMinNode(MapNode* _Pnode) {
        while (*GetMapNodeNilFlag(*GetMapNodeLeftLink(_Pnode)) == 0) {
            _Pnode = *GetMapNodeLeftLink(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// The head's right link, the slot for the rightmost node.
    /// </summary>
    internal static MapNode** GetMapRightmostLink(MapBase2* map) {
        return GetMapNodeRightLink(*(MapNode**)(((byte*)map) + 4));
    }
    /// <summary>
    /// The root is held in the head's parent link, which is where lookups start.
    /// </summary>
    internal static MapNode** GetMapRootLink(MapBase2* map) {
        return GetMapNodeParentLink(*(MapNode**)(((byte*)map) + 4));
    }
    /// <summary>
    /// Right rotation, the mirror of EraseMapNode: the left child takes _Wherenode's place and
    /// _Wherenode becomes its right child; the left child must be a real node.
    /// </summary>
    internal static void EraseMapNodeMirrored(MapBase2* map, MapNode* _Wherenode) {
        MapNode* _Pnode = *GetMapNodeLeftLink(_Wherenode);
        *GetMapNodeLeftLink(_Wherenode) = *GetMapNodeRightLink(_Pnode);
        if (*GetMapNodeNilFlag(*GetMapNodeRightLink(_Pnode)) == 0) {
            *GetMapNodeParentLink(*GetMapNodeRightLink(_Pnode)) = _Wherenode;
        }
        *GetMapNodeParentLink(_Pnode) = *GetMapNodeParentLink(_Wherenode);
        if (_Wherenode == *GetMapRootLink(map)) {
            *GetMapRootLink(map) = _Pnode;
        } else if (_Wherenode == *GetMapNodeRightLink(*GetMapNodeParentLink(_Wherenode))) {
            *GetMapNodeRightLink(*GetMapNodeParentLink(_Wherenode)) = _Pnode;
        } else {
            *GetMapNodeLeftLink(*GetMapNodeParentLink(_Wherenode)) = _Pnode;
        }
        *GetMapNodeRightLink(_Pnode) = _Wherenode;
        *GetMapNodeParentLink(_Wherenode) = _Pnode;
    }
    /// <summary>
    /// _Count is ignored; one delete releases the node.
    /// </summary>
    internal static void FreeMapNodeStorage(MapNodeAllocator* allocator, MapNode* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Destroys only the node's value, without freeing it; FreeMapNodeStorage must release the
    /// memory afterwards, not before, because destruction reads the node.
    /// </summary>
    internal static void DestroyMapNode(MapNodeAllocator* allocator, MapNode* _Ptr) {
        DeleteMapNode(_Ptr);
    }
    /// <summary>
    /// The iterator and const iterator share one layout, a single node pointer, so the cast is
    /// enough.
    /// </summary>
    internal static MapBase2.iterator* SetMapIteratorNode(MapBase2.iterator* it, MapNode* _Pnode) {
        SetMapConstIteratorNode((MapBase2.const_iterator*)it, _Pnode);
        return it;
    }
    internal static KeyValueStorage* GetMapIteratorElement(MapBase2.iterator* it) {
        return GetMapConstIteratorElement((MapBase2.const_iterator*)it);
    }
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsEqualMapIterator(MapBase2.const_iterator* it, MapBase2.const_iterator* _Right) {
        bool _Temp;
        // Two iterators are equal only when they hold the same node pointer; keys are not
        // compared.
        if (*(MapNode**)it == *(MapNode**)_Right) {
            _Temp = true;
        } else {
            _Temp = false;
        }
        return _Temp;
    }
    /// <summary>
    /// Moves to the in-order successor. If the right subtree exists it goes to that subtree's
    /// minimum; otherwise it climbs while the node is its parent's right child, then takes the
    /// parent. Example: from the maximum, the climb passes right-child links up to the root, whose
    /// parent is the head, so the iterator lands on end.
    /// </summary>
    internal static void IncrementMapConstIterator2(MapBase2.const_iterator* it) {
        MapNode** _Ptr = (MapNode**)it;
        // The empty branch keeps an iterator that is already at the head in place, so incrementing
        // end leaves it at end.
        if (*GetMapNodeNilFlag(*_Ptr) != 0) {
        } else if (*GetMapNodeNilFlag(*GetMapNodeRightLink(*_Ptr)) == 0) {
            *_Ptr = FindMapMinNode(*GetMapNodeRightLink(*_Ptr));
        } else {
            MapNode* _Pnode;
            while (true) {
                _Pnode = *GetMapNodeParentLink(*_Ptr);
                // Stops when the parent is the head or the current node is a left child; in the
                // latter case that parent is the successor.
                if ((*GetMapNodeNilFlag(_Pnode) != 0) || (*_Ptr != *GetMapNodeRightLink(_Pnode))) {
                    break;
                }
                *_Ptr = _Pnode;
            }
            *_Ptr = _Pnode;
        }
    }
    /// <summary>
    /// The iterator's whole storage is the node pointer.
    /// </summary>
    internal static MapNode* GetMapConstIteratorNode(MapBase2.const_iterator* it) {
        return *(MapNode**)it;
    }
    /// <summary>
    /// The value sits at NodeValueOffset inside the node, past the links and flags.
    /// </summary>
    internal static KeyValueStorage* GetMapNodeValueRef(MapNode* _Pnode) {
        return (KeyValueStorage*)(((byte*)_Pnode) + NodeValueOffset);
    }
    /// <summary>
    /// Same lower-bound walk as FindLowerBound, on the map layout: the smallest key ≥ _Keyval, or
    /// the head when none exists.
    /// </summary>
    internal static MapNode* FindMapLowerBoundNode(MapBase2* map, String* _Keyval) {
        MapNode* _Pnode = *GetMapRootLink(map);
        MapNode* _Pdnode = *(MapNode**)(((byte*)map) + 4);
        while (*GetMapNodeNilFlag(_Pnode) == 0) {
            if (CompareStringKeysLess((KeyComparer*)map, GetMapNodeKey(_Pnode), _Keyval)) {
                _Pnode = *GetMapNodeRightLink(_Pnode);
            } else {
                _Pdnode = _Pnode;
                _Pnode = *GetMapNodeLeftLink(_Pnode);
            }
        }
        return _Pdnode;
    }
    /// <summary>
    /// Reinterprets the value storage as its leading key String.
    /// </summary>
    internal static String* AsKeyString(KeyValueStorage* _Val) {
        return (String*)_Val;
    }
    /// <summary>
    /// Stores the node pointer into the iterator and returns it for chaining.
    /// </summary>
    internal static MapBase2.const_iterator* SetMapConstIteratorNode(MapBase2.const_iterator* it, MapNode* _Pnode) {
        *(MapNode**)it = _Pnode;
        return it;
    }
    internal static KeyValueStorage* GetMapConstIteratorElement(MapBase2.const_iterator* it) {
        return GetMapNodeValueRef(*(MapNode**)it);
    }
    /// <summary>
    /// Returns only the category tag; both arguments are unused.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag GetMaterialIteratorCategory(MaterialFile.loaded_material** first, MaterialFile.loaded_material** last) {
        return default(std._Nonscalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Steps 36 bytes per entry, so the span from _First to _Last must be a multiple of 36 for the
    /// loop to meet _Last.
    /// </summary>
    internal static void DestroyMaterialElements(MaterialFile.loaded_material* _First, MaterialFile.loaded_material* _Last, NativeCopyHelper* _Al, std._Nonscalar_ptr_iterator_tag _Cat) {
        for (; _First != _Last; _First = (MaterialFile.loaded_material*)(((byte*)_First) + 36)) {
            DestroyMaterialElement(_Al, _First);
        }
    }
    /// <summary>
    /// Passes flags 0, so the node's value is destroyed but its memory is kept.
    /// </summary>
    internal static void DeleteMapNode(MapNode* _Ptr) {
        DestroyMapNodeAndFree(_Ptr, 0U);
    }
    /// <summary>
    /// Bit 0 of flags decides whether the memory is freed after destruction. Every caller shown here
    /// passes 0, so storage is released separately.
    /// </summary>
    internal static void* DestroyMapNodeAndFree(MapNode* node, uint flags) {
        DestroyMapNodeValue(node);
        if ((flags & (1U)) != 0) {
            delete((void*)node);
        }
        return (void*)(node);
    }
    /// <summary>
    /// Only the String at the start of the node's value storage is destroyed.
    /// </summary>
    internal static void DestroyMapNodeValue(MapNode* node) {
        DestroyMapNodeKey((KeyValueStorage*)(((byte*)node) + NodeValueOffset));
    }
    internal static void DestroyMapNodeKey(KeyValueStorage* self) {
        DestroyString((String*)self);
    }
    /// <summary>
    /// The allocator is unused; the entry is destroyed in place.
    /// </summary>
    internal static void DestroyMaterialElement(NativeCopyHelper* allocator, MaterialFile.loaded_material* _Ptr) {
        DestroyMaterialEntry(_Ptr);
    }
    internal static void DestroyMaterialEntry(MaterialFile.loaded_material* _Ptr) {
        DestroyMaterialAndFree(_Ptr, 0U);
    }
    /// <summary>
    /// Bit 0 of flags decides whether the entry memory is deleted; DestroyMaterialEntry passes 0,
    /// so only the name is destroyed and the buffer is freed later by FreeMaterials.
    /// </summary>
    internal static void* DestroyMaterialAndFree(MaterialFile.loaded_material* self, uint flags) {
        DestroyMaterialName(self);
        if ((flags & (1U)) != 0) {
            delete((void*)self);
        }
        return (void*)(self);
    }
    /// <summary>
    /// The name String sits 4 bytes into each 36-byte entry.
    /// </summary>
    internal static void DestroyMaterialName(MaterialFile.loaded_material* self) {
        DestroyString((String*)(((byte*)self) + 4));
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static ModelContainer* GetModelContainer() {
        return m_modelContainer;
    }
    /// <summary>
    /// Each of these Assign*Base helpers returns self and ignores other, so assignment copies
    /// nothing at this level.
    /// </summary>
    internal static NativeValueC* AssignHandleBase(NativeValueC* self, NativeValueC* other) {
        return self;
    }
    internal static NativeCopyForwarder* AssignCursorBase(NativeCopyForwarder* self, NativeCopyForwarder* other) {
        return self;
    }
    internal static NativeSlotCopier* AssignChannelBase(NativeSlotCopier* self, NativeSlotCopier* other) {
        return self;
    }
    internal static NativeRangeCopier* AssignRecordBase(NativeRangeCopier* self, NativeRangeCopier* other) {
        return self;
    }
    internal static NativeCellCopier* AssignTransformBase(NativeCellCopier* self, NativeCellCopier* other) {
        return self;
    }
    internal static NativeNodeCopier* AssignWriterBase(NativeNodeCopier* self, NativeNodeCopier* other) {
        return self;
    }
    internal static NativeTableCopier* AssignBindingBase(NativeTableCopier* self, NativeTableCopier* other) {
        return self;
    }
    internal static NativeListCopier* AssignPolicyBase(NativeListCopier* self, NativeListCopier* other) {
        return self;
    }
    internal static NativeCopyAssigner* AssignPairBase(NativeCopyAssigner* self, NativeCopyAssigner* other) {
        return self;
    }
    /// <summary>
    /// Begin is the node found through the head's left link, the leftmost node.
    /// </summary>
    internal static SetBase.iterator* BeginSetIterator(SetBase* set, SetBase.iterator* result) {
        SetSetIteratorNode2(result, *GetSetLeftmostLink(set));
        return result;
    }
    /// <summary>
    /// End is the head node at set + 4, where IncrementSetConstIterator lands after the maximum.
    /// </summary>
    internal static SetBase.iterator* EndSetIterator(SetBase* set, SetBase.iterator* result) {
        SetSetIteratorNode2(result, *(SetNode**)(((byte*)set) + 4));
        return result;
    }
    /// <summary>
    /// Returns the current node's key storage; nothing checks for the end iterator.
    /// </summary>
    internal static SetKeyStorage* GetSetIteratorElement(SetBase.iterator* it) {
        return GetSetIteratorValue(it);
    }
    internal static SetBase.const_iterator* AdvanceSetConstIterator(SetBase.const_iterator* it) {
        IncrementSetConstIterator(it);
        return it;
    }
    /// <summary>
    /// Negation of IsEqualSetIterator, comparing node pointers.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotEqualSetIterator(SetBase.const_iterator* it, SetBase.const_iterator* _Right) {
        bool _Temp;
        if (!IsEqualSetIterator(it, _Right)) {
            _Temp = true;
        } else {
            _Temp = false;
        }
        return _Temp;
    }
    internal static sbyte* GetSetNodeColorFlag(SetNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeColorOffset);
    }
    internal static sbyte* GetSetNodeNilFlag(SetNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeIsNilOffset);
    }
    /// <summary>
    /// The key is the String at the start of the node's value storage.
    /// </summary>
    internal static String* GetSetNodeKey2(SetNode* _Pnode) {
        return AsSetKeyString(GetSetNodeValueRef(_Pnode));
    }
    internal static SetNode** GetSetNodeLeftLink(SetNode* _Pnode) {
        return (SetNode**)(_Pnode);
    }
    internal static SetNode** GetSetNodeParentLink(SetNode* _Pnode) {
        return (SetNode**)(((byte*)_Pnode) + NodeParentOffset);
    }
    internal static SetNode** GetSetNodeRightLink(SetNode* _Pnode) {
        return (SetNode**)(((byte*)_Pnode) + NodeRightOffset);
    }
    /// <summary>
    /// Positions result at the lower bound: the node found may hold a larger key, or be the end
    /// node.
    /// </summary>
    internal static SetBase.iterator* FindSetIterator(SetBase* set, SetBase.iterator* result, String* _Keyval) {
        SetSetIteratorNode2(result, FindSetLowerBoundNode(set, _Keyval));
        return result;
    }
    internal static SetNode** GetSetLeftmostLink(SetBase* set) {
        return GetSetNodeLeftLink(*(SetNode**)(((byte*)set) + 4));
    }
    /// <summary>
    /// Left rotation around _Wherenode, with the same steps and preconditions as EraseMapNode on
    /// the set layout.
    /// </summary>
    internal static void EraseSetNode(SetBase* set, SetNode* _Wherenode) {
        SetNode* _Pnode = *GetSetNodeRightLink(_Wherenode);
        *GetSetNodeRightLink(_Wherenode) = *GetSetNodeLeftLink(_Pnode);
        if (*GetSetNodeNilFlag(*GetSetNodeLeftLink(_Pnode)) == 0) {
            *GetSetNodeParentLink(*GetSetNodeLeftLink(_Pnode)) = _Wherenode;
        }
        *GetSetNodeParentLink(_Pnode) = *GetSetNodeParentLink(_Wherenode);
        if (_Wherenode == *GetSetRootLink(set)) {
            *GetSetRootLink(set) = _Pnode;
        } else if (_Wherenode == *GetSetNodeLeftLink(*GetSetNodeParentLink(_Wherenode))) {
            *GetSetNodeLeftLink(*GetSetNodeParentLink(_Wherenode)) = _Pnode;
        } else {
            *GetSetNodeRightLink(*GetSetNodeParentLink(_Wherenode)) = _Pnode;
        }
        *GetSetNodeLeftLink(_Pnode) = _Wherenode;
        *GetSetNodeParentLink(_Wherenode) = _Pnode;
    }
    /// <summary>
    /// Follows right links to the subtree maximum; _Pnode must be a real node.
    /// </summary>
    internal static SetNode* FindSetMaxNode(SetNode* _Pnode) {
        while (*GetSetNodeNilFlag(*GetSetNodeRightLink(_Pnode)) == 0) {
            _Pnode = *GetSetNodeRightLink(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Follows left links to the subtree minimum; _Pnode must be a real node.
    /// </summary>
    internal static SetNode* FindSetMinNode(SetNode* _Pnode) {
        while (*GetSetNodeNilFlag(*GetSetNodeLeftLink(_Pnode)) == 0) {
            _Pnode = *GetSetNodeLeftLink(_Pnode);
        }
        return _Pnode;
    }
    internal static SetNode** GetSetRightmostLink(SetBase* set) {
        return GetSetNodeRightLink(*(SetNode**)(((byte*)set) + 4));
    }
    internal static SetNode** GetSetRootLink(SetBase* set) {
        return GetSetNodeParentLink(*(SetNode**)(((byte*)set) + 4));
    }
    /// <summary>
    /// Right rotation, the mirror of EraseSetNode; the left child must be a real node.
    /// </summary>
    internal static void EraseSetNodeMirrored(SetBase* set, SetNode* _Wherenode) {
        SetNode* _Pnode = *GetSetNodeLeftLink(_Wherenode);
        *GetSetNodeLeftLink(_Wherenode) = *GetSetNodeRightLink(_Pnode);
        if (*GetSetNodeNilFlag(*GetSetNodeRightLink(_Pnode)) == 0) {
            *GetSetNodeParentLink(*GetSetNodeRightLink(_Pnode)) = _Wherenode;
        }
        *GetSetNodeParentLink(_Pnode) = *GetSetNodeParentLink(_Wherenode);
        if (_Wherenode == *GetSetRootLink(set)) {
            *GetSetRootLink(set) = _Pnode;
        } else if (_Wherenode == *GetSetNodeRightLink(*GetSetNodeParentLink(_Wherenode))) {
            *GetSetNodeRightLink(*GetSetNodeParentLink(_Wherenode)) = _Pnode;
        } else {
            *GetSetNodeLeftLink(*GetSetNodeParentLink(_Wherenode)) = _Pnode;
        }
        *GetSetNodeRightLink(_Pnode) = _Wherenode;
        *GetSetNodeParentLink(_Wherenode) = _Pnode;
    }
    /// <summary>
    /// _Count is ignored; one delete releases the node.
    /// </summary>
    internal static void FreeSetNodeStorage(SetNodeAllocator* allocator, SetNode* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Destroys the key without freeing; FreeSetNodeStorage must run afterwards to release the
    /// memory.
    /// </summary>
    internal static void DestroySetNode(SetNodeAllocator* allocator, SetNode* _Ptr) {
        DestroySetNodeEntry(_Ptr);
    }
    internal static SetBase.iterator* SetSetIteratorNode2(SetBase.iterator* it, SetNode* _Pnode) {
        SetSetConstIteratorNode((SetBase.const_iterator*)it, _Pnode);
        return it;
    }
    internal static SetKeyStorage* GetSetIteratorValue(SetBase.iterator* it) {
        return GetSetConstIteratorValue((SetBase.const_iterator*)it);
    }
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsEqualSetIterator(SetBase.const_iterator* it, SetBase.const_iterator* _Right) {
        bool _Temp;
        // Equality is node identity only.
        if (*(SetNode**)it == *(SetNode**)_Right) {
            _Temp = true;
        } else {
            _Temp = false;
        }
        return _Temp;
    }
    /// <summary>
    /// In-order successor, as in IncrementMapConstIterator2: an iterator at the head stays there, a
    /// right subtree gives its minimum, otherwise it climbs past right-child links and takes the
    /// parent.
    /// </summary>
    internal static void IncrementSetConstIterator(SetBase.const_iterator* it) {
        SetNode** _Ptr = (SetNode**)it;
        if (*GetSetNodeNilFlag(*_Ptr) != 0) {
        } else if (*GetSetNodeNilFlag(*GetSetNodeRightLink(*_Ptr)) == 0) {
            *_Ptr = FindSetMinNode(*GetSetNodeRightLink(*_Ptr));
        } else {
            SetNode* _Pnode;
            while (true) {
                _Pnode = *GetSetNodeParentLink(*_Ptr);
                if ((*GetSetNodeNilFlag(_Pnode) != 0) || (*_Ptr != *GetSetNodeRightLink(_Pnode))) {
                    break;
                }
                *_Ptr = _Pnode;
            }
            *_Ptr = _Pnode;
        }
    }
    internal static SetNode* GetSetConstIteratorNode(SetBase.const_iterator* it) {
        return *(SetNode**)it;
    }
    internal static SetKeyStorage* GetSetNodeValueRef(SetNode* _Pnode) {
        return (SetKeyStorage*)(((byte*)_Pnode) + NodeValueOffset);
    }
    /// <summary>
    /// Lower-bound walk from the root in the head's parent link; the head is returned when every
    /// key is less than _Keyval.
    /// </summary>
    internal static SetNode* FindSetLowerBoundNode(SetBase* set, String* _Keyval) {
        SetNode* _Pnode = *GetSetRootLink(set);
        SetNode* _Pdnode = *(SetNode**)(((byte*)set) + 4);
        while (*GetSetNodeNilFlag(_Pnode) == 0) {
            if (CompareStringKeysLess((KeyComparer*)set, GetSetNodeKey2(_Pnode), _Keyval)) {
                _Pnode = *GetSetNodeRightLink(_Pnode);
            } else {
                _Pdnode = _Pnode;
                _Pnode = *GetSetNodeLeftLink(_Pnode);
            }
        }
        return _Pdnode;
    }
    internal static String* AsSetKeyString(SetKeyStorage* _Val) {
        return (String*)_Val;
    }
    /// <summary>
    /// Stores the node pointer into the iterator and returns it for chaining.
    /// </summary>
    internal static SetBase.const_iterator* SetSetConstIteratorNode(SetBase.const_iterator* it, SetNode* _Pnode) {
        *(SetNode**)it = _Pnode;
        return it;
    }
    internal static SetKeyStorage* GetSetConstIteratorValue(SetBase.const_iterator* it) {
        return GetSetNodeValueRef(*(SetNode**)it);
    }
    /// <summary>
    /// Passes flags 0, so the key is destroyed and the node memory is kept.
    /// </summary>
    internal static void DestroySetNodeEntry(SetNode* _Ptr) {
        DestroySetNodeAndFree(_Ptr, 0U);
    }
    /// <summary>
    /// Bit 0 of flags decides whether the node memory is freed. All callers shown here pass 0, so only
    /// the key string is destroyed.
    /// </summary>
    internal static void* DestroySetNodeAndFree(SetNode* node, uint flags) {
        DestroySetNodeValue(node);
        if ((flags & (1U)) != 0) {
            delete((void*)node);
        }
        return (void*)(node);
    }
    /// <summary>
    /// Destroys the key String at NodeValueOffset.
    /// </summary>
    internal static void DestroySetNodeValue(SetNode* node) {
        DestroySetKeyString((SetKeyStorage*)(((byte*)node) + NodeValueOffset));
    }
    internal static void DestroySetKeyString(SetKeyStorage* self) {
        DestroyString((String*)self);
    }
    /// <summary>
    /// DebuggerStepThrough lets the debugger skip this static field read.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static Render2DManager* GetRender2DManager() {
        return render2dManager;
    }
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal static RenderTargetManager* GetRenderTargetManager() {
        return m_renderTargetManager;
    }
    /// <summary>
    /// Width is read as a raw uint at byte 92 and height at byte 96.
    /// </summary>
    internal static uint GetTextureWidth(Texture* self) {
        return *(uint*)(((byte*)self) + 92);
    }
    internal static uint GetTextureHeight(Texture* self) {
        return *(uint*)(((byte*)self) + 96);
    }
    /// <summary>
    /// Begin is the node found through the head's left link.
    /// </summary>
    internal static QueueBase.iterator* BeginQueueIterator(QueueBase* self, QueueBase.iterator* result) {
        SetQueueIteratorNode(result, *GetQueueLeftmostLink(self));
        return result;
    }
    /// <summary>
    /// End is the head node at self + 4.
    /// </summary>
    internal static QueueBase.iterator* EndQueueIterator(QueueBase* self, QueueBase.iterator* result) {
        SetQueueIteratorNode(result, *(QueueNode**)(((byte*)self) + 4));
        return result;
    }
    internal static QueueKeyStorage* GetQueueIteratorValue(QueueBase.iterator* it) {
        return GetQueueIteratorElement(it);
    }
    internal static QueueBase.const_iterator* AdvanceQueueConstIterator(QueueBase.const_iterator* it) {
        IncrementQueueConstIterator(it);
        return it;
    }
    /// <summary>
    /// Negation of IsEqualQueueIterator, comparing node pointers.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotEqualQueueIterator(QueueBase.const_iterator* it, QueueBase.const_iterator* _Right) {
        bool _Temp;
        if (!IsEqualQueueIterator(it, _Right)) {
            _Temp = true;
        } else {
            _Temp = false;
        }
        return _Temp;
    }
    internal static sbyte* GetQueueNodeColorFlag(QueueNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeColorOffset);
    }
    internal static sbyte* GetQueueNodeNilFlag(QueueNode* _Pnode) {
        return (sbyte*)(((byte*)_Pnode) + NodeIsNilOffset);
    }
    internal static String* GetQueueNodeKey(QueueNode* _Pnode) {
        return AsQueueKeyString(GetQueueNodeValueRef(_Pnode));
    }
    internal static QueueNode** GetQueueNodeLeftLink(QueueNode* _Pnode) {
        return (QueueNode**)(_Pnode);
    }
    internal static QueueNode** GetQueueNodeParentLink(QueueNode* _Pnode) {
        return (QueueNode**)(((byte*)_Pnode) + NodeParentOffset);
    }
    internal static QueueNode** GetQueueNodeRightLink(QueueNode* _Pnode) {
        return (QueueNode**)(((byte*)_Pnode) + NodeRightOffset);
    }
    /// <summary>
    /// Positions result at the lower bound, not an exact match, so the node found may hold a larger
    /// key or be the head.
    /// </summary>
    internal static QueueBase.iterator* FindQueueIterator(QueueBase* self, QueueBase.iterator* result, String* _Keyval) {
        SetQueueIteratorNode(result, FindQueueLowerBoundNode(self, _Keyval));
        return result;
    }
    /// <summary>
    /// The head's left link, used by BeginQueueIterator as the first node.
    /// </summary>
    internal static QueueNode** GetQueueLeftmostLink(QueueBase* self) {
        return GetQueueNodeLeftLink(*(QueueNode**)(((byte*)self) + 4));
    }
}
