/*
 * Reads and writes fields of native engine objects and standard-library containers through fixed
 * byte offsets, so managed code can inspect engine memory directly. The string helpers treat a
 * string as a buffer pointer at offset 4, with inline storage at offset 8. The entity flag helpers
 * each test one bit of the word at offset 20. Most of the file walks and restructures a red-black
 * tree whose sentinel node is pointed to from offset 4 of the container. That sentinel's left,
 * parent and right links are read by the begin, lower-bound and rotation helpers, and the sentinel
 * itself serves as the end iterator.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ListNode = std.StdListTree._Node;
using MapNode = std.StdMapTree._Node;

internal partial class NativeHelpers
{
    /// <summary>
    /// Offset of the character-buffer pointer inside a native string; every string helper reads the
    /// pointer from here.
    /// </summary>
    private const int StringBufferOffset = 4;
    /// <summary>
    /// When the buffer pointer equals the string's own address plus this offset, the characters sit
    /// inside the string object rather than in a separate allocation.
    /// </summary>
    private const int StringInlineBufferOffset = 8;
    /// <summary>
    /// The entity flag word tested by the Is* helpers; each helper checks one bit (1, 2, 8, 64,
    /// 128, 2048 or 4096).
    /// </summary>
    private const int EntityFlagsOffset = 20;
    /// <summary>
    /// The container holds a pointer to its sentinel node at this offset; end iterators point at
    /// that sentinel.
    /// </summary>
    private const int TreeHeadOffset = 4;
    private const int NodeParentOffset = 4;
    private const int NodeRightOffset = 8;
    private const int NodeValueOffset = 12;
    /// <summary>
    /// Byte read by GetNodeIsNil; IsNodeHead reads the neighbouring byte at NodeIsNilOffset.
    /// </summary>
    private const int NodeColorOffset = 48;
    private const int NodeIsNilOffset = 49;

    [DebuggerStepThrough]
    internal static unsafe RawCharString* SetRawCharString(RawCharString* rawString, string str)
    {
        if (str != null)
        {
            IntPtr buffer = Marshal.StringToHGlobalAnsi(str);
            *(sbyte**)rawString = (sbyte*)buffer.ToPointer();
        }
        else
        {
            *(sbyte**)rawString = null;
        }
        return rawString;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRawCharString(RawCharString* rawString)
    {
        if (*(sbyte**)rawString != null)
        {
            Marshal.FreeHGlobal(new IntPtr(*(sbyte**)rawString));
        }
    }

    internal static unsafe sbyte* GetRawCharPointer(RawCharString* rawString)
    {
        return *(sbyte**)rawString;
    }

    internal static unsafe sbyte* GetStringChars(dratavex.String* str)
    {
        return *(sbyte**)((byte*)str + StringBufferOffset);
    }

    /// <summary>
    /// Frees the character buffer only when it is heap memory. A null pointer or a pointer into the
    /// object's inline storage is left alone, because that storage belongs to the string itself.
    /// </summary>
    internal static unsafe void FreeStringBuffer(dratavex.String* str)
    {
        sbyte* buffer = *(sbyte**)((byte*)str + StringBufferOffset);
        if (buffer != null && buffer != (sbyte*)((byte*)str + StringInlineBufferOffset))
        {
            FreeNativeBuffer(buffer);
        }
    }

    /// <summary>
    /// Zeroes the int at offset 128 and frees the buffer at offset 136. The pointer is then nulled,
    /// so a second call finds null and frees nothing.
    /// </summary>
    internal static unsafe void ResetVariable(dratavex.Variable* variable)
    {
        *(int*)((byte*)variable + 128) = 0;
        void** data = (void**)((byte*)variable + 136);
        if (*data != null)
        {
            FreeNativeBuffer(*data);
            *data = null;
        }
    }

    internal static unsafe void VariableNoOp(dratavex.Variable* variable)
    {
    }

    internal static unsafe dratavex.Billboard* GetBillboard(dratavex.BillboardEntity* billboardEntity)
    {
        return *(dratavex.Billboard**)((byte*)billboardEntity + 1524);
    }

    internal static unsafe dratavex.Vector2* ToVector2Ref(dratavex.Vector2* vector)
    {
        return vector;
    }

    internal static unsafe sbyte* GetNodeName(dratavex.Node* node)
    {
        return GetStringChars((dratavex.String*)((byte*)node + 28));
    }

    internal static unsafe uint GetNodeId(dratavex.Node* node)
    {
        return (uint)(*(int*)((byte*)node + 24));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEnabled(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVisible(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 2) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStatic(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 8) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSelectable(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 64) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocked(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 128) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDirty(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 2048) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPendingRemoval(dratavex.Entity* entity)
    {
        return (*(int*)((byte*)entity + EntityFlagsOffset) & 4096) != 0;
    }

    internal static unsafe dratavex.Circle2* GetCircleCenter(dratavex.Circle2* circle)
    {
        ToVector2Ref((dratavex.Vector2*)circle);
        return circle;
    }

    /// <summary>
    /// Begin points at the sentinel's left link, the leftmost node; in an empty tree that link
    /// leads back to the sentinel, so begin equals end.
    /// </summary>
    internal static unsafe std.StdList.const_iterator* ListBeginConst(std.StdList* list, std.StdList.const_iterator* iterator)
    {
        SetIteratorNode(iterator, *GetListHead(list));
        return iterator;
    }

    internal static unsafe std.StdList.const_iterator* ListEndConst(std.StdList* list, std.StdList.const_iterator* iterator)
    {
        SetIteratorNode(iterator, *(ListNode**)((byte*)list + TreeHeadOffset));
        return iterator;
    }

    [DebuggerStepThrough]
    internal static unsafe dratavex.EntityContainer* GetEntityContainer()
    {
        return EntityContainerInstance;
    }

    internal static unsafe std.StdList.const_iterator* ResetIteratorNull(std.StdList.const_iterator* iterator)
    {
        *(ListNode**)iterator = null;
        return iterator;
    }

    internal static unsafe std.StdListValue* GetIteratorValue(std.StdList.const_iterator* iterator)
    {
        return GetConstIteratorValue(iterator);
    }

    internal static unsafe std.StdList.const_iterator* IncrementConstIterator(std.StdList.const_iterator* iterator)
    {
        AdvanceIterator(iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.StdList.const_iterator* left, std.StdList.const_iterator* right)
    {
        return !IteratorEqual(left, right);
    }

    /// <summary>
    /// Returns the address of the sentinel's left link, the slot holding the tree's first
    /// (leftmost) node.
    /// </summary>
    internal static unsafe ListNode** GetListHead(std.StdList* list)
    {
        return GetLeftLink(*(ListNode**)((byte*)list + TreeHeadOffset));
    }

    internal static unsafe std.StdList.const_iterator* SetIteratorNode(std.StdList.const_iterator* iterator, ListNode* node)
    {
        *(ListNode**)iterator = node;
        return iterator;
    }

    internal static unsafe std.StdListValue* GetConstIteratorValue(std.StdList.const_iterator* iterator)
    {
        return GetNodeValuePtr(*(ListNode**)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEqual(std.StdList.const_iterator* left, std.StdList.const_iterator* right)
    {
        return *(ListNode**)left == *(ListNode**)right;
    }

    /// <summary>
    /// Moves the iterator to the in-order successor. With a real right child it goes to that
    /// subtree's minimum. Otherwise it climbs while the current node is its parent's right child
    /// and stops at the first parent reached from the left. From the last node the climb ends on
    /// the sentinel, which is end; an iterator already at the sentinel stays there.
    /// </summary>
    internal static unsafe void AdvanceIterator(std.StdList.const_iterator* iterator)
    {
        ListNode** current = (ListNode**)iterator;
        if (*IsNodeHead(*current) != 0)
        {
            return;
        }
        if (*IsNodeHead(*GetRightLink(*current)) == 0)
        {
            *current = FindMinNode(*GetRightLink(*current));
        }
        else
        {
            ListNode* parent;
            while (true)
            {
                parent = *GetParentLink(*current);
                if (*IsNodeHead(parent) != 0 || *current != *GetRightLink(parent))
                {
                    break;
                }
                *current = parent;
            }
            *current = parent;
        }
    }

    /// <summary>
    /// Points at the flag byte that marks the sentinel and leaf placeholders; a nonzero value stops
    /// every traversal loop here.
    /// </summary>
    internal static unsafe sbyte* IsNodeHead(ListNode* node)
    {
        return (sbyte*)((byte*)node + NodeIsNilOffset);
    }

    internal static unsafe ListNode** GetLeftLink(ListNode* node)
    {
        return (ListNode**)node;
    }

    internal static unsafe ListNode** GetParentLink(ListNode* node)
    {
        return (ListNode**)((byte*)node + NodeParentOffset);
    }

    internal static unsafe ListNode** GetRightLink(ListNode* node)
    {
        return (ListNode**)((byte*)node + NodeRightOffset);
    }

    internal static unsafe std.StdListValue* GetNodeValuePtr(ListNode* node)
    {
        return (std.StdListValue*)((byte*)node + NodeValueOffset);
    }

    /// <summary>
    /// Follows left links until the left child is a placeholder. The node passed in must itself be
    /// a real node.
    /// </summary>
    internal static unsafe ListNode* FindMinNode(ListNode* node)
    {
        while (*IsNodeHead(*GetLeftLink(node)) == 0)
        {
            node = *GetLeftLink(node);
        }
        return node;
    }

    /// <summary>
    /// Reads the int at offset 60 of the entity; the lookup argument is not read.
    /// </summary>
    internal static unsafe int GetEntityIndex(dratavex.NativeEntityLookup* lookup, dratavex.Entity* resource)
    {
        return *(int*)((byte*)resource + 60);
    }

    internal static unsafe std.StdListStorage* GetLookupStorage(dratavex.NativeEntityLookup* lookup)
    {
        return (std.StdListStorage*)((byte*)lookup + 16);
    }

    internal static unsafe std.StdList.iterator* ListEnd(std.StdList* list, std.StdList.iterator* iterator)
    {
        AssignIteratorNode(iterator, *(ListNode**)((byte*)list + TreeHeadOffset));
        return iterator;
    }

    internal static unsafe std.StdListValue* GetIteratorTargetValue(std.StdList.iterator* iterator)
    {
        return GetIteratorTarget(iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareStringKeysLess(std.KeyComparer* comparer, dratavex.String* left, dratavex.String* right)
    {
        return CompareStrings(left, right);
    }

    internal static unsafe dratavex.String* GetNodeKey(ListNode* node)
    {
        return ValueAsString(GetNodeValuePtr(node));
    }

    /// <summary>
    /// Positions the iterator at the lower bound for key, the first node whose key is not less than
    /// key, or at end. The node found may hold a larger key, so callers must compare before
    /// treating it as a match.
    /// </summary>
    internal static unsafe std.StdList.iterator* FindByKey(std.StdList* list, std.StdList.iterator* iterator, dratavex.String* key)
    {
        AssignIteratorNode(iterator, LowerBoundNode(list, key));
        return iterator;
    }

    internal static unsafe ListNode* GetIteratorNode(std.StdList.const_iterator* iterator)
    {
        return *(ListNode**)iterator;
    }

    internal static unsafe std.StdList.iterator* AssignIteratorNode(std.StdList.iterator* iterator, ListNode* node)
    {
        SetIteratorNode((std.StdList.const_iterator*)iterator, node);
        return iterator;
    }

    internal static unsafe std.StdListValue* GetIteratorTarget(std.StdList.iterator* iterator)
    {
        return GetConstIteratorValue((std.StdList.const_iterator*)iterator);
    }

    internal static unsafe std.StdList.iterator* ListBegin(std.StdList* list, std.StdList.iterator* iterator)
    {
        AssignIteratorNode(iterator, *GetListHead(list));
        return iterator;
    }

    /// <summary>
    /// Starts at the root (the sentinel's parent link) with the sentinel as the default result. On
    /// a node not less than key it records the node and goes left; otherwise it goes right.
    /// Example: keys "a", "c", "e" and key "d": "c" is less so go right, "e" is not so record it
    /// and go left to a placeholder, giving "e".
    /// </summary>
    internal static unsafe ListNode* LowerBoundNode(std.StdList* list, dratavex.String* key)
    {
        ListNode* node = *GetTreeHeadRef(list);
        ListNode* result = *(ListNode**)((byte*)list + TreeHeadOffset);
        while (*IsNodeHead(node) == 0)
        {
            if (CompareStringKeysLess((std.KeyComparer*)list, GetNodeKey(node), key))
            {
                node = *GetRightLink(node);
            }
            else
            {
                result = node;
                node = *GetLeftLink(node);
            }
        }
        return result;
    }

    internal static unsafe dratavex.String* ValueAsString(std.StdListValue* value)
    {
        return (dratavex.String*)value;
    }

    /// <summary>
    /// Releases the node's memory with delete; the allocator and count arguments are not read.
    /// </summary>
    internal static unsafe void FreeNodeStorage(std.StdListAllocator* allocator, ListNode* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe ListNode** GetTreeHeadRef(std.StdList* list)
    {
        return GetParentLink(*(ListNode**)((byte*)list + TreeHeadOffset));
    }

    internal static unsafe sbyte* GetNodeIsNil(ListNode* node)
    {
        return (sbyte*)((byte*)node + NodeColorOffset);
    }

    /// <summary>
    /// Rotates left around where: its right child (pivot) takes where's place, pivot's old left
    /// subtree becomes where's right subtree, and where becomes pivot's left child. Example: A with
    /// right child B and B's left child C becomes B with left child A, and C becomes A's right
    /// child; in-order order A, C, B is kept. where must have a real right child.
    /// </summary>
    internal static unsafe void EraseTreeNodeLeft(std.StdList* list, ListNode* where)
    {
        ListNode* pivot = *GetRightLink(where);
        *GetRightLink(where) = *GetLeftLink(pivot);
        if (*IsNodeHead(*GetLeftLink(pivot)) == 0)
        {
            *GetParentLink(*GetLeftLink(pivot)) = where;
        }
        *GetParentLink(pivot) = *GetParentLink(where);
        // If where is the root, held in the sentinel's parent link, that link must point at pivot;
        // otherwise pivot replaces where in its parent's matching child link.
        if (where == *GetTreeHeadRef(list))
        {
            *GetTreeHeadRef(list) = pivot;
        }
        else if (where == *GetLeftLink(*GetParentLink(where)))
        {
            *GetLeftLink(*GetParentLink(where)) = pivot;
        }
        else
        {
            *GetRightLink(*GetParentLink(where)) = pivot;
        }
        *GetLeftLink(pivot) = where;
        *GetParentLink(where) = pivot;
    }

    /// <summary>
    /// Mirror of FindMinNode: follows right links from a real node until the right child is a
    /// placeholder.
    /// </summary>
    internal static unsafe ListNode* FindMaxNode(ListNode* node)
    {
        while (*IsNodeHead(*GetRightLink(node)) == 0)
        {
            node = *GetRightLink(node);
        }
        return node;
    }

    /// <summary>
    /// Returns the sentinel's right link, which is the rightmost slot rather than the root used by
    /// LowerBoundNode and the rotations.
    /// </summary>
    internal static unsafe ListNode** GetTreeRootRef(std.StdList* list)
    {
        return GetRightLink(*(ListNode**)((byte*)list + TreeHeadOffset));
    }

    /// <summary>
    /// Right rotation, the mirror of EraseTreeNodeLeft: the left child becomes the subtree top and
    /// where becomes its right child. where must have a real left child.
    /// </summary>
    internal static unsafe void EraseTreeNodeRight(std.StdList* list, ListNode* where)
    {
        ListNode* pivot = *GetLeftLink(where);
        *GetLeftLink(where) = *GetRightLink(pivot);
        if (*IsNodeHead(*GetRightLink(pivot)) == 0)
        {
            *GetParentLink(*GetRightLink(pivot)) = where;
        }
        *GetParentLink(pivot) = *GetParentLink(where);
        if (where == *GetTreeHeadRef(list))
        {
            *GetTreeHeadRef(list) = pivot;
        }
        else if (where == *GetRightLink(*GetParentLink(where)))
        {
            *GetRightLink(*GetParentLink(where)) = pivot;
        }
        else
        {
            *GetLeftLink(*GetParentLink(where)) = pivot;
        }
        *GetRightLink(pivot) = where;
        *GetParentLink(where) = pivot;
    }

    /// <summary>
    /// Destroys only the node's string value; DestroyNode passes flags 0, so the node's memory is
    /// not released here.
    /// </summary>
    internal static unsafe void DeallocateNode(std.StdListAllocator* allocator, ListNode* node)
    {
        DestroyNode(node);
    }

    /// <summary>
    /// Swaps two bytes in place; when both pointers address the same byte the swap is skipped,
    /// since the result would be identical.
    /// </summary>
    internal static unsafe void SwapChars(sbyte* left, sbyte* right)
    {
        if (left != right)
        {
            sbyte temp = *left;
            *left = *right;
            *right = temp;
        }
    }

    internal static unsafe void DestroyNode(ListNode* node)
    {
        DeleteNodeStorage(node, 0u);
    }

    /// <summary>
    /// Always destroys the stored string value; the node memory itself is deleted only when bit 0
    /// of flags is set. The node pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeleteNodeStorage(ListNode* node, uint flags)
    {
        DestroyNodeValue(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return (void*)node;
    }

    internal static unsafe void DestroyNodeValue(ListNode* node)
    {
        DestroyStringValue((std.StdListValue*)((byte*)node + NodeValueOffset));
    }

    internal static unsafe void DestroyStringValue(std.StdListValue* value)
    {
        DestroyString((dratavex.String*)value);
    }

    [DebuggerStepThrough]
    internal static unsafe dratavex.ResourceManager* GetResourceManager()
    {
        return ResourceManagerInstance;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareStrings(dratavex.String* str, dratavex.String* aString)
    {
        sbyte* left = *(sbyte**)((byte*)str + StringBufferOffset);
        sbyte* right = *(sbyte**)((byte*)aString + StringBufferOffset);
        return CompareStrings(left, right) < 0;
    }

    /// <summary>
    /// Resource layout read here and below: type at offset 4, id at offset 8, name string at offset
    /// 12.
    /// </summary>
    internal static unsafe uint GetResourceId(dratavex.Resource* resource)
    {
        return (uint)(*(int*)((byte*)resource + 8));
    }

    internal static unsafe void SetResourceId(dratavex.Resource* resource, uint resourceID)
    {
        *(int*)((byte*)resource + 8) = (int)resourceID;
    }

    internal static unsafe sbyte* GetResourceName(dratavex.Resource* resource)
    {
        return GetStringChars((dratavex.String*)((byte*)resource + 12));
    }

    internal static unsafe void SetResourceName(dratavex.Resource* resource, sbyte* resourceName)
    {
        SetStringValue((dratavex.String*)((byte*)resource + 12), resourceName);
    }

    internal static unsafe dratavex.ResourceManager.Type GetResourceType(dratavex.Resource* resource)
    {
        return (dratavex.ResourceManager.Type)(*(int*)((byte*)resource + 4));
    }

    internal static unsafe dratavex.EntityDefinition* FindEntityDefinition(dratavex.NativeEntityDefinitionTable* table, sbyte* identifier, sbyte* classname)
    {
        return FindEntityDefinition((dratavex.EntityRegistry*)table, identifier, classname);
    }

    /// <summary>
    /// Map counterpart of ListBeginConst, taking its start from GetHeadLink.
    /// </summary>
    internal static unsafe std.StdMap.const_iterator* MapBeginConst(std.StdMap* map, std.StdMap.const_iterator* iterator)
    {
        SetConstIteratorNode(iterator, *GetHeadLink(map));
        return iterator;
    }

    /// <summary>
    /// As with the list, the map's end iterator is its sentinel node, read from offset 4.
    /// </summary>
    internal static unsafe std.StdMap.const_iterator* MapEndConst(std.StdMap* map, std.StdMap.const_iterator* iterator)
    {
        SetConstIteratorNode(iterator, *(MapNode**)((byte*)map + TreeHeadOffset));
        return iterator;
    }

    [DebuggerStepThrough]
    internal static unsafe dratavex.EntityDefinitionContainer* GetEntityDefinitionContainer()
    {
        return EntityDefinitionContainerInstance;
    }
}
