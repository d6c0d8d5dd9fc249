internal static unsafe partial class NativeHelpers
{
    /// <summary>
    /// Writes zero into the iterator's first 32-bit word, where the node pointer lives, so it
    /// points at no node. The same pointer is returned so the call can be chained.
    /// </summary>
    internal static std.StdMap.const_iterator* ResetIterator(std.StdMap.const_iterator* it)
    {
        *(int*)it = 0;
        return it;
    }
    /// <summary>
    /// Returns the map entry inside the node the iterator points at. The iterator must be on an
    /// element, not at the end position.
    /// </summary>
    internal static std.MapEntry* GetIteratorValue2(std.StdMap.const_iterator* it)
    {
        return GetNodeValue(it);
    }
    /// <summary>
    /// Advances to the in-order successor through IncrementIterator and returns the same iterator,
    /// so a loop can write the step in one expression.
    /// </summary>
    internal static std.StdMap.const_iterator* AdvanceIterator2(std.StdMap.const_iterator* it)
    {
        IncrementIterator(it);
        return it;
    }
    /// <summary>
    /// Inverse of IteratorEquals. U1 marshalling keeps the result a single byte for native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IteratorNotEquals(std.StdMap.const_iterator* it, std.StdMap.const_iterator* _Right)
    {
        return !IteratorEquals(it, _Right);
    }
    /// <summary>
    /// The map's head node pointer is stored at offset 4. Its left link is what BeginMapIterator
    /// uses as the first position.
    /// </summary>
    internal static std.MapTree._Node** GetHeadLink(std.StdMap* map)
    {
        return GetLeftLink2(*(std.MapTree._Node**)((nint)map + 4));
    }
    /// <summary>
    /// Stores the node pointer at the start of the iterator. SetIteratorNode reuses this for
    /// mutable iterators because both kinds share this layout.
    /// </summary>
    internal static std.StdMap.const_iterator* SetConstIteratorNode(std.StdMap.const_iterator* it, std.MapTree._Node* _Pnode)
    {
        *(std.MapTree._Node**)it = _Pnode;
        return it;
    }
    /// <summary>
    /// Reads the node pointer from the iterator and returns the address of that node's value area
    /// at offset 12.
    /// </summary>
    internal static std.MapEntry* GetNodeValue(std.StdMap.const_iterator* it)
    {
        return GetNodeStorage(*(std.MapTree._Node**)it);
    }
    /// <summary>
    /// Two iterators are equal when their first 32-bit words, which hold the node pointers, match.
    /// The end position is the head node, so comparing against EndMapIterator's result ends a loop.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IteratorEquals(std.StdMap.const_iterator* it, std.StdMap.const_iterator* _Right)
    {
        return *(int*)it == *(int*)_Right;
    }
    /// <summary>
    /// Moves to the in-order successor. If the current node has a real right child, the successor
    /// is the leftmost node of that right subtree. Otherwise it climbs while the current node is
    /// its parent's right child, and the parent where the climb stops is the successor. When that
    /// parent is the nil-flagged head, the iterator lands on end. An iterator already on a
    /// nil-flagged node is left unchanged. Example: with 2 over 1 and 3, stepping from 1 reaches 2,
    /// and stepping from 3 climbs past 2 to the head.
    /// </summary>
    internal static void IncrementIterator(std.StdMap.const_iterator* it)
    {
        std.MapTree._Node* parent;
        if (*GetIsNilFlag(*(std.MapTree._Node**)it) == 0)
        {
            if (*GetIsNilFlag(*GetRightLink2(*(std.MapTree._Node**)it)) == 0) {
                *(std.MapTree._Node**)it = FindMinNode2(*GetRightLink2(*(std.MapTree._Node**)it));
            } else {
                while (true)
                {
                    parent = *GetParentLink2(*(std.MapTree._Node**)it);
                    // The climb stops at the head, whose nil flag is set, or as soon as the
                    // current node is not the right child of its parent.
                    if (*GetIsNilFlag(parent) != 0 || *(int*)it != *(int*)GetRightLink2(parent)) {
                        break;
                    }
                    *(std.MapTree._Node**)it = parent;
                }
                *(std.MapTree._Node**)it = parent;
            }
        }
    }
    /// <summary>
    /// Node layout used throughout: left link at 0, parent at 4, right at 8, value at 12, color
    /// byte at 48 and nil flag byte at 49. A nonzero flag marks a sentinel that holds no element,
    /// such as the head.
    /// </summary>
    internal static sbyte* GetIsNilFlag(std.MapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + (nint)49);
    }
    internal static std.MapTree._Node** GetLeftLink2(std.MapTree._Node* _Pnode)
    {
        return (std.MapTree._Node**)_Pnode;
    }
    internal static std.MapTree._Node** GetParentLink2(std.MapTree._Node* _Pnode)
    {
        return (std.MapTree._Node**)((nint)_Pnode + (nint)4);
    }
    internal static std.MapTree._Node** GetRightLink2(std.MapTree._Node* _Pnode)
    {
        return (std.MapTree._Node**)((nint)_Pnode + (nint)8);
    }
    internal static std.MapEntry* GetNodeStorage(std.MapTree._Node* _Pnode)
    {
        return (std.MapEntry*)((nint)_Pnode + (nint)12);
    }
    /// <summary>
    /// Follows left links until the next left child is nil-flagged, and returns the smallest node
    /// of the subtree. The argument itself must be a real node.
    /// </summary>
    internal static std.MapTree._Node* FindMinNode2(std.MapTree._Node* _Pnode)
    {
        while (*GetIsNilFlag(*GetLeftLink2(_Pnode)) == 0)
        {
            _Pnode = *GetLeftLink2(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Forwards to LookupEntityDefinition, passing the identifier and class name through unchanged.
    /// </summary>
    internal static dratavex.EntityDefinition* FindEntityDefinition(dratavex.EntityRegistry* registry, sbyte* identifier, sbyte* className)
    {
        return LookupEntityDefinition(registry, identifier, className);
    }
    /// <summary>
    /// The definition map is embedded in the registry at offset 16. The returned pointer is
    /// interior to the registry and is valid only while the registry is.
    /// </summary>
    internal static std.DefinitionMap* GetDefinitionTable(dratavex.EntityRegistry* registry)
    {
        return (std.DefinitionMap*)((nint)registry + (nint)16);
    }
    /// <summary>
    /// The end position is the head node pointer stored at offset 4 of the map; it is never an
    /// element.
    /// </summary>
    internal static std.StdMap.iterator* EndMapIterator(std.StdMap* map, std.StdMap.iterator* result)
    {
        SetIteratorNode(result, *(std.MapTree._Node**)((nint)map + 4));
        return result;
    }
    internal static std.MapEntry* GetIteratorElement(std.StdMap.iterator* it)
    {
        return GetIteratorPayload(it);
    }
    /// <summary>
    /// The key is the String at the very start of the entry, so the entry pointer is reinterpreted
    /// directly as the key.
    /// </summary>
    internal static dratavex.String* GetNodeKey2(std.MapTree._Node* _Pnode)
    {
        return AsKeyString(GetNodeStorage(_Pnode));
    }
    /// <summary>
    /// Positions the result at the lower bound of the key, not at an exact match. The node may hold
    /// a larger key or be the end position, so callers must compare the key themselves before using
    /// the entry.
    /// </summary>
    internal static std.StdMap.iterator* FindKeyIterator(std.StdMap* map, std.StdMap.iterator* result, dratavex.String* _Keyval)
    {
        SetIteratorNode(result, LowerBoundNode(map, _Keyval));
        return result;
    }
    internal static std.MapTree._Node* GetIteratorNode2(std.StdMap.const_iterator* it)
    {
        return *(std.MapTree._Node**)it;
    }
    /// <summary>
    /// Mutable and const iterators share the same single-pointer layout, so this reuses the const
    /// setter through a cast.
    /// </summary>
    internal static std.StdMap.iterator* SetIteratorNode(std.StdMap.iterator* it, std.MapTree._Node* _Pnode)
    {
        SetConstIteratorNode((std.StdMap.const_iterator*)it, _Pnode);
        return it;
    }
    internal static std.MapEntry* GetIteratorPayload(std.StdMap.iterator* it)
    {
        return GetNodeValue((std.StdMap.const_iterator*)it);
    }
    /// <summary>
    /// Set nodes use the same link offsets as map nodes: left at 0, parent at 4 and right at 8.
    /// </summary>
    internal static std.SetTree._Node** GetSetNodeLeft(std.SetTree._Node* _Pnode)
    {
        return (std.SetTree._Node**)_Pnode;
    }
    internal static std.SetTree._Node** GetSetNodeParent(std.SetTree._Node* _Pnode)
    {
        return (std.SetTree._Node**)((nint)_Pnode + (nint)4);
    }
    internal static std.SetTree._Node** GetSetNodeRight(std.SetTree._Node* _Pnode)
    {
        return (std.SetTree._Node**)((nint)_Pnode + (nint)8);
    }
    /// <summary>
    /// The set's head node pointer is at offset 4, and its left link is used as the first position.
    /// </summary>
    internal static std.StdSet.iterator* BeginSetIterator(std.StdSet* set, std.StdSet.iterator* result)
    {
        SetSetIteratorNode(result, *GetSetHeaderLink(set));
        return result;
    }
    /// <summary>
    /// The end of a set is its head node, which matches how LowerBoundSetNode reports a key larger
    /// than all stored keys.
    /// </summary>
    internal static std.StdSet.iterator* EndSetIterator(std.StdSet* set, std.StdSet.iterator* result)
    {
        SetSetIteratorNode(result, *(std.SetTree._Node**)((nint)set + 4));
        return result;
    }
    /// <summary>
    /// Begin is taken from the head's left link, reached through GetHeadLink.
    /// </summary>
    internal static std.StdMap.iterator* BeginMapIterator(std.StdMap* map, std.StdMap.iterator* result)
    {
        SetIteratorNode(result, *GetHeadLink(map));
        return result;
    }
    /// <summary>
    /// Lower-bound descent starting from the root, which is held in the head's parent link. When a
    /// node's key is not less than the search key, that node becomes the candidate and the search
    /// goes left; otherwise it goes right. The candidate starts at the head, so a key greater than
    /// every stored key yields the end position. Example: with keys "a" and "c", searching "b"
    /// returns the "c" node and searching "d" returns the head.
    /// </summary>
    internal static std.MapTree._Node* LowerBoundNode(std.StdMap* map, dratavex.String* _Keyval)
    {
        std.MapTree._Node* node;
        std.MapTree._Node* bound;
        node = *GetMapHeaderLink(map);
        bound = *(std.MapTree._Node**)((nint)map + 4);
        while (*GetIsNilFlag(node) == 0)
        {
            // The comparator is read from the start of the map object itself, hence the cast of
            // the map pointer.
            if (CompareStringKeysLess((std.KeyComparer*)map, GetNodeKey2(node), _Keyval)) {
                node = *GetRightLink2(node);
            } else {
                bound = node;
                node = *GetLeftLink2(node);
            }
        }
        return bound;
    }
    internal static dratavex.String* AsKeyString(std.MapEntry* _Val)
    {
        return (dratavex.String*)_Val;
    }
    /// <summary>
    /// Frees the node block with delete. The allocator and count arguments do not change what is
    /// freed.
    /// </summary>
    internal static void DeallocateNode(std.MapNodeAllocator* allocator, std.MapTree._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Returns the head's left link, which BeginSetIterator uses as the first element.
    /// </summary>
    internal static std.SetTree._Node** GetSetHeaderLink(std.StdSet* set)
    {
        return GetSetNodeLeft(*(std.SetTree._Node**)((nint)set + 4));
    }
    /// <summary>
    /// Returns the address of the head's parent link, which holds the root. LowerBoundNode starts
    /// its descent here, and the rotations below rewrite this slot when the root changes.
    /// </summary>
    internal static std.MapTree._Node** GetMapHeaderLink(std.StdMap* map)
    {
        return GetParentLink2(*(std.MapTree._Node**)((nint)map + 4));
    }
    internal static std.StdSet.iterator* SetSetIteratorNode(std.StdSet.iterator* it, std.SetTree._Node* _Pnode)
    {
        SetSetConstIterator((std.StdSet.const_iterator*)it, _Pnode);
        return it;
    }
    /// <summary>
    /// Applies the same first-word comparison as IteratorEquals to set iterators.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool SetIteratorEquals(std.StdSet.const_iterator* it, std.StdSet.const_iterator* _Right)
    {
        return *(int*)it == *(int*)_Right;
    }
    /// <summary>
    /// The nil flag for set nodes sits at the same offset 49 as in map nodes.
    /// </summary>
    internal static sbyte* GetSetNodeIsNil(std.SetTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + (nint)49);
    }
    internal static std.SetTree._Node** GetSetRootLink(std.StdSet* set)
    {
        return GetSetNodeParent(*(std.SetTree._Node**)((nint)set + 4));
    }
    /// <summary>
    /// The color byte is at offset 48, one byte before the nil flag.
    /// </summary>
    internal static sbyte* GetNodeColor(std.MapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + (nint)48);
    }
    /// <summary>
    /// Performs a left rotation around _Wherenode. Its right child becomes the top of the subtree,
    /// and _Wherenode becomes that child's left child. The pivot's former left subtree moves to
    /// _Wherenode's right link. The link above is repointed, either the root slot in the head or
    /// the matching child link of the parent. No node is freed and the in-order key sequence is
    /// unchanged.
    /// </summary>
    internal static void EraseMapNode(std.StdMap* map, std.MapTree._Node* _Wherenode)
    {
        std.MapTree._Node* pivot;
        pivot = *GetRightLink2(_Wherenode);
        *GetRightLink2(_Wherenode) = *GetLeftLink2(pivot);
        // Only a real subtree gets its parent link updated; the nil-flagged sentinel is not
        // written.
        if (*GetIsNilFlag(*GetLeftLink2(pivot)) == 0) {
            *GetParentLink2(*GetLeftLink2(pivot)) = _Wherenode;
        }
        *GetParentLink2(pivot) = *GetParentLink2(_Wherenode);
        // The pivot takes _Wherenode's place: as root if _Wherenode was the root, otherwise in
        // whichever child link of the parent held _Wherenode. These checks still read _Wherenode's
        // old parent, because its parent link is overwritten only at the end.
        if (_Wherenode == *GetMapHeaderLink(map)) {
            *GetMapHeaderLink(map) = pivot;
        } else if (_Wherenode == *GetLeftLink2(*GetParentLink2(_Wherenode))) {
            *GetLeftLink2(*GetParentLink2(_Wherenode)) = pivot;
        } else {
            *GetRightLink2(*GetParentLink2(_Wherenode)) = pivot;
        }
        *GetLeftLink2(pivot) = _Wherenode;
        *GetParentLink2(_Wherenode) = pivot;
    }
    /// <summary>
    /// Mirror of FindMinNode2: follows right links to the largest node of the subtree.
    /// </summary>
    internal static std.MapTree._Node* FindMaxNode2(std.MapTree._Node* _Pnode)
    {
        while (*GetIsNilFlag(*GetRightLink2(_Pnode)) == 0)
        {
            _Pnode = *GetRightLink2(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Returns the address of the head's right link. StepToNextNode moves to this node when
    /// stepping back from the head.
    /// </summary>
    internal static std.MapTree._Node** GetMapRootLink(std.StdMap* map)
    {
        return GetRightLink2(*(std.MapTree._Node**)((nint)map + 4));
    }
    /// <summary>
    /// Mirror of EraseMapNode as a right rotation. It lifts _Wherenode's left child into its place
    /// and makes _Wherenode that child's right child. The pivot's right subtree moves across to
    /// _Wherenode's left link.
    /// </summary>
    internal static void EraseMapNodeMirrored(std.StdMap* map, std.MapTree._Node* _Wherenode)
    {
        std.MapTree._Node* pivot;
        pivot = *GetLeftLink2(_Wherenode);
        *GetLeftLink2(_Wherenode) = *GetRightLink2(pivot);
        if (*GetIsNilFlag(*GetRightLink2(pivot)) == 0) {
            *GetParentLink2(*GetRightLink2(pivot)) = _Wherenode;
        }
        *GetParentLink2(pivot) = *GetParentLink2(_Wherenode);
        if (_Wherenode == *GetMapHeaderLink(map)) {
            *GetMapHeaderLink(map) = pivot;
        } else if (_Wherenode == *GetRightLink2(*GetParentLink2(_Wherenode))) {
            *GetRightLink2(*GetParentLink2(_Wherenode)) = pivot;
        } else {
            *GetLeftLink2(*GetParentLink2(_Wherenode)) = pivot;
        }
        *GetRightLink2(pivot) = _Wherenode;
        *GetParentLink2(_Wherenode) = pivot;
    }
    /// <summary>
    /// Forwards to DestroyNodeStorage, which destroys the node's key but keeps its memory. Freeing
    /// is a separate DeallocateNode call, which must come after this one.
    /// </summary>
    internal static void DestroyNode(std.MapNodeAllocator* allocator, std.MapTree._Node* _Ptr)
    {
        DestroyNodeStorage(_Ptr);
    }
    /// <summary>
    /// Writes the node pointer into the first word of a set iterator.
    /// </summary>
    internal static std.StdSet.const_iterator* SetSetConstIterator(std.StdSet.const_iterator* it, std.SetTree._Node* _Pnode)
    {
        *(std.SetTree._Node**)it = _Pnode;
        return it;
    }
    internal static std.SetTree._Node* GetSetIteratorNode(std.StdSet.const_iterator* it)
    {
        return *(std.SetTree._Node**)it;
    }
    /// <summary>
    /// Passes flags 0 to ReleaseNode, so the key string is destroyed but the node's memory is not
    /// freed.
    /// </summary>
    internal static void DestroyNodeStorage(std.MapTree._Node* _Ptr)
    {
        ReleaseNode(_Ptr, 0u);
    }
    /// <summary>
    /// Only the key String at the start of the entry is destroyed here.
    /// </summary>
    internal static void DestroyKeyString(std.MapEntry* value)
    {
        DestroyString((dratavex.String*)value);
    }
    /// <summary>
    /// Destroys the value, then frees the block only when bit 0 of _Flags is set. With flags 0 the
    /// caller keeps the memory. The pointer is returned either way.
    /// </summary>
    internal static void* ReleaseNode(std.MapTree._Node* _Ptr, uint _Flags)
    {
        DestroyNodeValue2(_Ptr);
        if ((_Flags & 1) != 0) {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }
    internal static void DestroyNodeValue2(std.MapTree._Node* _Ptr)
    {
        // The value area begins 12 bytes into the node, after the three links.
        DestroyKeyString((std.MapEntry*)((nint)_Ptr + (nint)12));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSetEmpty(std.StdSet* set)
    {
        // Reads the element count from offset 8 of the set, so emptiness is decided without
        // touching any node.
        return GetSetSize(set) == 0;
    }
    internal static std.SetEntry* GetSetIteratorValue(std.StdSet.const_iterator* it)
    {
        return GetSetElementStorage(it);
    }
    /// <summary>
    /// The key String is the start of the set entry, as with map entries.
    /// </summary>
    internal static dratavex.String* GetSetNodeKey(std.SetTree._Node* _Pnode)
    {
        return AsSetKeyString(GetSetNodeStorage(_Pnode));
    }
    /// <summary>
    /// The element count is a 32-bit int at offset 8, right after the head pointer at offset 4.
    /// </summary>
    internal static uint GetSetSize(std.StdSet* set)
    {
        return (uint)(*(int*)((nint)set + 8));
    }
    /// <summary>
    /// Like FindKeyIterator, this yields a lower bound. The result is the set's end when every key
    /// is less than _Keyval; otherwise it may hold a larger key.
    /// </summary>
    internal static std.StdSet.iterator* FindSetIterator(std.StdSet* set, std.StdSet.iterator* result, dratavex.String* _Keyval)
    {
        SetSetIteratorNode(result, LowerBoundSetNode(set, _Keyval));
        return result;
    }
    /// <summary>
    /// Calls StepToNextNode, which moves backwards to the in-order predecessor.
    /// </summary>
    internal static std.StdMap.iterator* IncrementMapIteratorRef(std.StdMap.iterator* it)
    {
        IncrementMapConstIterator((std.StdMap.const_iterator*)it);
        return it;
    }
    internal static std.SetEntry* GetSetElementStorage(std.StdSet.const_iterator* it)
    {
        return GetSetNodeStorage(*(std.SetTree._Node**)it);
    }
    /// <summary>
    /// Set values also start at node offset 12, after the three links.
    /// </summary>
    internal static std.SetEntry* GetSetNodeStorage(std.SetTree._Node* _Pnode)
    {
        return (std.SetEntry*)((nint)_Pnode + (nint)12);
    }
    /// <summary>
    /// Uses the same lower-bound descent as LowerBoundNode, over set nodes. It starts from the root
    /// in the head's parent link and falls back to the head when no key is large enough.
    /// </summary>
    internal static std.SetTree._Node* LowerBoundSetNode(std.StdSet* set, dratavex.String* _Keyval)
    {
        std.SetTree._Node* node;
        std.SetTree._Node* bound;
        node = *GetSetRootLink(set);
        bound = *(std.SetTree._Node**)((nint)set + 4);
        while (*GetSetNodeIsNil(node) == 0)
        {
            // The set's comparator is read from the start of the set object, as with maps.
            if (CompareStringKeysLess((std.KeyComparer*)set, GetSetNodeKey(node), _Keyval)) {
                node = *GetSetNodeRight(node);
            } else {
                bound = node;
                node = *GetSetNodeLeft(node);
            }
        }
        return bound;
    }
    internal static dratavex.String* AsSetKeyString(std.SetEntry* _Val)
    {
        return (dratavex.String*)_Val;
    }
    internal static uint GetMapSize(std.StdMap* map)
    {
        return ComputeMaxSize((std.MapEntryAllocator*)((nint)map + 3));
    }
    internal static std.StdMap.const_iterator* IncrementMapConstIterator(std.StdMap.const_iterator* it)
    {
        StepToNextNode(it);
        return it;
    }
    /// <summary>
    /// Returns the fixed count without consulting the allocator. The comparison keeps the result at
    /// least 1.
    /// </summary>
    internal static uint ComputeMaxSize(std.MapEntryAllocator* allocator)
    {
        uint count;
        uint result;
        count = 119304647u;
        if (0u < count) {
            result = count;
        } else {
            result = 1u;
        }
        return result;
    }
    /// <summary>
    /// Delegates to AllocateNodeMemory with the requested count and a second argument of 0.
    /// </summary>
    internal static std.MapTree._Node* AllocateNodes(std.MapNodeAllocator* allocator, uint _Count)
    {
        return AllocateNodeMemory(_Count, 0);
    }
    /// <summary>
    /// Moves to the in-order predecessor, the reverse of IncrementIterator. From a nil-flagged node
    /// such as the head, it jumps to the head's right link, so stepping back from end reaches that
    /// node. With a real left child, it goes to the largest node of the left subtree. Otherwise it
    /// climbs while the current node is its parent's left child, then moves to the parent where the
    /// climb stopped. That parent is the head when the start was the smallest element. Example:
    /// with 2 over 1 and 3, from 3 the climb stops at once and the iterator moves to 2.
    /// </summary>
    internal static void StepToNextNode(std.StdMap.const_iterator* it)
    {
        std.MapTree._Node* parent;
        if (*GetIsNilFlag(*(std.MapTree._Node**)it) != 0)
        {
            *(std.MapTree._Node**)it = *GetRightLink2(*(std.MapTree._Node**)it);
        }
        else if (*GetIsNilFlag(*GetLeftLink2(*(std.MapTree._Node**)it)) == 0) {
            *(std.MapTree._Node**)it = FindMaxNode2(*GetLeftLink2(*(std.MapTree._Node**)it));
        } else {
            while (true)
            {
                parent = *GetParentLink2(*(std.MapTree._Node**)it);
                // The climb stops at the head or as soon as the current node is not its parent's
                // left child.
                if (*GetIsNilFlag(parent) != 0 || *(int*)it != *(int*)GetLeftLink2(parent)) {
                    break;
                }
                *(std.MapTree._Node**)it = parent;
            }
            if (*GetIsNilFlag(*(std.MapTree._Node**)it) != 0) {
                return;
            }
            *(std.MapTree._Node**)it = parent;
        }
    }
    /// <summary>
    /// Placement-style delete that releases nothing, pairing with ConstructAtAddress, which builds
    /// in storage the caller owns.
    /// </summary>
    internal static void delete(void* pointer, void* place)
    {
    }
    /// <summary>
    /// Returns place unchanged, so construction happens in caller-supplied storage and size does
    /// not affect the result.
    /// </summary>
    internal static void* ConstructAtAddress(uint size, void* place)
    {
        return place;
    }
    /// <summary>
    /// If the incoming pointer equals the word at offset 4 of the string, nothing is assigned.
    /// Otherwise AssignString copies from charString with a third argument of 0.
    /// </summary>
    internal static void SetStringValue(dratavex.String* str, sbyte* charString)
    {
        if ((nint)charString != *(int*)((nint)str + 4)) {
            AssignString(str, charString, 0u);
        }
    }
    /// <summary>
    /// Writes x, y and z as three consecutive floats at offsets 0, 4 and 8.
    /// </summary>
    internal static void SetVector3(dratavex.Vector3* out_, float _x, float _y, float _z)
    {
        *(float*)out_ = _x;
        *(float*)((nint)out_ + 4) = _y;
        *(float*)((nint)out_ + 8) = _z;
    }
    /// <summary>
    /// Identity helper that returns the same matrix pointer.
    /// </summary>
    internal static dratavex.Matrix4* ToMatrixRef(dratavex.Matrix4* matrix)
    {
        return matrix;
    }
    /// <summary>
    /// Writes an identity matrix and then puts the vector in elements 12 to 14, so the last four
    /// floats hold x, y, z and 1. Example: vec (2, 3, 4) ends the matrix with 2, 3, 4, 1.
    /// </summary>
    internal static void SetTranslationMatrix(dratavex.Matrix4* matrix, dratavex.Vector3* vec)
    {
        *(float*)matrix = 1f;
        *(float*)((nint)matrix + 4) = 0f;
        *(float*)((nint)matrix + 8) = 0f;
        *(float*)((nint)matrix + 12) = 0f;
        *(float*)((nint)matrix + 16) = 0f;
        *(float*)((nint)matrix + 20) = 1f;
        *(float*)((nint)matrix + 24) = 0f;
        *(float*)((nint)matrix + 28) = 0f;
        *(float*)((nint)matrix + 32) = 0f;
        *(float*)((nint)matrix + 36) = 0f;
        *(float*)((nint)matrix + 40) = 1f;
        *(float*)((nint)matrix + 44) = 0f;
        *(float*)((nint)matrix + 48) = *(float*)vec;
        *(float*)((nint)matrix + 52) = *(float*)((nint)vec + 4);
        *(float*)((nint)matrix + 56) = *(float*)((nint)vec + 8);
        *(float*)((nint)matrix + 60) = 1f;
    }
    /// <summary>
    /// Builds a diagonal matrix with x, y and z at elements 0, 5 and 10 and 1 at element 15. For
    /// vec (2, 2, 2) every axis is doubled.
    /// </summary>
    internal static void SetScaleMatrix(dratavex.Matrix4* matrix, dratavex.Vector3* vec)
    {
        *(float*)matrix = *(float*)vec;
        *(float*)((nint)matrix + 4) = 0f;
        *(float*)((nint)matrix + 8) = 0f;
        *(float*)((nint)matrix + 12) = 0f;
        *(float*)((nint)matrix + 16) = 0f;
        *(float*)((nint)matrix + 20) = *(float*)((nint)vec + 4);
        *(float*)((nint)matrix + 24) = 0f;
        *(float*)((nint)matrix + 28) = 0f;
        *(float*)((nint)matrix + 32) = 0f;
        *(float*)((nint)matrix + 36) = 0f;
        *(float*)((nint)matrix + 40) = *(float*)((nint)vec + 8);
        *(float*)((nint)matrix + 44) = 0f;
        *(float*)((nint)matrix + 48) = 0f;
        *(float*)((nint)matrix + 52) = 0f;
        *(float*)((nint)matrix + 56) = 0f;
        *(float*)((nint)matrix + 60) = 1f;
    }
    /// <summary>
    /// Rotation about X, with angle in radians as passed to cosf and sinf. Elements 0 and 15 are 1,
    /// elements 5 and 10 hold cos, element 6 holds sin and element 9 holds minus sin. An angle of 0
    /// yields the identity.
    /// </summary>
    internal static void SetRotationXMatrix(dratavex.Matrix4* matrix, float angle)
    {
        float sine;
        float cosine;
        cosine = cosf(angle);
        sine = sinf(angle);
        *(float*)matrix = 1f;
        *(float*)((nint)matrix + 4) = 0f;
        *(float*)((nint)matrix + 8) = 0f;
        *(float*)((nint)matrix + 12) = 0f;
        *(float*)((nint)matrix + 16) = 0f;
        *(float*)((nint)matrix + 20) = cosine;
        *(float*)((nint)matrix + 24) = sine;
        *(float*)((nint)matrix + 28) = 0f;
        *(float*)((nint)matrix + 32) = 0f;
        *(float*)((nint)matrix + 36) = -sine;
        *(float*)((nint)matrix + 40) = cosine;
        *(float*)((nint)matrix + 44) = 0f;
        *(float*)((nint)matrix + 48) = 0f;
        *(float*)((nint)matrix + 52) = 0f;
        *(float*)((nint)matrix + 56) = 0f;
        *(float*)((nint)matrix + 60) = 1f;
    }
    /// <summary>
    /// Rotation about Y: cos at elements 0 and 10, minus sin at element 2 and sin at element 8,
    /// with element 5 left at 1.
    /// </summary>
    internal static void SetRotationYMatrix(dratavex.Matrix4* matrix, float angle)
    {
        float sine;
        float cosine;
        cosine = cosf(angle);
        sine = sinf(angle);
        *(float*)matrix = cosine;
        *(float*)((nint)matrix + 4) = 0f;
        *(float*)((nint)matrix + 8) = -sine;
        *(float*)((nint)matrix + 12) = 0f;
        *(float*)((nint)matrix + 16) = 0f;
        *(float*)((nint)matrix + 20) = 1f;
        *(float*)((nint)matrix + 24) = 0f;
        *(float*)((nint)matrix + 28) = 0f;
        *(float*)((nint)matrix + 32) = sine;
        *(float*)((nint)matrix + 36) = 0f;
        *(float*)((nint)matrix + 40) = cosine;
        *(float*)((nint)matrix + 44) = 0f;
        *(float*)((nint)matrix + 48) = 0f;
        *(float*)((nint)matrix + 52) = 0f;
        *(float*)((nint)matrix + 56) = 0f;
        *(float*)((nint)matrix + 60) = 1f;
    }
    /// <summary>
    /// Rotation about Z: cos at elements 0 and 5, sin at element 1 and minus sin at element 4, with
    /// element 10 at 1. An angle of pi/2 gives about 1 at element 1 and about -1 at element 4.
    /// </summary>
    internal static void SetRotationZMatrix(dratavex.Matrix4* matrix, float angle)
    {
        float sine;
        float cosine;
        cosine = cosf(angle);
        sine = sinf(angle);
        *(float*)matrix = cosine;
        *(float*)((nint)matrix + 4) = sine;
        *(float*)((nint)matrix + 8) = 0f;
        *(float*)((nint)matrix + 12) = 0f;
        *(float*)((nint)matrix + 16) = -sine;
        *(float*)((nint)matrix + 20) = cosine;
        *(float*)((nint)matrix + 24) = 0f;
        *(float*)((nint)matrix + 28) = 0f;
        *(float*)((nint)matrix + 32) = 0f;
        *(float*)((nint)matrix + 36) = 0f;
        *(float*)((nint)matrix + 40) = 1f;
        *(float*)((nint)matrix + 44) = 0f;
        *(float*)((nint)matrix + 48) = 0f;
        *(float*)((nint)matrix + 52) = 0f;
        *(float*)((nint)matrix + 56) = 0f;
        *(float*)((nint)matrix + 60) = 1f;
    }
    /// <summary>
    /// Builds the rotation with SetRotationMatrix, then overwrites only the three floats at offsets
    /// 48 to 56. Everything else stays as SetRotationMatrix wrote it.
    /// </summary>
    internal static void SetRotationTranslationMatrix(dratavex.Matrix4* matrix, dratavex.Vector3* angles, dratavex.Vector3* vec)
    {
        SetRotationMatrix(matrix, angles);
        *(float*)((nint)matrix + 48) = *(float*)vec;
        *(float*)((nint)matrix + 52) = *(float*)((nint)vec + 4);
        *(float*)((nint)matrix + 56) = *(float*)((nint)vec + 8);
    }
    /// <summary>
    /// Tests bit 0 of the 32-bit field at offset 16 of the node.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNodeFlagged(dratavex.Node* node)
    {
        return (*(int*)((nint)node + 16) & 1) != 0;
    }
    /// <summary>
    /// Any nonzero byte at offset 97 counts as flagged.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStateEntityFlagged(dratavex.StateEntity* entity)
    {
        return *(byte*)((nint)entity + (nint)97) != 0;
    }
    /// <summary>
    /// Stores at offset 713 whether the requested state differs from the enabled byte at offset
    /// 712; the byte at 712 itself is not written here. Example: with 712 holding 1, passing false
    /// stores 1 and passing true stores 0.
    /// </summary>
    internal static void SetEntityEnabled(dratavex.Entity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        int changed;
        if (*(byte*)((nint)entity + 712) != (enable ? 1 : 0)) {
            changed = 1;
        } else {
            changed = 0;
        }
        *(sbyte*)((nint)entity + 713) = (sbyte)changed;
    }
    /// <summary>
    /// Any nonzero value at offset 712 reads as enabled.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsEntityEnabled(dratavex.Entity* entity)
    {
        return *(byte*)((nint)entity + 712) != 0;
    }
    /// <summary>
    /// Position lives at offset 376. The setter calls UpdateEntityTransform right after writing,
    /// but writing through GetEntityPosition's pointer skips that call.
    /// </summary>
    internal static void SetEntityPosition(dratavex.Entity* entity, float x, float y, float z)
    {
        SetVector3((dratavex.Vector3*)((nint)entity + 376), x, y, z);
        UpdateEntityTransform(entity);
    }
    /// <summary>
    /// The returned pointer aliases the entity's storage, and writes through it do not call
    /// UpdateEntityTransform.
    /// </summary>
    internal static dratavex.Vector3* GetEntityPosition(dratavex.Entity* entity)
    {
        return (dratavex.Vector3*)((nint)entity + 376);
    }
    /// <summary>
    /// Clears the 32-bit field at offset 372, stores the angles at 388, then calls
    /// UpdateEntityTransform.
    /// </summary>
    internal static void SetEntityOrientation(dratavex.Entity* entity, float x, float y, float z)
    {
        *(int*)((nint)entity + 372) = 0;
        SetVector3((dratavex.Vector3*)((nint)entity + 388), x, y, z);
        UpdateEntityTransform(entity);
    }
    internal static dratavex.Vector3* GetEntityOrientation(dratavex.Entity* entity)
    {
        return (dratavex.Vector3*)((nint)entity + 388);
    }
    /// <summary>
    /// The offset vector lives at offset 416 and, like position and orientation, is followed by
    /// UpdateEntityTransform.
    /// </summary>
    internal static void SetEntityOffset(dratavex.Entity* entity, float x, float y, float z)
    {
        SetVector3((dratavex.Vector3*)((nint)entity + 416), x, y, z);
        UpdateEntityTransform(entity);
    }
    internal static dratavex.Vector3* GetEntityOffset(dratavex.Entity* entity)
    {
        return (dratavex.Vector3*)((nint)entity + 416);
    }
    /// <summary>
    /// Multiplies by pi/180 in double and narrows to float: 180 degrees gives about 3.14159 and 90
    /// gives about 1.5708.
    /// </summary>
    internal static float DegreesToRadians(float degrees)
    {
        return (float)(degrees * 0.01745329238474369);
    }
    /// <summary>
    /// Multiplies by 180/pi: 3.14159 radians gives about 180 degrees.
    /// </summary>
    internal static float RadiansToDegrees(float radians)
    {
        return (float)(radians * 57.295780181884766);
    }
    /// <summary>
    /// Widens to double for Sin and narrows the result back to float.
    /// </summary>
    internal static float sinf(float _X)
    {
        return (float)Sin(_X);
    }
    internal static float cosf(float _X)
    {
        return (float)Cos(_X);
    }
    /// <summary>
    /// Reads the interaction pointer stored at offset 1540 of the entity.
    /// </summary>
    internal static dratavex.Interaction* GetEntityInteraction(dratavex.InteractionEntity* entity)
    {
        return *(dratavex.Interaction**)((nint)entity + (nint)1540);
    }
    /// <summary>
    /// Copies renderCommand into target through CopyRenderCommand and returns target, so the call
    /// works like an assignment expression.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static dratavex.RenderCommand* AssignRenderCommand(dratavex.RenderCommand* target, dratavex.RenderCommand* renderCommand)
    {
        CopyRenderCommand(target, renderCommand);
        return target;
    }
    /// <summary>
    /// Bounds are embedded at offset 476, so the pointer is interior to the entity.
    /// </summary>
    internal static dratavex.BoundingBox* GetEntityBounds(dratavex.Entity* entity)
    {
        return (dratavex.BoundingBox*)((nint)entity + (nint)476);
    }
    internal static dratavex.Model* GetRenderableModel(dratavex.RenderableEntity* entity)
    {
        return *(dratavex.Model**)((nint)entity + (nint)1444);
    }
    /// <summary>
    /// The collision geometry pointer is stored directly after the model pointer at 1444, so its
    /// offset depends on the pointer size.
    /// </summary>
    internal static dratavex.CollisionGeometry* GetRenderableCollisionGeometry(dratavex.RenderableEntity* entity)
    {
        return *(dratavex.CollisionGeometry**)((nint)entity + (nint)(1444 + sizeof(void*)));
    }
    /// <summary>
    /// Byte 1520 packs renderable flags: bit 0 visible, bit 1 flag two, bit 4 render AABB and bit 5
    /// main lit. Each setter masks out its own bit, here with 254, then ORs in the new value,
    /// leaving the other bits alone. Example: 50 with enable true becomes 51.
    /// </summary>
    internal static void SetRenderableVisible(dratavex.RenderableEntity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        *(sbyte*)((nint)entity + (nint)1520) = (sbyte)((*(byte*)((nint)entity + (nint)1520) & 254) | (enable ? 1 : 0));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsRenderableVisible(dratavex.RenderableEntity* entity)
    {
        return (*(byte*)((nint)entity + (nint)1520) & 1) != 0;
    }
    /// <summary>
    /// Mask 253 clears bit 1 before the new value, shifted left by one, is ORed in.
    /// </summary>
    internal static void SetRenderableFlagTwo(dratavex.RenderableEntity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        *(sbyte*)((nint)entity + (nint)1520) = (sbyte)((*(byte*)((nint)entity + (nint)1520) & 253) | ((enable ? 1 : 0) << 1));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsRenderableFlagTwo(dratavex.RenderableEntity* entity)
    {
        return ((*(byte*)((nint)entity + (nint)1520) >> 1) & 1) != 0;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsRenderableRenderAabb(dratavex.RenderableEntity* entity)
    {
        return ((*(byte*)((nint)entity + (nint)1520) >> 4) & 1) != 0;
    }
    /// <summary>
    /// Mask 239 clears bit 4, and the new value is shifted into bit 4.
    /// </summary>
    internal static void SetRenderableRenderAabb(dratavex.RenderableEntity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool entityRenderAABB)
    {
        *(sbyte*)((nint)entity + (nint)1520) = (sbyte)((*(byte*)((nint)entity + (nint)1520) & 239) | ((entityRenderAABB ? 1 : 0) << 4));
    }
    /// <summary>
    /// Mask 223 clears bit 5 before the main-lit value is shifted in.
    /// </summary>
    internal static void SetRenderableMainLit(dratavex.RenderableEntity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool entityMainLit)
    {
        *(sbyte*)((nint)entity + (nint)1520) = (sbyte)((*(byte*)((nint)entity + (nint)1520) & 223) | ((entityMainLit ? 1 : 0) << 5));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsRenderableMainLit(dratavex.RenderableEntity* entity)
    {
        return ((*(byte*)((nint)entity + (nint)1520) >> 5) & 1) != 0;
    }
    /// <summary>
    /// Frozen is bit 1 of the next byte, 1521, not part of the flags byte at 1520.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsRenderableFrozen(dratavex.RenderableEntity* entity)
    {
        return ((*(byte*)((nint)entity + (nint)1521) >> 1) & 1) != 0;
    }
    /// <summary>
    /// Mask 253 clears bit 1 of byte 1521 before the frozen value is written. Example: 255 with
    /// false becomes 253.
    /// </summary>
    internal static void SetRenderableFrozen(dratavex.RenderableEntity* entity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool newFrozen)
    {
        *(sbyte*)((nint)entity + (nint)1521) = (sbyte)((*(byte*)((nint)entity + (nint)1521) & 253) | ((newFrozen ? 1 : 0) << 1));
    }
    /// <summary>
    /// Model bounds are embedded at offset 216 of the model.
    /// </summary>
    internal static dratavex.BoundingBox* GetModelBounds(dratavex.Model* model)
    {
        return (dratavex.BoundingBox*)((nint)model + (nint)216);
    }
    /// <summary>
    /// Returns the pointer to the larger value. On a tie, or whenever the less-than test is false
    /// as with NaN, the left pointer is returned.
    /// </summary>
    internal static float* MaxFloatPointer(float* _Left, float* _Right)
    {
        float* larger;
        if (*_Left < *_Right) {
            larger = _Right;
        } else {
            larger = _Left;
        }
        return larger;
    }
    /// <summary>
    /// Widens to double for Abs and narrows back to float.
    /// </summary>
    internal static float fabsf(float _X)
    {
        return (float)Abs(_X);
    }
    /// <summary>
    /// The octree is embedded at offset 1524 of the scene, not reached through a pointer.
    /// </summary>
    internal static dratavex.EntityOctree* GetSceneOctree(dratavex.SceneGraph* scene)
    {
        return (dratavex.EntityOctree*)((nint)scene + (nint)1524);
    }
    /// <summary>
    /// The background color is a Vector3 at 1664 holding red, green and blue in x, y and z. The
    /// scene name String follows twelve bytes later at 1676.
    /// </summary>
    internal static void SetSceneBackgroundColor(dratavex.SceneGraph* scene, float red, float green, float blue)
    {
        SetVector3((dratavex.Vector3*)((nint)scene + (nint)1664), red, green, blue);
    }
    internal static dratavex.Vector3* GetSceneBackgroundColor(dratavex.SceneGraph* scene)
    {
        return (dratavex.Vector3*)((nint)scene + (nint)1664);
    }
    /// <summary>
    /// Goes through SetStringValue, so passing the pointer already stored at offset 4 of the name
    /// string assigns nothing.
    /// </summary>
    internal static void SetSceneName(dratavex.SceneGraph* scene, sbyte* identifier)
    {
        SetStringValue((dratavex.String*)((nint)scene + (nint)1676), identifier);
    }
    /// <summary>
    /// Returns GetStringChars of the name String embedded at offset 1676.
    /// </summary>
    internal static sbyte* GetSceneName(dratavex.SceneGraph* scene)
    {
        return GetStringChars((dratavex.String*)((nint)scene + (nint)1676));
    }
    /// <summary>
    /// Performs the same three writes as SetVector3 but returns the vector, so it can be
    /// initialized and used in one expression.
    /// </summary>
    internal static dratavex.Vector3* InitVector3(dratavex.Vector3* vector, float _x, float _y, float _z)
    {
        *(float*)vector = _x;
        *(float*)((nint)vector + 4) = _y;
        *(float*)((nint)vector + 8) = _z;
        return vector;
    }
    /// <summary>
    /// The registry pointer is reinterpreted as an InteractionTable, so the table must sit at the
    /// start of the registry.
    /// </summary>
    internal static dratavex.Interaction* FindInteraction(dratavex.InteractionRegistry* registry, sbyte* identifier, sbyte* classname)
    {
        return LookupInteraction((dratavex.InteractionTable*)registry, identifier, classname);
    }
    /// <summary>
    /// Begin comes from the head node's left link, with the head pointer at offset 4 of the map, as
    /// in the entity maps.
    /// </summary>
    internal static std.InteractionMap.const_iterator* BeginInteractionIterator(std.InteractionMap* map, std.InteractionMap.const_iterator* result)
    {
        SetInteractionIterator(result, *GetInteractionHeadLink(map));
        return result;
    }
    /// <summary>
    /// End is the head node itself.
    /// </summary>
    internal static std.InteractionMap.const_iterator* EndInteractionIterator(std.InteractionMap* map, std.InteractionMap.const_iterator* result)
    {
        SetInteractionIterator(result, *(std.InteractionTree._Node**)((nint)map + 4));
        return result;
    }
    /// <summary>
    /// Returns the shared static InteractionContainerInstance. The attribute makes the debugger
    /// step over this accessor.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static dratavex.InteractionContainer* GetInteractionContainer()
    {
        return InteractionContainerInstance;
    }
    /// <summary>
    /// Zeros the node pointer, like ResetIterator does for entity maps.
    /// </summary>
    internal static std.InteractionMap.const_iterator* ClearInteractionIterator(std.InteractionMap.const_iterator* it)
    {
        *(int*)it = 0;
        return it;
    }
    internal static std.InteractionEntry* GetInteractionValue(std.InteractionMap.const_iterator* it)
    {
        return GetInteractionStorage(it);
    }
    /// <summary>
    /// Advances with StepInteractionIterator and returns the same iterator for chaining.
    /// </summary>
    internal static std.InteractionMap.const_iterator* IncrementInteractionIterator(std.InteractionMap.const_iterator* it)
    {
        StepInteractionIterator(it);
        return it;
    }
    /// <summary>
    /// Inverse of InteractionIteratorEquals.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InteractionIteratorNotEquals(std.InteractionMap.const_iterator* it, std.InteractionMap.const_iterator* _Right)
    {
        return !InteractionIteratorEquals(it, _Right);
    }
    internal static std.InteractionTree._Node** GetInteractionHeadLink(std.InteractionMap* map)
    {
        return GetInteractionLeftLink(*(std.InteractionTree._Node**)((nint)map + 4));
    }
    /// <summary>
    /// Stores the node pointer in the iterator's first word.
    /// </summary>
    internal static std.InteractionMap.const_iterator* SetInteractionIterator(std.InteractionMap.const_iterator* it, std.InteractionTree._Node* _Pnode)
    {
        *(std.InteractionTree._Node**)it = _Pnode;
        return it;
    }
    /// <summary>
    /// Reads the node from the iterator and returns its value area through
    /// GetInteractionNodeStorage.
    /// </summary>
    internal static std.InteractionEntry* GetInteractionStorage(std.InteractionMap.const_iterator* it)
    {
        return GetInteractionNodeStorage(*(std.InteractionTree._Node**)it);
    }
}
