internal partial class NativeHelpers
{
    /// <summary>
    /// Returns the address of the one-byte nil flag at NodeIsNilOffset. The loops below treat a
    /// nonzero byte as the tree's sentinel, so every walk stops when it reaches such a node.
    /// </summary>
    internal static unsafe sbyte* GetIsNilPtr(std.ListMapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + NodeIsNilOffset);
    }

    /// <summary>
    /// The left link is the node's first field, so the node's own address is also the address of
    /// its left slot.
    /// </summary>
    internal static unsafe std.ListMapTree._Node** GetLeftPtr(std.ListMapTree._Node* _Pnode)
    {
        return (std.ListMapTree._Node**)_Pnode;
    }

    /// <summary>
    /// Returns the slot at NodeParentOffset, not NodeRightOffset. Anything read or written through
    /// this helper therefore touches the field at that offset.
    /// </summary>
    internal static unsafe std.ListMapTree._Node** GetRightPtr(std.ListMapTree._Node* _Pnode)
    {
        return (std.ListMapTree._Node**)((nint)_Pnode + NodeParentOffset);
    }

    /// <summary>
    /// Returns the slot at NodeRightOffset. Callers of this helper and GetRightPtr must go by the
    /// offset each one returns, not by its name.
    /// </summary>
    internal static unsafe std.ListMapTree._Node** GetParentPtr(std.ListMapTree._Node* _Pnode)
    {
        return (std.ListMapTree._Node**)((nint)_Pnode + NodeRightOffset);
    }

    /// <summary>
    /// Yields the address of the value stored at NodeValueOffset inside the node. Nothing is read
    /// or copied.
    /// </summary>
    internal static unsafe std.ListMapValue* GetNodeProxy(std.ListMapTree._Node* _Pnode)
    {
        return (std.ListMapValue*)((nint)_Pnode + NodeValueOffset);
    }

    /// <summary>
    /// Follows left links while the left child's nil flag is zero, so it returns the leftmost real
    /// node under _Pnode. If _Pnode's left child is already the sentinel, _Pnode itself is
    /// returned.
    /// </summary>
    internal static unsafe std.ListMapTree._Node* FindLeftmostNode(std.ListMapTree._Node* _Pnode)
    {
        while (*GetIsNilPtr(*GetLeftPtr(_Pnode)) == 0)
        {
            _Pnode = *GetLeftPtr(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// The animation state list is embedded 16 bytes into the instance. Only the address is formed;
    /// nothing is read.
    /// </summary>
    internal static unsafe std.AnimationStateList* GetAnimationState(dratavex.AnimatedInstance* self)
    {
        return (std.AnimationStateList*)((nint)self + 16);
    }

    /// <summary>
    /// Unlike GetAnimationState, this dereferences: it returns the pointer value stored at byte 152
    /// of the processor.
    /// </summary>
    internal static unsafe dratavex.CScriptFunction* GetScriptFunction(dratavex.CScriptProcessor* self)
    {
        return *(dratavex.CScriptFunction**)((nint)self + 152);
    }

    /// <summary>
    /// Constructs the builder in place as a vector of 16-byte elements and returns the same
    /// pointer, so calls can chain. Pair it with ReleaseBuilder.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimationBuilder* InitializeBuilder(dratavex.ParticleAnimationBuilder* self)
    {
        ConstructVector16((std.VectorBase*)self);
        return self;
    }

    /// <summary>
    /// Tears down the vector state that InitializeBuilder set up.
    /// </summary>
    internal static unsafe void ReleaseBuilder(dratavex.ParticleAnimationBuilder* self) => DestroyVector16((std.VectorBase*)self);

    /// <summary>
    /// The 16-byte vector keeps three 4-byte pointers after a leading 4-byte field: first at +4,
    /// last at +8 and end of storage at +12. This copies first into the iterator.
    /// </summary>
    internal static unsafe std.BlockIterator* CopyBeginIterator(std.VectorBase* self, std.BlockIterator* output)
    {
        StorePointerTo(output, *(std.NativeTimeline**)((nint)self + 4));
        return output;
    }

    /// <summary>
    /// Live count is (last - first) / 16, done as a right shift of the byte difference. Example:
    /// first 0x1000 and last 0x1030 give 48 bytes, so 3 elements. The fields are read as int, which
    /// assumes 32-bit addresses.
    /// </summary>
    internal static unsafe uint GetVectorSize(std.VectorBase* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)((nint)self + 4) >> 4);
    }

    /// <summary>
    /// Reinterprets the store as a NativeParticleCache and forwards to FindAnimationByName, passing
    /// both name strings unchanged.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimation* FindAnimation(dratavex.ParticleAnimationStore* self, sbyte* identifier, sbyte* classname)
    {
        return FindAnimationByName((dratavex.NativeParticleCache*)self, identifier, classname);
    }

    /// <summary>
    /// Returns the shared static animationContainer. DebuggerStepThrough makes the debugger step
    /// over this accessor.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dratavex.ParticleAnimationContainer* GetAnimationContainer()
    {
        return animationContainer;
    }

    /// <summary>
    /// Returns the raw pointer held in the iterator's single field.
    /// </summary>
    internal static unsafe std.NativeTimeline* GetFirstEventPtr(std.BlockIterator* self)
    {
        return LoadPointer((std.EventIterator*)self);
    }

    /// <summary>
    /// NoOpDestroy has an empty body, so destroying the head releases nothing.
    /// </summary>
    internal static unsafe void DestroyVectorHead(std.VectorHead* self) => NoOpDestroy((std.CurveAllocatorBase*)self);

    /// <summary>
    /// Resets first, last and end to zero, then allocates room for _Capacity 16-byte elements. Zero
    /// capacity returns false and allocates nothing. Example: capacity 3 sets last = first and end
    /// = first + 48, which is size 0 and capacity 3. Because the fields are overwritten first, a
    /// buffer already held must be released with FreeVectorBuffer before calling this.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReserveVector16(std.VectorBase* self, uint _Capacity)
    {
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            // GetVectorCapacity yields GetMaxSize16's fixed limit, not the current capacity.
            // Requests above that limit go to ThrowVectorTooLong instead of allocating.
            if (GetVectorCapacity(self) < _Capacity)
            {
                ThrowVectorTooLong();
            }
            else
            {
                *(std.NativeTimeline**)((nint)self + 4) = AllocateBlock16((std.NativeCurveCopier*)self, _Capacity);
                *(int*)((nint)self + 8) = *(int*)((nint)self + 4);
                *(int*)((nint)self + 12) = *(int*)((nint)self + 4) + (int)_Capacity * 16;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Destroys the live elements in [first, last), frees the storage and then zeroes all three
    /// fields. After that, a repeated call or a later ReserveVector16 sees an empty vector. A null
    /// first skips the destroy and free steps.
    /// </summary>
    internal static unsafe void FreeVectorBuffer(std.VectorBase* self)
    {
        if (*(int*)((nint)self + 4) != 0)
        {
            // Each element is a timeline. FreeRange16 ends in DestroyAt, which calls FreeEvents,
            // so every timeline's own event buffer is released before the outer block.
            FreeRange16(self, *(std.NativeTimeline**)((nint)self + 4), *(std.NativeTimeline**)((nint)self + 8));
            // The count passed is the full capacity, (end - first) / 16. DeallocateBlock ignores
            // it.
            DeallocateBlock((std.NativeCurveCopier*)self, *(std.NativeTimeline**)((nint)self + 4), (uint)(*(int*)((nint)self + 12) - *(int*)((nint)self + 4) >> 4));
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Empty body; callers rely on it doing nothing.
    /// </summary>
    internal static unsafe void NoOpDestroy(std.CurveAllocatorBase* self)
    {
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.NativeCurveCopier* Identity(std.NativeCurveCopier* self)
    {
        return self;
    }

    /// <summary>
    /// Copy-style overload that returns self and ignores other, so no allocator state is
    /// transferred.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeCurveCopier* Identity(std.NativeCurveCopier* self, std.NativeCurveCopier* other)
    {
        return self;
    }

    /// <summary>
    /// Writes the pointer into the iterator's single field and returns the iterator so calls can
    /// chain.
    /// </summary>
    internal static unsafe std.EventIterator* StorePointer(std.EventIterator* self, std.NativeTimeline* _Ptr)
    {
        *(std.NativeTimeline**)self = _Ptr;
        return self;
    }

    internal static unsafe std.NativeTimeline* LoadPointer(std.EventIterator* self)
    {
        return *(std.NativeTimeline**)self;
    }

    /// <summary>
    /// Computes the allocated capacity in 44-byte events, (end - first) / 44, not the number of
    /// live events. It returns 0 when no buffer exists. Example: 132 bytes of storage gives 3.
    /// </summary>
    internal static unsafe uint GetEventCount(std.NativeTimeline* self)
    {
        int count;
        if (*(int*)((nint)self + 4) == 0)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)self + 12) - *(int*)((nint)self + 4)) / 44;
        }
        return (uint)count;
    }

    /// <summary>
    /// Builds the end iterator from the last pointer at +8.
    /// </summary>
    internal static unsafe std.EventVectorIterator* CopyEndIteratorTo(std.NativeTimeline* self, std.EventVectorIterator* output)
    {
        SetEventPtr(output, *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
        return output;
    }

    /// <summary>
    /// Number of live events, (last - first) / 44. An empty timeline has both fields zero and
    /// yields 0 without a null check.
    /// </summary>
    internal static unsafe uint GetEventCountFromRange(std.NativeTimeline* self)
    {
        return (uint)((*(int*)((nint)self + 8) - *(int*)((nint)self + 4)) / 44);
    }

    /// <summary>
    /// Fills _Count uninitialized slots from _Ptr with copies of _Val and returns the address one
    /// past the last slot, _Ptr + _Count * 44 bytes. Example: a count of 2 returns _Ptr + 88.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimationEvent* FillEventsAdvance(std.NativeTimeline* self, dratavex.ParticleAnimationEvent* _Ptr, uint _Count, dratavex.ParticleAnimationEvent* _Val)
    {
        UninitFillEvents(_Ptr, _Count, _Val, (std.NativeTrackCopier*)self);
        return (dratavex.ParticleAnimationEvent*)((nint)_Ptr + (int)(_Count * 44u));
    }

    /// <summary>
    /// BlockIterator shares EventIterator's single-pointer layout, so the cast writes the same
    /// field.
    /// </summary>
    internal static unsafe std.BlockIterator* StorePointerTo(std.BlockIterator* self, std.NativeTimeline* _Ptr)
    {
        StorePointer((std.EventIterator*)self, _Ptr);
        return self;
    }

    /// <summary>
    /// Steps forward one 16-byte timeline.
    /// </summary>
    internal static unsafe std.BlockIterator* AdvanceIteratorSelf(std.BlockIterator* self)
    {
        AdvanceIterator16((std.EventIterator*)self);
        return self;
    }

    /// <summary>
    /// Forwards to NoOpDestroyEvents, which does nothing.
    /// </summary>
    internal static unsafe void DestroyEventHead(std.EventVectorHead* self) => NoOpDestroyEvents((std.TrackAllocatorBase*)self);

    /// <summary>
    /// Builds the end iterator of the 16-byte vector from last at +8.
    /// </summary>
    internal static unsafe std.BlockIterator* CopyEndIterator16(std.VectorBase* self, std.BlockIterator* output)
    {
        StorePointerTo(output, *(std.NativeTimeline**)((nint)self + 8));
        return output;
    }

    /// <summary>
    /// Returns the fixed upper limit from GetMaxSize16, not the space currently allocated.
    /// </summary>
    internal static unsafe uint GetVectorCapacity(std.VectorBase* self)
    {
        return GetMaxSize16((std.NativeCurveCopier*)self);
    }

    /// <summary>
    /// Forwards to DestroyRange16, passing the vector as its own allocator.
    /// </summary>
    internal static unsafe void FreeRange16(std.VectorBase* self, std.NativeTimeline* _First, std.NativeTimeline* _Last)
    {
        DestroyRange16(_First, _Last, (std.NativeCurveCopier*)self);
    }

    /// <summary>
    /// Returns self and ignores other.
    /// </summary>
    internal static unsafe std.CurveAllocatorBase* GetAllocatorRef(std.CurveAllocatorBase* self, std.NativeCurveCopier* other)
    {
        return self;
    }

    /// <summary>
    /// The count is unused; the whole block is freed with delete.
    /// </summary>
    internal static unsafe void DeallocateBlock(std.NativeCurveCopier* self, std.NativeTimeline* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Forwards the count to AllocateTimelines with 0 as the second argument.
    /// </summary>
    internal static unsafe std.NativeTimeline* AllocateBlock16(std.NativeCurveCopier* self, uint _Count)
    {
        return AllocateTimelines(_Count, 0);
    }

    /// <summary>
    /// Adds 16 bytes to the stored pointer, treating it as a 32-bit int.
    /// </summary>
    internal static unsafe std.EventIterator* AdvanceIterator16(std.EventIterator* self)
    {
        *(int*)self += 16;
        return self;
    }

    /// <summary>
    /// Builds the begin iterator from first at +4.
    /// </summary>
    internal static unsafe std.EventVectorIterator* CopyBeginIteratorTo(std.NativeTimeline* self, std.EventVectorIterator* output)
    {
        SetEventPtr(output, *(dratavex.ParticleAnimationEvent**)((nint)self + 4));
        return output;
    }

    /// <summary>
    /// Same as CopyBeginIteratorTo, but for the const iterator type.
    /// </summary>
    internal static unsafe std.EventConstIterator* CopyBeginIteratorToAny(std.NativeTimeline* self, std.EventConstIterator* output)
    {
        SetEventPointer(output, *(dratavex.ParticleAnimationEvent**)((nint)self + 4));
        return output;
    }

    /// <summary>
    /// Builds the const end iterator from last at +8.
    /// </summary>
    internal static unsafe std.EventConstIterator* CopyEndIteratorToAny(std.NativeTimeline* self, std.EventConstIterator* output)
    {
        SetEventPointer(output, *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
        return output;
    }

    /// <summary>
    /// Same protocol as ReserveVector16, but for 44-byte events, with the limit taken from
    /// GetEventMaxSize. Example: capacity 3 sets end = first + 132 and last = first. Zero capacity
    /// returns false without allocating, and any buffer already held is overwritten, not freed.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReserveEvents(std.NativeTimeline* self, uint _Capacity)
    {
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            if (GetEventMaxSize(self) < _Capacity)
            {
                ThrowEventVectorTooLong();
            }
            else
            {
                *(dratavex.ParticleAnimationEvent**)((nint)self + 4) = AllocateEvents((std.NativeTrackCopier*)self, _Capacity);
                *(int*)((nint)self + 8) = *(int*)((nint)self + 4);
                *(int*)((nint)self + 12) = *(int*)((nint)self + 4) + (int)_Capacity * 44;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Destroys the live events, frees the storage and resets all three fields to zero. DestroyAt
    /// routes here, so destroying a timeline element empties it completely.
    /// </summary>
    internal static unsafe void FreeEvents(std.NativeTimeline* self)
    {
        if (*(int*)((nint)self + 4) != 0)
        {
            DestroyEventRange(self, *(dratavex.ParticleAnimationEvent**)((nint)self + 4), *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
            // The count passed to DeallocateEvents is the capacity, not the live size.
            DeallocateEvents((std.NativeTrackCopier*)self, *(dratavex.ParticleAnimationEvent**)((nint)self + 4), (uint)(*(int*)((nint)self + 12) - *(int*)((nint)self + 4)) / 44);
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal static unsafe void NoOpDestroyEvents(std.TrackAllocatorBase* self)
    {
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.NativeTrackCopier* Identity(std.NativeTrackCopier* self)
    {
        return self;
    }

    /// <summary>
    /// Returns self and ignores other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeTrackCopier* Identity(std.NativeTrackCopier* self, std.NativeTrackCopier* other)
    {
        return self;
    }

    /// <summary>
    /// The event iterator shares the const iterator's layout, so SetEventPointer writes the same
    /// single field.
    /// </summary>
    internal static unsafe std.EventVectorIterator* SetEventPtr(std.EventVectorIterator* self, dratavex.ParticleAnimationEvent* _Ptr)
    {
        SetEventPointer((std.EventConstIterator*)self, _Ptr);
        return self;
    }

    /// <summary>
    /// Divides the byte distance by the 44-byte event size. Example: pointers 88 bytes apart give
    /// 2. The result is negative when self precedes _Right.
    /// </summary>
    internal static unsafe int DiffEventIterators(std.EventConstIterator* self, std.EventConstIterator* _Right)
    {
        return (*(int*)self - *(int*)_Right) / 44;
    }

    /// <summary>
    /// Computes the allocated capacity in 16-byte timelines, (end - first) &gt;&gt; 4, not the live
    /// count. It returns 0 when first is null.
    /// </summary>
    internal static unsafe uint GetVectorCount16(std.VectorBase* self)
    {
        int count;
        if (*(int*)((nint)self + 4) == 0)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)self + 12) - *(int*)((nint)self + 4) >> 4;
        }
        return (uint)count;
    }

    /// <summary>
    /// The 16-byte counterpart of FillEventsAdvance; it returns _Ptr + _Count * 16.
    /// </summary>
    internal static unsafe std.NativeTimeline* UninitFill16(std.VectorBase* self, std.NativeTimeline* _Ptr, uint _Count, std.NativeTimeline* _Val)
    {
        UninitFillTimelines(_Ptr, _Count, _Val, (std.NativeCurveCopier*)self);
        return (std.NativeTimeline*)((nint)_Ptr + (int)(_Count * 16u));
    }

    /// <summary>
    /// Fixed maximum element count. 268435455 × 16 = 4,294,967,280 bytes, which still fits in 32
    /// bits. Because the constant is positive, the fallback of 1 is never taken.
    /// </summary>
    internal static unsafe uint GetMaxSize16(std.NativeCurveCopier* self)
    {
        var maxCount = 268435455u;
        uint count;
        if (0u < maxCount)
        {
            count = maxCount;
        }
        else
        {
            count = 1u;
        }
        return count;
    }

    /// <summary>
    /// Logical inverse of EqualsIterator.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NotEqualsIterator(std.EventIterator* self, std.EventIterator* _Right)
    {
        int flag;
        if (!EqualsIterator(self, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// Forwards to GetEventMaxCount's fixed limit.
    /// </summary>
    internal static unsafe uint GetEventMaxSize(std.NativeTimeline* self)
    {
        return GetEventMaxCount((std.NativeTrackCopier*)self);
    }

    /// <summary>
    /// Runs each event's destruction over [_First, _Last) through DestroyEventRangeTagged. The
    /// storage itself is not freed.
    /// </summary>
    internal static unsafe void DestroyEventRange(std.NativeTimeline* self, dratavex.ParticleAnimationEvent* _First, dratavex.ParticleAnimationEvent* _Last)
    {
        DestroyEventRangeTagged(_First, _Last, (std.NativeTrackCopier*)self);
    }

    internal static unsafe std.TrackAllocatorBase* Identity(std.TrackAllocatorBase* self, std.NativeTrackCopier* other)
    {
        return self;
    }

    /// <summary>
    /// The count is ignored; the block is freed with delete.
    /// </summary>
    internal static unsafe void DeallocateEvents(std.NativeTrackCopier* self, dratavex.ParticleAnimationEvent* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Forwards the count to AllocateEventArray with 0 as the second argument.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimationEvent* AllocateEvents(std.NativeTrackCopier* self, uint _Count)
    {
        return AllocateEventArray(_Count, 0);
    }

    /// <summary>
    /// Moves the iterator by _Off timelines of 16 bytes each; a negative _Off moves it backward.
    /// </summary>
    internal static unsafe std.BlockIterator* AdvanceIterator(std.BlockIterator* self, int _Off)
    {
        AdvanceBy16((std.EventIterator*)self, _Off);
        return self;
    }

    /// <summary>
    /// Moves the iterator by _Off events of 44 bytes each.
    /// </summary>
    internal static unsafe std.EventVectorIterator* AdvanceEventIterator(std.EventVectorIterator* self, int _Off)
    {
        AdvanceByEvent((std.EventConstIterator*)self, _Off);
        return self;
    }

    /// <summary>
    /// Stores the pointer into the iterator's single field.
    /// </summary>
    internal static unsafe std.EventConstIterator* SetEventPointer(std.EventConstIterator* self, dratavex.ParticleAnimationEvent* _Ptr)
    {
        *(dratavex.ParticleAnimationEvent**)self = _Ptr;
        return self;
    }

    /// <summary>
    /// Adds _Off * 16 bytes in 32-bit int arithmetic. Example: _Off of 3 moves 48 bytes forward.
    /// </summary>
    internal static unsafe std.EventIterator* AdvanceBy16(std.EventIterator* self, int _Off)
    {
        *(int*)self += _Off * 16;
        return self;
    }

    /// <summary>
    /// Compares the stored pointers as 32-bit ints, so two iterators are equal only when they
    /// address the same element.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualsIterator(std.EventIterator* self, std.EventIterator* _Right)
    {
        int flag;
        if (*(int*)self == *(int*)_Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// Fixed maximum event count. 97612893 × 44 = 4,294,967,292 bytes, just under 2^32. The
    /// fallback of 1 is never reached.
    /// </summary>
    internal static unsafe uint GetEventMaxCount(std.NativeTrackCopier* self)
    {
        var maxCount = 97612893u;
        uint count;
        if (0u < maxCount)
        {
            count = maxCount;
        }
        else
        {
            count = 1u;
        }
        return count;
    }

    /// <summary>
    /// Adds _Off * 44 bytes. Example: _Off of -2 moves 88 bytes back.
    /// </summary>
    internal static unsafe std.EventConstIterator* AdvanceByEvent(std.EventConstIterator* self, int _Off)
    {
        *(int*)self += _Off * 44;
        return self;
    }

    /// <summary>
    /// Forwards the lookup unchanged to FindCachedAnimation.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimation* FindAnimationByName(dratavex.NativeParticleCache* self, sbyte* identifier, sbyte* className)
    {
        return FindCachedAnimation(self, identifier, className);
    }

    /// <summary>
    /// Forwards to UninitCopyEventRange with the timeline acting as the allocator.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimationEvent* UninitCopyEvents(std.NativeTimeline* self, std.EventConstIterator _First, std.EventConstIterator _Last, dratavex.ParticleAnimationEvent* _Ptr)
    {
        return UninitCopyEventRange(_First, _Last, _Ptr, (std.NativeTrackCopier*)self);
    }

    /// <summary>
    /// Forwards to UninitCopyTimelines with the vector acting as the allocator.
    /// </summary>
    internal static unsafe std.NativeTimeline* CopyRange16(std.VectorBase* self, std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeTimeline* _Ptr)
    {
        return UninitCopyTimelines(_First, _Last, _Ptr, (std.NativeCurveCopier*)self);
    }

    /// <summary>
    /// FillRange16 assigns through AssignEventVector, so every target in [_First, _Last) must
    /// already be a constructed timeline.
    /// </summary>
    internal static unsafe void UninitFillRange(std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeTimeline* _Val)
    {
        FillRange16(_First, _Last, _Val);
    }

    /// <summary>
    /// Forwards to UninitCopyEventPointers with the timeline acting as the allocator.
    /// </summary>
    internal static unsafe dratavex.ParticleAnimationEvent* CopyEventRange(std.NativeTimeline* self, dratavex.ParticleAnimationEvent* _First, dratavex.ParticleAnimationEvent* _Last, dratavex.ParticleAnimationEvent* _Ptr)
    {
        return UninitCopyEventPointers(_First, _Last, _Ptr, (std.NativeTrackCopier*)self);
    }

    /// <summary>
    /// Forwards to FillEventSpan.
    /// </summary>
    internal static unsafe void FillEventRange(dratavex.ParticleAnimationEvent* _First, dratavex.ParticleAnimationEvent* _Last, dratavex.ParticleAnimationEvent* _Val)
    {
        FillEventSpan(_First, _Last, _Val);
    }

    /// <summary>
    /// Begin is the node held in the header's left slot.
    /// </summary>
    internal static unsafe std.MapBase.iterator* CopyBeginMapIterator(std.MapBase* self, std.MapBase.iterator* output)
    {
        SetMapIteratorNode2(output, *GetMapHeadPtr(self));
        return output;
    }

    /// <summary>
    /// End is the header node itself, whose pointer is stored at +4 of the map.
    /// </summary>
    internal static unsafe std.MapBase.iterator* CopyEndMapIterator(std.MapBase* self, std.MapBase.iterator* output)
    {
        SetMapIteratorNode2(output, *(std.StringMapTree._Node**)((nint)self + 4));
        return output;
    }

    /// <summary>
    /// Returns the entry in the current node by way of DereferenceIterator.
    /// </summary>
    internal static unsafe std.MapEntry* DereferenceMapIterator(std.MapBase.iterator* self)
    {
        return DereferenceIterator(self);
    }

    /// <summary>
    /// Advances in place to the in-order successor and returns the iterator for chaining.
    /// </summary>
    internal static unsafe std.MapBase.const_iterator* IncrementConstIterator2(std.MapBase.const_iterator* self)
    {
        IncrementMapIterator(self);
        return self;
    }

    /// <summary>
    /// Logical inverse of EqualsConstIterator.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NotEqualsConstIterator(std.MapBase.const_iterator* self, std.MapBase.const_iterator* _Right)
    {
        int flag;
        if (!EqualsConstIterator(self, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// Address of the node's one-byte color field.
    /// </summary>
    internal static unsafe sbyte* GetNodeColorPtr(std.StringMapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + NodeColorOffset);
    }

    /// <summary>
    /// Same nil-flag offset as GetIsNilPtr, applied to string-map nodes.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilPtr(std.StringMapTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + NodeIsNilOffset);
    }

    /// <summary>
    /// The key sits at the start of the entry at NodeValueOffset, so the entry's address
    /// reinterpreted as a String is the key.
    /// </summary>
    internal static unsafe dratavex.String* GetNodeKey3(std.StringMapTree._Node* _Pnode)
    {
        return CastToString(GetNodeValue(_Pnode));
    }

    /// <summary>
    /// Same layout as the list-map helpers: the left slot is the node's first field.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapLeftPtr(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)_Pnode;
    }

    /// <summary>
    /// Returns the NodeParentOffset slot. The rotations and IncrementMapIterator use it as the
    /// parent link, and on the header it holds the root.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapRightPtr(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)((nint)_Pnode + NodeParentOffset);
    }

    /// <summary>
    /// Returns the NodeRightOffset slot. The tree code uses it as the right-child link: RotateLeft
    /// promotes the node read through it, and FindMapLowerBound descends through it when keys are
    /// smaller.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapParentPtr(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)((nint)_Pnode + NodeRightOffset);
    }

    /// <summary>
    /// Wraps FindMapLowerBound's node, or the header if none qualifies, in an iterator.
    /// </summary>
    internal static unsafe std.MapBase.iterator* LowerBoundIterator(std.MapBase* self, std.MapBase.iterator* output, dratavex.String* _Keyval)
    {
        SetMapIteratorNode2(output, FindMapLowerBound(self, _Keyval));
        return output;
    }

    /// <summary>
    /// EqualRange fills the output pair for _Keyval; the same output pointer is returned.
    /// </summary>
    internal static unsafe std.MapRangePair* FindMapValue(std.MapBase* self, std.MapRangePair* output, dratavex.String* _Keyval)
    {
        EqualRange(self, output, _Keyval);
        return output;
    }

    /// <summary>
    /// The header node pointer is stored at +4. Its left slot is where begin is read from.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapHeadPtr(std.MapBase* self)
    {
        return GetMapLeftPtr(*(std.StringMapTree._Node**)((nint)self + 4));
    }

    /// <summary>
    /// Left rotation: pnode, the child in _Wherenode's NodeRightOffset slot, takes _Wherenode's
    /// place, and _Wherenode becomes pnode's left child. pnode's old left subtree moves into
    /// _Wherenode's NodeRightOffset slot. The order matters: pnode's parent slot is copied from
    /// _Wherenode's before _Wherenode's own parent slot is finally overwritten.
    /// </summary>
    internal static unsafe void RotateLeft(std.MapBase* self, std.StringMapTree._Node* _Wherenode)
    {
        var pnode = *GetMapParentPtr(_Wherenode);
        *GetMapParentPtr(_Wherenode) = *GetMapLeftPtr(pnode);
        // Only a real node gets its parent slot redirected; the sentinel's links are left
        // untouched.
        if (*GetNodeIsNilPtr(*GetMapLeftPtr(pnode)) == 0)
        {
            *GetMapRightPtr(*GetMapLeftPtr(pnode)) = _Wherenode;
        }
        *GetMapRightPtr(pnode) = *GetMapRightPtr(_Wherenode);
        // Reattaches pnode where _Wherenode hung. That is the header's root slot if _Wherenode was
        // the root, otherwise whichever child slot of the old parent held _Wherenode.
        if (_Wherenode == *GetMapRootPtr(self))
        {
            *GetMapRootPtr(self) = pnode;
        }
        else if (_Wherenode == *GetMapLeftPtr(*GetMapRightPtr(_Wherenode)))
        {
            *GetMapLeftPtr(*GetMapRightPtr(_Wherenode)) = pnode;
        }
        else
        {
            *GetMapParentPtr(*GetMapRightPtr(_Wherenode)) = pnode;
        }
        *GetMapLeftPtr(pnode) = _Wherenode;
        *GetMapRightPtr(_Wherenode) = pnode;
    }

    /// <summary>
    /// Follows NodeRightOffset links until the next node is nil, so it returns the node reached by
    /// going only that way.
    /// </summary>
    internal static unsafe std.StringMapTree._Node* MinimumNode4(std.StringMapTree._Node* _Pnode)
    {
        while (*GetNodeIsNilPtr(*GetMapParentPtr(_Pnode)) == 0)
        {
            _Pnode = *GetMapParentPtr(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Follows left links until the next node is nil, returning the leftmost node under _Pnode.
    /// IncrementMapIterator uses it to find the successor inside a subtree.
    /// </summary>
    internal static unsafe std.StringMapTree._Node* MaximumNode(std.StringMapTree._Node* _Pnode)
    {
        while (*GetNodeIsNilPtr(*GetMapLeftPtr(_Pnode)) == 0)
        {
            _Pnode = *GetMapLeftPtr(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Returns the header's NodeRightOffset slot, the counterpart of the left slot that
    /// GetMapHeadPtr returns.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapTailPtr(std.MapBase* self)
    {
        return GetMapParentPtr(*(std.StringMapTree._Node**)((nint)self + 4));
    }

    /// <summary>
    /// The root is kept in the header's NodeParentOffset slot. The rotations compare against this
    /// slot and rewrite it.
    /// </summary>
    internal static unsafe std.StringMapTree._Node** GetMapRootPtr(std.MapBase* self)
    {
        return GetMapRightPtr(*(std.StringMapTree._Node**)((nint)self + 4));
    }

    /// <summary>
    /// Mirror of RotateLeft: pnode, the left child, moves up, and _Wherenode becomes its
    /// NodeRightOffset child. pnode's old NodeRightOffset subtree becomes _Wherenode's left
    /// subtree.
    /// </summary>
    internal static unsafe void RotateRight(std.MapBase* self, std.StringMapTree._Node* _Wherenode)
    {
        var pnode = *GetMapLeftPtr(_Wherenode);
        *GetMapLeftPtr(_Wherenode) = *GetMapParentPtr(pnode);
        // The parent slot of the moved subtree is updated only when that subtree is a real node.
        if (*GetNodeIsNilPtr(*GetMapParentPtr(pnode)) == 0)
        {
            *GetMapRightPtr(*GetMapParentPtr(pnode)) = _Wherenode;
        }
        *GetMapRightPtr(pnode) = *GetMapRightPtr(_Wherenode);
        // The old parent is found through _Wherenode's parent slot, which has not been rewritten
        // yet at this point.
        if (_Wherenode == *GetMapRootPtr(self))
        {
            *GetMapRootPtr(self) = pnode;
        }
        else if (_Wherenode == *GetMapParentPtr(*GetMapRightPtr(_Wherenode)))
        {
            *GetMapParentPtr(*GetMapRightPtr(_Wherenode)) = pnode;
        }
        else
        {
            *GetMapLeftPtr(*GetMapRightPtr(_Wherenode)) = pnode;
        }
        *GetMapParentPtr(pnode) = _Wherenode;
        *GetMapRightPtr(_Wherenode) = pnode;
    }

    /// <summary>
    /// The count is unused; the node memory is freed with delete.
    /// </summary>
    internal static unsafe void FreeMapNode(std.MapNodeAllocator* self, std.StringMapTree._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// DeleteNode calls DestroyNodeAndFree with flags 0. That destroys the key string but does not
    /// release the node memory; FreeMapNode does that.
    /// </summary>
    internal static unsafe void DestroyMapNode(std.MapNodeAllocator* self, std.StringMapTree._Node* _Ptr)
    {
        DeleteNode(_Ptr);
    }

    /// <summary>
    /// Writes the node into the shared const iterator layout.
    /// </summary>
    internal static unsafe std.MapBase.iterator* SetMapIteratorNode2(std.MapBase.iterator* self, std.StringMapTree._Node* _Pnode)
    {
        SetConstIteratorNode2((std.MapBase.const_iterator*)self, _Pnode);
        return self;
    }

    /// <summary>
    /// Goes through the const iterator to reach the node's entry.
    /// </summary>
    internal static unsafe std.MapEntry* DereferenceIterator(std.MapBase.iterator* self)
    {
        return DereferenceConstIterator((std.MapBase.const_iterator*)self);
    }

    /// <summary>
    /// Iterators are equal only when they hold the same node address.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualsConstIterator(std.MapBase.const_iterator* self, std.MapBase.const_iterator* _Right)
    {
        int flag;
        if (*(int*)self == *(int*)_Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// Moves to the in-order successor. It stays put on a nil node. It goes to the leftmost node of
    /// the NodeRightOffset subtree when that subtree is real. Otherwise it climbs until it arrives
    /// from a left child.
    /// </summary>
    internal static unsafe void IncrementMapIterator(std.MapBase.const_iterator* self)
    {
        // An iterator already on a nil node, such as end, is left unchanged.
        if (*GetNodeIsNilPtr(*(std.StringMapTree._Node**)self) != 0)
        {
        }
        else if (*GetNodeIsNilPtr(*GetMapParentPtr(*(std.StringMapTree._Node**)self)) == 0)
        {
            *(std.StringMapTree._Node**)self = MaximumNode(*GetMapParentPtr(*(std.StringMapTree._Node**)self));
        }
        else
        {
            // Climbs while the current node is its parent's NodeRightOffset child. The loop stops
            // at a nil parent or at a parent reached from its left side, and that parent becomes
            // the result. Example: a leaf with no right subtree that is a left child moves to its
            // parent; from the last node the climb ends on a nil node.
            std.StringMapTree._Node* parent;
            do
            {
                parent = *GetMapRightPtr(*(std.StringMapTree._Node**)self);
                if (*GetNodeIsNilPtr(parent) != 0 || *(std.StringMapTree._Node**)self != *GetMapParentPtr(parent))
                {
                    break;
                }
                *(std.StringMapTree._Node**)self = parent;
            } while (true);
            *(std.StringMapTree._Node**)self = parent;
        }
    }

    /// <summary>
    /// Returns the node the iterator holds.
    /// </summary>
    internal static unsafe std.StringMapTree._Node* GetNodePtr(std.MapBase.const_iterator* self)
    {
        return *(std.StringMapTree._Node**)self;
    }

    /// <summary>
    /// The string-set nodes use the same link layout as the map nodes: left slot first.
    /// </summary>
    internal static unsafe std.StringSetTree._Node** GetSetLeftPtr(std.StringSetTree._Node* _Pnode)
    {
        return (std.StringSetTree._Node**)_Pnode;
    }

    /// <summary>
    /// NodeParentOffset slot, used as the parent link, as in GetMapRightPtr.
    /// </summary>
    internal static unsafe std.StringSetTree._Node** GetSetRightPtr(std.StringSetTree._Node* _Pnode)
    {
        return (std.StringSetTree._Node**)((nint)_Pnode + NodeParentOffset);
    }

    /// <summary>
    /// NodeRightOffset slot, as in GetMapParentPtr.
    /// </summary>
    internal static unsafe std.StringSetTree._Node** GetSetParentPtr(std.StringSetTree._Node* _Pnode)
    {
        return (std.StringSetTree._Node**)((nint)_Pnode + NodeRightOffset);
    }

    /// <summary>
    /// Begin is the node in the set header's left slot.
    /// </summary>
    internal static unsafe std.SetBase2.iterator* CopyBeginSetIterator(std.SetBase2* self, std.SetBase2.iterator* output)
    {
        SetSetIteratorNode3(output, *GetSetHeadPtr(self));
        return output;
    }

    /// <summary>
    /// End is the set header, stored at +4.
    /// </summary>
    internal static unsafe std.SetBase2.iterator* CopyEndSetIterator(std.SetBase2* self, std.SetBase2.iterator* output)
    {
        SetSetIteratorNode3(output, *(std.StringSetTree._Node**)((nint)self + 4));
        return output;
    }

    /// <summary>
    /// The entry starts at NodeValueOffset; its leading part is the String key.
    /// </summary>
    internal static unsafe std.MapEntry* GetNodeValue(std.StringMapTree._Node* _Pnode)
    {
        return (std.MapEntry*)((nint)_Pnode + NodeValueOffset);
    }

    /// <summary>
    /// Lower bound: it returns the first node whose key is not less than _Keyval, or the header if
    /// none. Smaller keys send the search down the NodeRightOffset link; otherwise the node is
    /// recorded and the search goes left. Example: with keys 10, 20 and 30 under root 20, searching
    /// 25 moves from 20 to 30, records 30, goes left to nil, and returns 30. Searching 35 returns
    /// the header.
    /// </summary>
    internal static unsafe std.StringMapTree._Node* FindMapLowerBound(std.MapBase* self, dratavex.String* _Keyval)
    {
        var node = *GetMapRootPtr(self);
        var bound = *(std.StringMapTree._Node**)((nint)self + 4);
        while (*GetNodeIsNilPtr(node) == 0)
        {
            if (CompareStringKeysLess((std.KeyComparer*)self, GetNodeKey3(node), _Keyval))
            {
                node = *GetMapParentPtr(node);
            }
            else
            {
                bound = node;
                node = *GetMapLeftPtr(node);
            }
        }
        return bound;
    }

    /// <summary>
    /// A pure reinterpretation of the entry address as its String key.
    /// </summary>
    internal static unsafe dratavex.String* CastToString(std.MapEntry* _Val)
    {
        return (dratavex.String*)_Val;
    }

    /// <summary>
    /// Stores the node pointer into the iterator's single field.
    /// </summary>
    internal static unsafe std.MapBase.const_iterator* SetConstIteratorNode2(std.MapBase.const_iterator* self, std.StringMapTree._Node* _Pnode)
    {
        *(std.StringMapTree._Node**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Returns the entry in whatever node the iterator holds.
    /// </summary>
    internal static unsafe std.MapEntry* DereferenceConstIterator(std.MapBase.const_iterator* self)
    {
        return GetNodeValue(*(std.StringMapTree._Node**)self);
    }

    /// <summary>
    /// The set header is stored at +4; its left slot holds begin.
    /// </summary>
    internal static unsafe std.StringSetTree._Node** GetSetHeadPtr(std.SetBase2* self)
    {
        return GetSetLeftPtr(*(std.StringSetTree._Node**)((nint)self + 4));
    }

    /// <summary>
    /// Writes the node through the const iterator layout.
    /// </summary>
    internal static unsafe std.SetBase2.iterator* SetSetIteratorNode3(std.SetBase2.iterator* self, std.StringSetTree._Node* _Pnode)
    {
        SetSetConstIteratorNode2((std.SetBase2.const_iterator*)self, _Pnode);
        return self;
    }

    /// <summary>
    /// Pointer equality on the held nodes.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualsSetIterator(std.SetBase2.const_iterator* self, std.SetBase2.const_iterator* _Right)
    {
        int flag;
        if (*(int*)self == *(int*)_Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// The nil flag of a set node, at the same offset as the map's.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeIsNil2(std.StringSetTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + NodeIsNilOffset);
    }

    /// <summary>
    /// Returns the set header's NodeRightOffset slot.
    /// </summary>
    internal static unsafe std.StringSetTree._Node** GetSetTailPtr(std.SetBase2* self)
    {
        return GetSetParentPtr(*(std.StringSetTree._Node**)((nint)self + 4));
    }

    /// <summary>
    /// Stores the node into the iterator.
    /// </summary>
    internal static unsafe std.SetBase2.const_iterator* SetSetConstIteratorNode2(std.SetBase2.const_iterator* self, std.StringSetTree._Node* _Pnode)
    {
        *(std.StringSetTree._Node**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Returns the node held by the iterator.
    /// </summary>
    internal static unsafe std.StringSetTree._Node* GetSetConstNode(std.SetBase2.const_iterator* self)
    {
        return *(std.StringSetTree._Node**)self;
    }

    /// <summary>
    /// The tag type carries no data; a default value is returned.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerIteratorTag(dratavex.ParticleAnimationEvent** first, dratavex.ParticleAnimationEvent** last)
    {
        return default;
    }

    /// <summary>
    /// Returns the tag pointer; first and last are not used.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IdentityRandomTag(std.random_access_iterator_tag* tag, std.NativeTimeline** first, std.NativeTimeline** last)
    {
        return tag;
    }

    /// <summary>
    /// Returns a default tag; the pointers are not used.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerTag(std.NativeTimeline** first, std.NativeTimeline** last)
    {
        return default;
    }

    /// <summary>
    /// Assigns each 16-byte timeline in [_First, _Last) onto already-constructed destinations with
    /// AssignEventVector. It returns the destination just past the last one written. Example: 3
    /// timelines return _Dest + 48.
    /// </summary>
    internal static unsafe std.NativeTimeline* CopyNonscalar(std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeTimeline* _Dest, std.random_access_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        while ((nint)_First != (nint)_Last)
        {
            AssignEventVector(_Dest, _First);
            _Dest = (std.NativeTimeline*)((nint)_Dest + 16);
            _First = (std.NativeTimeline*)((nint)_First + 16);
        }
        return _Dest;
    }

    /// <summary>
    /// Destroys each 16-byte timeline through DestroyAt, which frees that timeline's events.
    /// </summary>
    internal static unsafe void DestroyRange16(std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeCurveCopier* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyAt(_Al, _First);
            _First = (std.NativeTimeline*)((nint)_First + 16);
        }
    }

    /// <summary>
    /// Assigns _Val to every timeline in the range; the targets must already be constructed.
    /// </summary>
    internal static unsafe void FillRange16(std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeTimeline* _Val)
    {
        while ((nint)_First != (nint)_Last)
        {
            AssignEventVector(_First, _Val);
            _First = (std.NativeTimeline*)((nint)_First + 16);
        }
    }

    /// <summary>
    /// Returns a default tag.
    /// </summary>
    internal static unsafe std._Swap_move_tag GetMoveTag(std.NativeTimeline** first)
    {
        return default;
    }

    /// <summary>
    /// Copies from the back, stepping both pointers before each assignment, so a destination to the
    /// right that overlaps the source reads each element before overwriting it. It returns the
    /// start of the written range. Example: source [a, a+32) with destination end a+48 writes a+32,
    /// then a+16, and returns a+16.
    /// </summary>
    internal static unsafe std.NativeTimeline* MoveBackward16(std.NativeTimeline* _First, std.NativeTimeline* _Last, std.NativeTimeline* _Dest, std.random_access_iterator_tag iteratorTag, std._Swap_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        while ((nint)_First != (nint)_Last)
        {
            _Last = (std.NativeTimeline*)((nint)_Last - 16);
            _Dest = (std.NativeTimeline*)((nint)_Dest - 16);
            AssignEventVector(_Dest, _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Returns the tag pointer unchanged.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IdentityRandom(std.random_access_iterator_tag* tag, dratavex.ParticleAnimationEvent** first, dratavex.ParticleAnimationEvent** last)
    {
        return tag;
    }

    /// <summary>
    /// Returns a default tag.
    /// </summary>
    internal static unsafe std._Undefined_move_tag GetUndefinedMoveTag(dratavex.ParticleAnimationEvent** first)
    {
        return default;
    }

    /// <summary>
    /// Destroys each 44-byte event through DestroyAt; memory is not released here.
    /// </summary>
    internal static unsafe void DestroyEventRangeTagged(dratavex.ParticleAnimationEvent* _First, dratavex.ParticleAnimationEvent* _Last, std.NativeTrackCopier* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyAt(_Al, _First);
            _First = (dratavex.ParticleAnimationEvent*)((nint)_First + 44);
        }
    }

    /// <summary>
    /// flags 0 destroys the key only; the node memory stays allocated.
    /// </summary>
    internal static unsafe void DeleteNode(std.StringMapTree._Node* _Ptr) => DestroyNodeAndFree(_Ptr, 0u);

    /// <summary>
    /// The entry is treated as its String key and destroyed.
    /// </summary>
    internal static unsafe void FreeStringKey(std.MapEntry* self) => DestroyString((dratavex.String*)self);

    /// <summary>
    /// Always destroys the node's value, but frees the node itself only when bit 0 of flags is set.
    /// The node address is returned either way.
    /// </summary>
    internal static unsafe void* DestroyNodeAndFree(std.StringMapTree._Node* node, uint flags)
    {
        DestroyNodeValue4(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return (void*)node;
    }

    /// <summary>
    /// The key string lives at NodeValueOffset.
    /// </summary>
    internal static unsafe void DestroyNodeValue4(std.StringMapTree._Node* node)
    {
        FreeStringKey((std.MapEntry*)((nint)node + NodeValueOffset));
    }

    /// <summary>
    /// Constructs a copy of _Val in place at _Ptr.
    /// </summary>
    internal static unsafe void ConstructAt(std.NativeCurveCopier* self, std.NativeTimeline* _Ptr, std.NativeTimeline* _Val)
    {
        ConstructTimeline(_Ptr, _Val);
    }

    /// <summary>
    /// Destroying a timeline means releasing its event buffer and zeroing its fields.
    /// </summary>
    internal static unsafe void DestroyAt(std.NativeCurveCopier* self, std.NativeTimeline* _Ptr)
    {
        FreeEvents(_Ptr);
    }

    /// <summary>
    /// Empty means GetTreeSize returned 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSetEmpty(std.SetBase2* self)
    {
        int flag;
        if (GetTreeSize(self) == 0u)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        return flag != 0;
    }

    /// <summary>
    /// Copy-assigns the events of _Right into self. It reuses self's storage when the data fits and
    /// reallocates only when it does not. Self-assignment does nothing. The same pointer is
    /// returned for chaining.
    /// </summary>
    internal static unsafe std.NativeTimeline* AssignEventVector(std.NativeTimeline* self, std.NativeTimeline* _Right)
    {
        dratavex.ParticleAnimationEvent* middle;
        std.NativeTimeline* result;
        if ((nint)self != (nint)_Right)
        {
            // An empty source clears self by calling ClearEvents.
            if (GetEventCountFromRange(_Right) == 0u)
            {
                ClearEvents(self);
            }
            else if (GetEventCountFromRange(_Right) <= GetEventCountFromRange(self))
            {
                // The source fits within self's live events: copy over the first ones, destroy the
                // leftovers, and move last. Example: self has 5 live events and _Right has 2, so 2
                // are copied, 3 destroyed, and last = first + 88.
                var newLast = CopyEvents(*(dratavex.ParticleAnimationEvent**)((nint)_Right + 4), *(dratavex.ParticleAnimationEvent**)((nint)_Right + 8), *(dratavex.ParticleAnimationEvent**)((nint)self + 4));
                DestroyEventRange(self, newLast, *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
                *(int*)((nint)self + 8) = *(int*)((nint)self + 4) + (int)GetEventCountFromRange(_Right) * 44;
            }
            else if (GetEventCountFromRange(_Right) <= GetEventCount(self))
            {
                // The source fits in capacity but not in the live range. Existing events are
                // overwritten up to middle, and the rest are copy-constructed into spare storage
                // from self's last. Example: self has 3 live events in room for 5, and _Right has
                // 4, so middle = source first + 132, 3 are assigned and 1 is constructed.
                middle = (dratavex.ParticleAnimationEvent*)(*(int*)((nint)_Right + 4) + (int)(GetEventCountFromRange(self) * 44u));
                CopyEvents(*(dratavex.ParticleAnimationEvent**)((nint)_Right + 4), middle, *(dratavex.ParticleAnimationEvent**)((nint)self + 4));
                *(dratavex.ParticleAnimationEvent**)((nint)self + 8) = CopyEventRange(self, middle, *(dratavex.ParticleAnimationEvent**)((nint)_Right + 8), *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
            }
            else
            {
                // The source exceeds capacity: destroy and free the old buffer, reserve exactly
                // the source size, then copy-construct every event.
                if (*(int*)((nint)self + 4) != 0)
                {
                    DestroyEventRange(self, *(dratavex.ParticleAnimationEvent**)((nint)self + 4), *(dratavex.ParticleAnimationEvent**)((nint)self + 8));
                    DeallocateEvents((std.NativeTrackCopier*)self, *(dratavex.ParticleAnimationEvent**)((nint)self + 4), (uint)(*(int*)((nint)self + 12) - *(int*)((nint)self + 4)) / 44);
                }
                // The source size is nonzero here, so ReserveEvents returns true after allocating.
                if (ReserveEvents(self, GetEventCountFromRange(_Right)))
                {
                    *(dratavex.ParticleAnimationEvent**)((nint)self + 8) = CopyEventRange(self, *(dratavex.ParticleAnimationEvent**)((nint)_Right + 4), *(dratavex.ParticleAnimationEvent**)((nint)_Right + 8), *(dratavex.ParticleAnimationEvent**)((nint)self + 4));
                }
            }
        }
        result = self;
        return result;
    }

    /// <summary>
    /// Copy-constructs _Val at _Ptr; self is not used.
    /// </summary>
    internal static unsafe void FillEvent(std.NativeTrackCopier* self, dratavex.ParticleAnimationEvent* _Ptr, dratavex.ParticleAnimationEvent* _Val)
    {
        ConstructEvent(_Ptr, _Val);
    }
}
