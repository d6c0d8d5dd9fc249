/*
 * Gives raw-pointer access to native tree containers (OrderedMap, StringSet, SortedMap, SortedSet,
 * ValueMap, ListMap), plus a few Vector3, segment and singleton helpers. Tree nodes carry links, a
 * color byte, a nil flag and a value slot at fixed offsets. Each container keeps its sentinel
 * header node pointer at byte offset 4: begin iterators read the header's offset-0 link, end
 * iterators hold the header itself, and an iterator is just one node pointer in its first field.
 * Lookups run a lower-bound descent from the root with CompareStringKeysLess, and the stepping
 * helpers walk the in-order links. Rotation helpers rewire a node and its child while keeping the
 * root link current, and node teardown separates destroying the string value from freeing the node
 * memory.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using dratavex;
using dratavexprivate;
using std;
using OrderedMapNode = std.OrderedMapNodes._Node;
using StringSetNode = std.StringSetNodes._Node;
using SortedMapNode = std.SortedMapNodes._Node;
using SortedSetNode = std.SortedSetNodes._Node;
using ValueMapNode = std.ValueMapNodes._Node;
using ListMapNode = std.ListMapNodes._Node;

partial class NativeHelpers
{
	/// <summary>
	/// Rotates _Wherenode with the node in its left link (pivot), going by the OrderedMap link
	/// accessors. Pivot's right subtree becomes _Wherenode's left subtree, pivot takes _Wherenode's
	/// place under its parent or as the root, and _Wherenode becomes pivot's right child. Key order
	/// is unchanged; only the tree shape moves.
	/// </summary>
	internal static unsafe void RemoveNode(OrderedMap* map, OrderedMapNode* _Wherenode)
	{
		OrderedMapNode* pivot = *OrderedMapLeftLinkOf(_Wherenode);
		*OrderedMapLeftLinkOf(_Wherenode) = *OrderedMapRightLinkOf(pivot);
		// The moved subtree may be the nil sentinel, whose parent link must not be overwritten, so
		// the back link is set only for a real node.
		if (*OrderedMapNilFlagOf(*OrderedMapRightLinkOf(pivot)) == 0)
		{
			*OrderedMapParentLinkOf(*OrderedMapRightLinkOf(pivot)) = _Wherenode;
		}
		*OrderedMapParentLinkOf(pivot) = *OrderedMapParentLinkOf(_Wherenode);
		// Pivot has to be hooked into whichever slot held _Wherenode: the map's root link, or the
		// right or left link of the parent.
		if (_Wherenode == *OrderedMapRootLinkOf(map))
		{
			*OrderedMapRootLinkOf(map) = pivot;
		}
		else if (_Wherenode == *OrderedMapRightLinkOf(*OrderedMapParentLinkOf(_Wherenode)))
		{
			*OrderedMapRightLinkOf(*OrderedMapParentLinkOf(_Wherenode)) = pivot;
		}
		else
		{
			*OrderedMapLeftLinkOf(*OrderedMapParentLinkOf(_Wherenode)) = pivot;
		}
		*OrderedMapRightLinkOf(pivot) = _Wherenode;
		*OrderedMapParentLinkOf(_Wherenode) = pivot;
	}

	/// <summary>
	/// An iterator holds nothing but this node pointer in its first field.
	/// </summary>
	internal static unsafe OrderedMapNode* CurrentNode(OrderedMap.const_iterator* iterator)
	{
		return *(OrderedMapNode**)iterator;
	}

	/// <summary>
	/// Writes the node pointer in place and returns the same iterator so calls can chain.
	/// </summary>
	internal static unsafe StringSet.const_iterator* SetNode(StringSet.const_iterator* iterator, StringSetNode* _Pnode)
	{
		*(StringSetNode**)iterator = _Pnode;
		return iterator;
	}

	internal static unsafe StringSetNode* CurrentNode2(StringSet.const_iterator* iterator)
	{
		return *(StringSetNode**)iterator;
	}

	/// <summary>
	/// last must be reachable from first by single-element steps, otherwise the loop never stops.
	/// </summary>
	internal static unsafe void AdvanceTo(utf16_t* first, utf16_t* last)
	{
		while (first != last)
		{
			first++;
		}
	}

	/// <summary>
	/// Reinterprets the pooled string as a String and tears it down with DestroyString.
	/// </summary>
	internal static unsafe void ReleaseString(PooledString* value)
	{
		DestroyString((String*)value);
	}

	/// <summary>
	/// U1 marshals the result as one byte, 1 for true and 0 for false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEmpty(StringSet* set)
	{
		// True only for a stored count of zero.
		return SizeOf(set) == 0u;
	}

	internal static unsafe StringSetElement* ElementOf(StringSet.const_iterator* iterator)
	{
		return ElementAt(iterator);
	}

	internal static unsafe String* KeyOf(StringSetNode* _Pnode)
	{
		// The key is the String at the start of the node's value slot, located by ValueSlotOf.
		return AsString(ValueSlotOf(_Pnode));
	}

	internal static unsafe uint SizeOf(StringSet* set)
	{
		// The element count is a 32-bit unsigned value at byte offset 8, just after the header
		// pointer at offset 4.
		return *(uint*)((byte*)set + 8);
	}

	internal static unsafe StringSet.iterator* LowerBoundIterator(StringSet* set, StringSet.iterator* result, String* _Keyval)
	{
		// When no key is at or above _Keyval, FindLowerBound yields the header, so result becomes
		// the end position.
		StringSetIteratorInit(result, FindLowerBound(set, _Keyval));
		return result;
	}

	internal static unsafe String* KeyOf2(OrderedMapNode* _Pnode)
	{
		return AsString(OrderedMapValueSlotOf(_Pnode));
	}

	internal static unsafe OrderedMap.iterator* LowerBoundIterator(OrderedMap* map, OrderedMap.iterator* result, String* _Keyval)
	{
		// Same as the StringSet overload: result is the lower-bound node, or the header (end) when
		// every key is smaller.
		OrderedMapIteratorInit(result, FindLowerBound(map, _Keyval));
		return result;
	}

	internal static unsafe String* AsString(PooledString* _Val)
	{
		// A pointer cast only; the string is not copied.
		return (String*)_Val;
	}

	internal static unsafe StringSetElement* ElementAt(StringSet.const_iterator* iterator)
	{
		return ValueSlotOf(*(StringSetNode**)iterator);
	}

	internal static unsafe OrderedMap.iterator* MoveNext(OrderedMap.iterator* iterator)
	{
		// Moves the iterator with StepForward, which runs Increment, so the direction is whatever
		// Increment does on OrderedMap links.
		StepForward((OrderedMap.const_iterator*)iterator);
		return iterator;
	}

	internal static unsafe StringSetElement* ValueSlotOf(StringSetNode* _Pnode)
	{
		// Every node type in this file keeps its value NodeValueOffset bytes from the node start.
		return (StringSetElement*)((byte*)_Pnode + NodeValueOffset);
	}

	/// <summary>
	/// Lower-bound descent: the header is the starting answer. A node whose key is less than
	/// _Keyval sends the search right; any other node becomes the candidate and the search goes
	/// left. Example with root d and children b and f: looking up c records d and then hits nil
	/// under b, so it returns d. Looking up g passes d and f and returns the header.
	/// </summary>
	internal static unsafe StringSetNode* FindLowerBound(StringSet* set, String* _Keyval)
	{
		StringSetNode* node = *StringSetRootLinkOf(set);
		// The header at byte offset 4 stands for end and is returned when every key is less than
		// _Keyval.
		StringSetNode* bound = *(StringSetNode**)((byte*)set + 4);
		// The nil sentinel has a nonzero flag byte, so an empty tree returns the header at once.
		while (*StringSetNilFlagOf(node) == 0)
		{
			// The set itself is passed as the comparer, so its comparison state is read from its
			// start.
			if (CompareStringKeysLess((KeyComparer*)set, KeyOf(node), _Keyval))
			{
				node = *StringSetRightLinkOf(node);
			}
			else
			{
				// This key is at least _Keyval, so the node qualifies; going left looks for a
				// smaller key that still qualifies.
				bound = node;
				node = *StringSetLeftLinkOf(node);
			}
		}
		return bound;
	}

	internal static unsafe String* AsString(StringSetElement* _Val)
	{
		return (String*)_Val;
	}

	internal static unsafe uint MaxSize(OrderedMap* map)
	{
		// Passes the address three bytes into the map as the limits; ClampedMaxSize yields
		// 119304647.
		return ClampedMaxSize((SizeLimits*)((byte*)map + 3));
	}

	/// <summary>
	/// Same lower-bound walk as the StringSet overload, using OrderedMap links and KeyOf2 for each
	/// node's key.
	/// </summary>
	internal static unsafe OrderedMapNode* FindLowerBound(OrderedMap* map, String* _Keyval)
	{
		OrderedMapNode* node = *OrderedMapRootLinkOf(map);
		OrderedMapNode* bound = *(OrderedMapNode**)((byte*)map + 4);
		while (*OrderedMapNilFlagOf(node) == 0)
		{
			if (CompareStringKeysLess((KeyComparer*)map, KeyOf2(node), _Keyval))
			{
				node = *OrderedMapRightLinkOf(node);
			}
			else
			{
				bound = node;
				node = *OrderedMapLeftLinkOf(node);
			}
		}
		return bound;
	}

	internal static unsafe OrderedMap.const_iterator* StepForward(OrderedMap.const_iterator* iterator)
	{
		Increment(iterator);
		return iterator;
	}

	internal static unsafe uint ClampedMaxSize(SizeLimits* limits)
	{
		uint count = 119304647u;
		// Returns 119304647: the constant is above zero, so the fallback of 1 is not taken.
		return 0u < count ? count : 1u;
	}

	internal static unsafe OrderedMapNode* AllocateNodes(NodeFactory* factory, uint _Count)
	{
		return AllocateNodeArray(_Count, null);
	}

	/// <summary>
	/// Moves along the OrderedMap links as named. From the nil header it jumps to the node in the
	/// header's right link. From a node with a real left subtree it goes to that subtree's maximum.
	/// Otherwise it climbs while it is a left child and then takes the parent. By these link names
	/// this walks toward smaller keys.
	/// </summary>
	internal static unsafe void Increment(OrderedMap.const_iterator* iterator)
	{
		OrderedMapNode** current = (OrderedMapNode**)iterator;
		if (*OrderedMapNilFlagOf(*current) != 0)
		{
			*current = *OrderedMapRightLinkOf(*current);
		}
		else if (*OrderedMapNilFlagOf(*OrderedMapLeftLinkOf(*current)) == 0)
		{
			*current = OrderedMapMaximumNode(*OrderedMapLeftLinkOf(*current));
		}
		else
		{
			// Holds the last parent examined so it can be taken after the loop.
			OrderedMapNode* parent;
			while (true)
			{
				parent = *OrderedMapParentLinkOf(*current);
				// The climb stops at the header, whose nil flag is set, or once current is not the
				// left child of parent.
				if (*OrderedMapNilFlagOf(parent) != 0 || *current != *OrderedMapLeftLinkOf(parent))
				{
					break;
				}
				*current = parent;
			}
			// Takes the parent where the climb stopped. Example with root d and children b and f:
			// from b the climb moves to d, stops at the header, and the iterator lands on the
			// header.
			if (*OrderedMapNilFlagOf(*current) == 0)
			{
				*current = parent;
			}
		}
	}

	internal static unsafe UTF16* AssignUtf16(UTF16* target, UTF16* source)
	{
		// The copy itself is done by CopyBufferData on the data part of both buffers.
		AssignBuffer((Utf16Buffer*)target, (Utf16Buffer*)source);
		return target;
	}

	internal static unsafe Utf16Buffer* AssignBuffer(Utf16Buffer* target, Utf16Buffer* source)
	{
		CopyBufferData((Utf16BufferData*)target, (Utf16BufferData*)source);
		return target;
	}

	/// <summary>
	/// Exchanges the data pointers stored at byte offset 8 of the two buffers, then passes both
	/// buffers to dft.
	/// </summary>
	internal static unsafe void SwapBufferData(Utf16BufferData* target, Utf16BufferData* source)
	{
		// Keeps source's pointer so it survives being overwritten by target's pointer.
		utf16_t* data = *(utf16_t**)((byte*)source + 8);
		*(utf16_t**)((byte*)source + 8) = *(utf16_t**)((byte*)target + 8);
		*(utf16_t**)((byte*)target + 8) = data;
		dft((TypelessVectorAllocator*)target, (TypelessVectorAllocator*)source);
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag GetIteratorTag(utf16_t** first, utf16_t** last)
	{
		// The tag carries no data; only its type is of use.
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void ReleasePointer(utf16_t* _Ptr)
	{
	}

	/// <summary>
	/// The attribute makes the debugger step over this accessor; it hands back the shared static
	/// instance.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe VariableContainer* GetVariableContainer()
	{
		return VariableContainerInstance;
	}

	internal static unsafe uint GetVariableFlags(Variable* variable)
	{
		// The flags are a 16-bit field at byte offset 140, zero-extended into the uint result, so
		// its upper 16 bits are zero.
		return *(ushort*)((byte*)variable + 140);
	}

	internal static unsafe Vector3* ReturnVector3(Vector3* vector)
	{
		return vector;
	}

	internal static unsafe Vector3* AddVector3(Vector3* left, Vector3* result, Vector3* vec)
	{
		// Vector3 is read as three consecutive floats x, y, z at byte offsets 0, 4 and 8.
		float* a = (float*)left;
		float* v = (float*)vec;
		// All components are read before InitVector3 runs, so result may be the same memory as
		// left or vec. Example: (1, 2, 3) plus (4, 5, 6) gives (5, 7, 9).
		InitVector3(result, a[0] + v[0], a[1] + v[1], a[2] + v[2]);
		return result;
	}

	internal static unsafe Vector3* SubtractVector3(Vector3* left, Vector3* result, Vector3* vec)
	{
		float* a = (float*)left;
		float* v = (float*)vec;
		// Component-wise left minus vec: (5, 7, 9) minus (4, 5, 6) gives (1, 2, 3). Inputs are
		// read first, so result may alias either one.
		InitVector3(result, a[0] - v[0], a[1] - v[1], a[2] - v[2]);
		return result;
	}

	internal static unsafe Vector3* ScaleVector3(Vector3* vector, Vector3* result, float factor)
	{
		float* a = (float*)vector;
		// (1, 2, 3) scaled by 2 gives (2, 4, 6); a factor of 0 yields the zero vector.
		InitVector3(result, a[0] * factor, a[1] * factor, a[2] * factor);
		return result;
	}

	internal static unsafe float SquaredLength(Vector3* vector)
	{
		float* v = (float*)vector;
		// Products and their sum are formed in double and narrowed once; (3, 4, 0) gives 25. No
		// square root is taken, so this compares only against squared distances.
		return (float)((double)v[0] * v[0] + (double)v[1] * v[1] + (double)v[2] * v[2]);
	}

	/// <summary>
	/// The segment holds Vector3 slots at byte offsets 0, 12 and 24 and a flag byte at 44.
	/// </summary>
	internal static unsafe Segment* InitSegment(Segment* segment, Vector3* segmentStart, Vector3* segmentEnd)
	{
		ReturnVector3((Vector3*)segment);
		ReturnVector3((Vector3*)((byte*)segment + 12));
		ReturnVector3((Vector3*)((byte*)segment + 24));
		*(sbyte*)((byte*)segment + 44) = 0;
		// The flag is cleared first, so it starts at 0 whatever the memory held before
		// SetSegmentPoints fills in the points.
		SetSegmentPoints(segment, segmentStart, segmentEnd);
		return segment;
	}

	internal static unsafe void UpdateSegmentFlag(Segment* segment)
	{
		// The flag byte at 44 becomes 1 when the float at offset 28 is at least 0.99998998641968
		// times the float at offset 36, and 0 otherwise; the product is taken in double. Example:
		// with 10 at offset 36 the threshold is about 9.9998999, so 9.9999 gives 1 and 9.99 gives
		// 0.
		bool flag = *(float*)((byte*)segment + 28) >= 0.9999899864196777 * *(float*)((byte*)segment + 36);
		*(sbyte*)((byte*)segment + 44) = (sbyte)(flag ? 1 : 0);
	}

	internal static unsafe SortedMap.const_iterator* BeginIterator(SortedMap* map, SortedMap.const_iterator* result)
	{
		// Begin is the node in the header's offset-0 link, read through HeadLinkOf.
		SetNode2(result, *HeadLinkOf(map));
		return result;
	}

	internal static unsafe SortedMap.const_iterator* EndIterator(SortedMap* map, SortedMap.const_iterator* result)
	{
		// The end iterator holds the header itself.
		SetNode2(result, *(SortedMapNode**)((byte*)map + 4));
		return result;
	}

	[DebuggerStepThrough]
	internal static unsafe CollisionGeometryContainer* GetCollisionGeometryContainer()
	{
		return CollisionGeometryContainerInstance;
	}

	[DebuggerStepThrough]
	internal static unsafe CollisionManager* GetCollisionManager()
	{
		return CollisionManagerInstance;
	}

	internal static unsafe SortedMap.const_iterator* ClearIterator(SortedMap.const_iterator* iterator)
	{
		*(SortedMapNode**)iterator = null;
		return iterator;
	}

	internal static unsafe SortedMapValue* ValueOf(SortedMap.const_iterator* iterator)
	{
		return ValueAt(iterator);
	}

	internal static unsafe SortedMap.const_iterator* StepIterator(SortedMap.const_iterator* iterator)
	{
		AdvanceIterator3(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualTo(SortedMap.const_iterator* iterator, SortedMap.const_iterator* _Right)
	{
		// Compares node addresses only, through IsEqualTo.
		return !IsEqualTo(iterator, _Right);
	}

	internal static unsafe SortedMapNode** HeadLinkOf(SortedMap* map)
	{
		// Reads the header pointer at offset 4 and returns the address of its offset-0 link, so
		// callers can read or replace it.
		return LeftOf(*(SortedMapNode**)((byte*)map + 4));
	}

	internal static unsafe SortedMap.const_iterator* SetNode2(SortedMap.const_iterator* iterator, SortedMapNode* _Pnode)
	{
		*(SortedMapNode**)iterator = _Pnode;
		return iterator;
	}

	internal static unsafe SortedMapValue* ValueAt(SortedMap.const_iterator* iterator)
	{
		return ValueSlotOf2(*(SortedMapNode**)iterator);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualTo(SortedMap.const_iterator* iterator, SortedMap.const_iterator* _Right)
	{
		// Equal exactly when both iterators hold the same node address.
		return *(SortedMapNode**)iterator == *(SortedMapNode**)_Right;
	}

	/// <summary>
	/// In-order successor for SortedMap nodes. ParentOf reads the slot at NodeRightOffset and
	/// RightOf reads the slot at NodeParentOffset, so here ParentOf yields the right child and
	/// RightOf the parent. With a real right subtree, the next node is that subtree's leftmost.
	/// Otherwise the walk climbs while current is its parent's right child and lands on the parent
	/// where the climb stops.
	/// </summary>
	internal static unsafe void AdvanceIterator3(SortedMap.const_iterator* iterator)
	{
		SortedMapNode** current = (SortedMapNode**)iterator;
		// At the nil header (end) the iterator stays where it is.
		if (*NilFlagOf(*current) != 0)
		{
			return;
		}
		if (*NilFlagOf(*ParentOf(*current)) == 0)
		{
			*current = MinimumNode(*ParentOf(*current));
		}
		else
		{
			// Example with root d and children b and f. From b, d does not hold b as its right
			// child, so the iterator moves to d. From f, the climb passes d and stops at the
			// header, so the iterator reaches end.
			SortedMapNode* next;
			while (true)
			{
				next = *RightOf(*current);
				if (*NilFlagOf(next) != 0 || *current != *ParentOf(next))
				{
					break;
				}
				*current = next;
			}
			*current = next;
		}
	}

	internal static unsafe sbyte* NilFlagOf(SortedMapNode* _Pnode)
	{
		// One signed byte; nonzero marks the sentinel header.
		return (sbyte*)((byte*)_Pnode + NodeIsNilOffset);
	}

	internal static unsafe SortedMapNode** LeftOf(SortedMapNode* _Pnode)
	{
		// The offset-0 link serves as the left child in MinimumNode and the rotations, and as the
		// header's begin link.
		return (SortedMapNode**)_Pnode;
	}

	internal static unsafe SortedMapNode** RightOf(SortedMapNode* _Pnode)
	{
		return (SortedMapNode**)((byte*)_Pnode + NodeParentOffset);
	}

	internal static unsafe SortedMapNode** ParentOf(SortedMapNode* _Pnode)
	{
		return (SortedMapNode**)((byte*)_Pnode + NodeRightOffset);
	}

	internal static unsafe SortedMapValue* ValueSlotOf2(SortedMapNode* _Pnode)
	{
		return (SortedMapValue*)((byte*)_Pnode + NodeValueOffset);
	}

	internal static unsafe SortedMapNode* MinimumNode(SortedMapNode* _Pnode)
	{
		// Stops at the last real node on the offset-0 chain, or at _Pnode itself if its own
		// offset-0 link is the sentinel.
		while (*NilFlagOf(*LeftOf(_Pnode)) == 0)
		{
			_Pnode = *LeftOf(_Pnode);
		}
		return _Pnode;
	}

	internal static unsafe NodeAllocator* GetStorage(MemoryOwner* owner)
	{
		// An interior address 16 bytes into the owner, valid only while the owner's memory is.
		return (NodeAllocator*)((byte*)owner + 16);
	}

	internal static unsafe SortedMap.iterator* BeginIterator(SortedMap* map, SortedMap.iterator* result)
	{
		// Writes through the const-iterator layout, so both iterator kinds share the one
		// node-pointer field.
		SetIteratorNode2(result, *HeadLinkOf(map));
		return result;
	}

	internal static unsafe SortedMap.iterator* EndIterator(SortedMap* map, SortedMap.iterator* result)
	{
		SetIteratorNode2(result, *(SortedMapNode**)((byte*)map + 4));
		return result;
	}

	internal static unsafe SortedMapValue* ValueOf(SortedMap.iterator* iterator)
	{
		return ValueOf2(iterator);
	}

	internal static unsafe sbyte* ColorOf(SortedMapNode* _Pnode)
	{
		// The color is a signed byte at NodeColorOffset, separate from the nil flag.
		return (sbyte*)((byte*)_Pnode + NodeColorOffset);
	}

	internal static unsafe String* KeyOf3(SortedMapNode* _Pnode)
	{
		return AsString(ValueSlotOf2(_Pnode));
	}

	internal static unsafe SortedMap.iterator* LowerBoundIterator(SortedMap* map, SortedMap.iterator* result, String* _Keyval)
	{
		// Yields end (the header) when every key is less than _Keyval.
		SetIteratorNode2(result, FindLowerBound(map, _Keyval));
		return result;
	}

	/// <summary>
	/// Rotates _Wherenode with the child in its NodeRightOffset slot (ParentOf); parent links are
	/// in NodeParentOffset (RightOf). That child's offset-0 subtree moves under _Wherenode, the
	/// child takes _Wherenode's place, and _Wherenode becomes its offset-0 child. Key order is
	/// kept.
	/// </summary>
	internal static unsafe void RemoveNode(SortedMap* map, SortedMapNode* _Wherenode)
	{
		SortedMapNode* pivot = *ParentOf(_Wherenode);
		*ParentOf(_Wherenode) = *LeftOf(pivot);
		// Only a real moved subtree gets its back link pointed at _Wherenode; the sentinel is left
		// alone.
		if (*NilFlagOf(*LeftOf(pivot)) == 0)
		{
			*RightOf(*LeftOf(pivot)) = _Wherenode;
		}
		*RightOf(pivot) = *RightOf(_Wherenode);
		// RightLinkOfHeader gives the header's NodeParentOffset slot, which this file uses as the
		// root link, so a root _Wherenode hands that slot to pivot.
		if (_Wherenode == *RightLinkOfHeader(map))
		{
			*RightLinkOfHeader(map) = pivot;
		}
		else if (_Wherenode == *LeftOf(*RightOf(_Wherenode)))
		{
			*LeftOf(*RightOf(_Wherenode)) = pivot;
		}
		else
		{
			*ParentOf(*RightOf(_Wherenode)) = pivot;
		}
		*LeftOf(pivot) = _Wherenode;
		*RightOf(_Wherenode) = pivot;
	}

	/// <summary>
	/// Follows NodeRightOffset links until the next one is nil and returns the last real node. By
	/// the successor walk's use of that slot, starting at the root this gives the largest key.
	/// </summary>
	internal static unsafe SortedMapNode* RootNode(SortedMapNode* _Pnode)
	{
		while (*NilFlagOf(*ParentOf(_Pnode)) == 0)
		{
			_Pnode = *ParentOf(_Pnode);
		}
		return _Pnode;
	}

	internal static unsafe SortedMapNode** ParentLinkOfHeader(SortedMap* map)
	{
		// Address of the header's NodeRightOffset slot.
		return ParentOf(*(SortedMapNode**)((byte*)map + 4));
	}

	internal static unsafe SortedMapNode** RightLinkOfHeader(SortedMap* map)
	{
		// Address of the header's NodeParentOffset slot, which FindLowerBound and both rotations
		// treat as the root.
		return RightOf(*(SortedMapNode**)((byte*)map + 4));
	}

	/// <summary>
	/// Mirror of RemoveNode: rotates _Wherenode with its offset-0 child. That child's
	/// NodeRightOffset subtree moves into _Wherenode's offset-0 link, and _Wherenode then sits in
	/// the pivot's NodeRightOffset slot.
	/// </summary>
	internal static unsafe void RemoveNodeMirrored(SortedMap* map, SortedMapNode* _Wherenode)
	{
		SortedMapNode* pivot = *LeftOf(_Wherenode);
		*LeftOf(_Wherenode) = *ParentOf(pivot);
		if (*NilFlagOf(*ParentOf(pivot)) == 0)
		{
			*RightOf(*ParentOf(pivot)) = _Wherenode;
		}
		*RightOf(pivot) = *RightOf(_Wherenode);
		if (_Wherenode == *RightLinkOfHeader(map))
		{
			*RightLinkOfHeader(map) = pivot;
		}
		else if (_Wherenode == *ParentOf(*RightOf(_Wherenode)))
		{
			*ParentOf(*RightOf(_Wherenode)) = pivot;
		}
		else
		{
			*LeftOf(*RightOf(_Wherenode)) = pivot;
		}
		*ParentOf(pivot) = _Wherenode;
		*RightOf(_Wherenode) = pivot;
	}

	internal static unsafe void DeallocateNode(NodeDeallocator* deallocator, SortedMapNode* _Ptr, uint count)
	{
		// Frees only the node memory; the value is destroyed by a separate step such as
		// DestroyNodeWithAllocator.
		delete((void*)_Ptr);
	}

	internal static unsafe void DestroyNodeWithAllocator(NodeDeallocator* deallocator, SortedMapNode* _Ptr)
	{
		// Destroys the stored value while keeping the node memory.
		DestroyNode2(_Ptr);
	}

	internal static unsafe SortedMapNode* CurrentNode3(SortedMap.const_iterator* iterator)
	{
		return *(SortedMapNode**)iterator;
	}

	internal static unsafe SortedMap.iterator* SetIteratorNode2(SortedMap.iterator* iterator, SortedMapNode* _Pnode)
	{
		SetNode2((SortedMap.const_iterator*)iterator, _Pnode);
		return iterator;
	}

	internal static unsafe SortedMapValue* ValueOf2(SortedMap.iterator* iterator)
	{
		return ValueAt((SortedMap.const_iterator*)iterator);
	}

	/// <summary>
	/// Lower-bound descent from the root in the header's NodeParentOffset slot. A key less than
	/// _Keyval sends the search to the NodeRightOffset child; any other node becomes the candidate
	/// and the search goes to offset 0. Returns the header when no key qualifies.
	/// </summary>
	internal static unsafe SortedMapNode* FindLowerBound(SortedMap* map, String* _Keyval)
	{
		SortedMapNode* node = *RightLinkOfHeader(map);
		SortedMapNode* bound = *(SortedMapNode**)((byte*)map + 4);
		while (*NilFlagOf(node) == 0)
		{
			// map is passed as the comparer, so its comparison state is read from its start.
			if (CompareStringKeysLess((KeyComparer*)map, KeyOf3(node), _Keyval))
			{
				node = *ParentOf(node);
			}
			else
			{
				bound = node;
				node = *LeftOf(node);
			}
		}
		return bound;
	}

	internal static unsafe String* AsString(SortedMapValue* _Val)
	{
		return (String*)_Val;
	}

	internal static unsafe void DestroyNode2(SortedMapNode* _Ptr)
	{
		// Flags of 0 destroy the value but leave the memory for DeallocateNode.
		DestroyNodeWithFlags(_Ptr, 0u);
	}

	/// <summary>
	/// The value string is destroyed in every case; bit 0 of flags decides whether the node memory
	/// is deleted as well. The node pointer is returned either way.
	/// </summary>
	internal static unsafe void* DestroyNodeWithFlags(SortedMapNode* node, uint flags)
	{
		DestroyNodeValue3(node);
		if ((flags & 1u) != 0u)
		{
			delete((void*)node);
		}
		return (void*)node;
	}

	internal static unsafe void DestroyNodeValue3(SortedMapNode* node)
	{
		// The value slot at NodeValueOffset holds a String, which DestroyString tears down.
		ReleaseValue((SortedMapValue*)((byte*)node + NodeValueOffset));
	}

	internal static unsafe void ReleaseValue(SortedMapValue* value)
	{
		DestroyString((String*)value);
	}

	internal static float SquareRootFloat(float _X)
	{
		// Sqrt's result is narrowed to float.
		return (float)Sqrt(_X);
	}

	/// <summary>
	/// The SortedSet helpers mirror the SortedMap ones with their own accessors: header at offset
	/// 4, begin from its offset-0 link, end at the header.
	/// </summary>
	internal static unsafe SortedSet.const_iterator* BeginIterator(SortedSet* set, SortedSet.const_iterator* result)
	{
		SetIteratorNode2(result, *HeadLinkOf(set));
		return result;
	}

	internal static unsafe SortedSet.const_iterator* EndIterator(SortedSet* set, SortedSet.const_iterator* result)
	{
		SetIteratorNode2(result, *(SortedSetNode**)((byte*)set + 4));
		return result;
	}

	[DebuggerStepThrough]
	internal static unsafe LayoutContainer* GetLayoutContainer()
	{
		return LayoutContainerInstance;
	}

	internal static unsafe SortedSet.const_iterator* ClearIterator2(SortedSet.const_iterator* iterator)
	{
		*(SortedSetNode**)iterator = null;
		return iterator;
	}

	internal static unsafe SortedSetValue* ValueOf2(SortedSet.const_iterator* iterator)
	{
		return ValueOf3(iterator);
	}

	internal static unsafe SortedSet.const_iterator* StepIterator2(SortedSet.const_iterator* iterator)
	{
		AdvanceIterator4(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualTo2(SortedSet.const_iterator* iterator, SortedSet.const_iterator* _Right)
	{
		return !IsEqualTo2(iterator, _Right);
	}

	internal static unsafe SortedSetNode** HeadLinkOf(SortedSet* set)
	{
		return LeftOf2(*(SortedSetNode**)((byte*)set + 4));
	}

	internal static unsafe SortedSet.const_iterator* SetIteratorNode2(SortedSet.const_iterator* iterator, SortedSetNode* _Pnode)
	{
		*(SortedSetNode**)iterator = _Pnode;
		return iterator;
	}

	internal static unsafe SortedSetValue* ValueOf3(SortedSet.const_iterator* iterator)
	{
		return ValueSlotOf3(*(SortedSetNode**)iterator);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualTo2(SortedSet.const_iterator* iterator, SortedSet.const_iterator* _Right)
	{
		return *(SortedSetNode**)iterator == *(SortedSetNode**)_Right;
	}

	/// <summary>
	/// Same successor walk as AdvanceIterator3: ParentOf2 reads NodeRightOffset and RightOf2 reads
	/// NodeParentOffset, and an end iterator does not move.
	/// </summary>
	internal static unsafe void AdvanceIterator4(SortedSet.const_iterator* iterator)
	{
		SortedSetNode** current = (SortedSetNode**)iterator;
		if (*NilFlagOf2(*current) != 0)
		{
			return;
		}
		if (*NilFlagOf2(*ParentOf2(*current)) == 0)
		{
			*current = MinimumNode2(*ParentOf2(*current));
		}
		else
		{
			SortedSetNode* next;
			while (true)
			{
				next = *RightOf2(*current);
				if (*NilFlagOf2(next) != 0 || *current != *ParentOf2(next))
				{
					break;
				}
				*current = next;
			}
			*current = next;
		}
	}

	internal static unsafe sbyte* NilFlagOf2(SortedSetNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + NodeIsNilOffset);
	}

	internal static unsafe SortedSetNode** LeftOf2(SortedSetNode* _Pnode)
	{
		return (SortedSetNode**)_Pnode;
	}

	internal static unsafe SortedSetNode** RightOf2(SortedSetNode* _Pnode)
	{
		return (SortedSetNode**)((byte*)_Pnode + NodeParentOffset);
	}

	internal static unsafe SortedSetNode** ParentOf2(SortedSetNode* _Pnode)
	{
		return (SortedSetNode**)((byte*)_Pnode + NodeRightOffset);
	}

	internal static unsafe SortedSetValue* ValueSlotOf3(SortedSetNode* _Pnode)
	{
		return (SortedSetValue*)((byte*)_Pnode + NodeValueOffset);
	}

	internal static unsafe SortedSetNode* MinimumNode2(SortedSetNode* _Pnode)
	{
		// Returns the end of the offset-0 chain, or _Pnode itself if its offset-0 link is the
		// sentinel.
		while (*NilFlagOf2(*LeftOf2(_Pnode)) == 0)
		{
			_Pnode = *LeftOf2(_Pnode);
		}
		return _Pnode;
	}

	internal static unsafe SetStorage* GetStorage(SetHolder* holder)
	{
		// An interior address 16 bytes into the holder.
		return (SetStorage*)((byte*)holder + 16);
	}

	internal static unsafe ValueMap.const_iterator* BeginIterator(ValueMap* map, ValueMap.const_iterator* result)
	{
		// ValueMap begin and end follow the same header layout as SortedMap.
		SetIteratorNode3(result, *HeadLinkOf(map));
		return result;
	}

	internal static unsafe ValueMap.const_iterator* EndIterator(ValueMap* map, ValueMap.const_iterator* result)
	{
		SetIteratorNode3(result, *(ValueMapNode**)((byte*)map + 4));
		return result;
	}

	[DebuggerStepThrough]
	internal static unsafe Sprite2DContainer* GetSprite2DContainer()
	{
		return Sprite2DContainerInstance;
	}

	internal static unsafe ValueMap.const_iterator* ClearIterator3(ValueMap.const_iterator* iterator)
	{
		*(ValueMapNode**)iterator = null;
		return iterator;
	}

	internal static unsafe ValueMapValue* ValueOf4(ValueMap.const_iterator* iterator)
	{
		return ValueAt2(iterator);
	}

	internal static unsafe ValueMap.const_iterator* StepIterator3(ValueMap.const_iterator* iterator)
	{
		AdvanceIterator5(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualTo3(ValueMap.const_iterator* iterator, ValueMap.const_iterator* _Right)
	{
		return !IsEqualTo3(iterator, _Right);
	}

	internal static unsafe ValueMapNode** HeadLinkOf(ValueMap* map)
	{
		return LeftOf3(*(ValueMapNode**)((byte*)map + 4));
	}

	internal static unsafe ValueMap.const_iterator* SetIteratorNode3(ValueMap.const_iterator* iterator, ValueMapNode* _Pnode)
	{
		*(ValueMapNode**)iterator = _Pnode;
		return iterator;
	}

	internal static unsafe ValueMapValue* ValueAt2(ValueMap.const_iterator* iterator)
	{
		return ValueSlotOf4(*(ValueMapNode**)iterator);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualTo3(ValueMap.const_iterator* iterator, ValueMap.const_iterator* _Right)
	{
		return *(ValueMapNode**)iterator == *(ValueMapNode**)_Right;
	}

	/// <summary>
	/// Successor walk of the same shape as AdvanceIterator3, through the ValueMap accessors.
	/// </summary>
	internal static unsafe void AdvanceIterator5(ValueMap.const_iterator* iterator)
	{
		ValueMapNode** current = (ValueMapNode**)iterator;
		if (*NilFlagOf3(*current) != 0)
		{
			return;
		}
		if (*NilFlagOf3(*ParentOf3(*current)) == 0)
		{
			*current = MinimumNode3(*ParentOf3(*current));
		}
		else
		{
			ValueMapNode* next;
			while (true)
			{
				next = *RightOf3(*current);
				if (*NilFlagOf3(next) != 0 || *current != *ParentOf3(next))
				{
					break;
				}
				*current = next;
			}
			*current = next;
		}
	}

	internal static unsafe sbyte* NilFlagOf3(ValueMapNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + NodeIsNilOffset);
	}

	internal static unsafe ValueMapNode** LeftOf3(ValueMapNode* _Pnode)
	{
		return (ValueMapNode**)_Pnode;
	}

	internal static unsafe ValueMapNode** RightOf3(ValueMapNode* _Pnode)
	{
		return (ValueMapNode**)((byte*)_Pnode + NodeParentOffset);
	}

	internal static unsafe ValueMapNode** ParentOf3(ValueMapNode* _Pnode)
	{
		return (ValueMapNode**)((byte*)_Pnode + NodeRightOffset);
	}

	internal static unsafe ValueMapValue* ValueSlotOf4(ValueMapNode* _Pnode)
	{
		return (ValueMapValue*)((byte*)_Pnode + NodeValueOffset);
	}

	internal static unsafe ValueMapNode* MinimumNode3(ValueMapNode* _Pnode)
	{
		while (*NilFlagOf3(*LeftOf3(_Pnode)) == 0)
		{
			_Pnode = *LeftOf3(_Pnode);
		}
		return _Pnode;
	}

	internal static unsafe StorageBlock* GetStorage(StorageOwner* owner)
	{
		// An interior address 16 bytes into the owner.
		return (StorageBlock*)((byte*)owner + 16);
	}

	internal static unsafe Material* GetMaterial(Sprite2D* sprite)
	{
		// The material pointer is stored at byte offset 92 of the sprite and returned as stored.
		return *(Material**)((byte*)sprite + 92);
	}

	internal static unsafe ListMap.const_iterator* BeginIterator(ListMap* map, ListMap.const_iterator* result)
	{
		// The ListMap helpers use GetLeftPtr, GetParentPtr, GetRightPtr and GetIsNilPtr in place
		// of the accessor names used above.
		SetIteratorNode4(result, *HeadLinkOf(map));
		return result;
	}

	internal static unsafe ListMap.const_iterator* EndIterator(ListMap* map, ListMap.const_iterator* result)
	{
		SetIteratorNode4(result, *(ListMapNode**)((byte*)map + 4));
		return result;
	}

	[DebuggerStepThrough]
	internal static unsafe CScriptFunctionContainer* GetScriptFunctionContainer()
	{
		return ScriptFunctionContainerInstance;
	}

	internal static unsafe ListMap.const_iterator* ClearIterator4(ListMap.const_iterator* iterator)
	{
		*(ListMapNode**)iterator = null;
		return iterator;
	}

	internal static unsafe ListMapValue* ValueOf5(ListMap.const_iterator* iterator)
	{
		return ValueAt3(iterator);
	}

	internal static unsafe ListMap.const_iterator* StepIterator4(ListMap.const_iterator* iterator)
	{
		AdvanceIterator6(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualTo4(ListMap.const_iterator* iterator, ListMap.const_iterator* _Right)
	{
		return !IsEqualTo4(iterator, _Right);
	}

	internal static unsafe ListMapNode** HeadLinkOf(ListMap* map)
	{
		return GetLeftPtr(*(ListMapNode**)((byte*)map + 4));
	}

	internal static unsafe ListMap.const_iterator* SetIteratorNode4(ListMap.const_iterator* iterator, ListMapNode* _Pnode)
	{
		*(ListMapNode**)iterator = _Pnode;
		return iterator;
	}

	internal static unsafe ListMapValue* ValueAt3(ListMap.const_iterator* iterator)
	{
		// GetNodeProxy maps the iterator's current node to its value.
		return GetNodeProxy(*(ListMapNode**)iterator);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualTo4(ListMap.const_iterator* iterator, ListMap.const_iterator* _Right)
	{
		return *(ListMapNode**)iterator == *(ListMapNode**)_Right;
	}

	/// <summary>
	/// Same successor pattern. If the node under GetParentPtr is real, the walk goes to
	/// FindLeftmostNode of it. Otherwise it climbs through GetRightPtr while current equals the
	/// next node's GetParentPtr link, and lands where the climb stops. At the end position the
	/// iterator does not move.
	/// </summary>
	internal static unsafe void AdvanceIterator6(ListMap.const_iterator* iterator)
	{
		ListMapNode** current = (ListMapNode**)iterator;
		if (*GetIsNilPtr(*current) != 0)
		{
			return;
		}
		if (*GetIsNilPtr(*GetParentPtr(*current)) == 0)
		{
			*current = FindLeftmostNode(*GetParentPtr(*current));
		}
		else
		{
			ListMapNode* next;
			while (true)
			{
				next = *GetRightPtr(*current);
				if (*GetIsNilPtr(next) != 0 || *current != *GetParentPtr(next))
				{
					break;
				}
				*current = next;
			}
			*current = next;
		}
	}
}
