// Stand-in for the native 3D engine (C++): the engine's heap and its resource tables. Every native
// object is a zeroed block of unmanaged memory; containers keep what they hold in a ResourceTable
// at their start.
using System;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
    // Resources: reference count 0, type 4, id 8, name 12, file name 44; the rest of the block
    // holds the fields of each kind (texture size 92, model bounds 216 and flags 244...).
    internal const int ResourceSize = 256;

    internal static void* Allocate(int size)
    {
        byte* block = (byte*)Marshal.AllocHGlobal(size);
        for (int index = 0; index < size; index++)
        {
            block[index] = 0;
        }
        return block;
    }

    internal static T* New<T>() where T : unmanaged
    {
        return (T*)Allocate(sizeof(T));
    }

    internal static void Free(void* block)
    {
        if (block != null)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }
    }

    internal static void SetString(dratavex.String* str, string value)
    {
        IntPtr chars = Marshal.StringToHGlobalAnsi(value);
        NativeHelpers.AssignString(str, (sbyte*)chars, 0u);
        Marshal.FreeHGlobal(chars);
    }

    internal static void Add(dratavex.ResourceTable* table, void* item)
    {
        if (table->Count_ == table->Capacity_)
        {
            int capacity = table->Capacity_ == 0 ? 8 : table->Capacity_ * 2;
            void** grown = (void**)Allocate(capacity * sizeof(void*));
            for (int index = 0; index < table->Count_; index++)
            {
                grown[index] = table->Items_[index];
            }
            Free(table->Items_);
            table->Items_ = grown;
            table->Capacity_ = capacity;
        }
        table->Items_[table->Count_++] = item;
    }

    internal static void Remove(dratavex.ResourceTable* table, void* item)
    {
        for (int index = 0; index < table->Count_; index++)
        {
            if (table->Items_[index] == item)
            {
                for (int next = index + 1; next < table->Count_; next++)
                {
                    table->Items_[next - 1] = table->Items_[next];
                }
                table->Count_--;
                return;
            }
        }
    }

    // Entities and resources keep their name in a String at the same place (offset 28 for
    // nodes, 12 for resources); nameOffset says which.
    internal static void* Find(dratavex.ResourceTable* table, sbyte* name, int nameOffset)
    {
        for (int index = 0; index < table->Count_; index++)
        {
            void* item = table->Items_[index];
            if (NativeHelpers.CompareStrings(NativeHelpers.GetStringChars((dratavex.String*)((byte*)item + nameOffset)), name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    internal static void* FindByName(dratavex.ResourceTable* table, sbyte* name)
    {
        return Find(table, name, 12);
    }

    internal static dratavex.Resource* CreateResource(dratavex.ResourceTable* table, dratavex.ResourceManager.Type type, string name, string fileName, int size)
    {
        dratavex.Resource* resource = (dratavex.Resource*)Allocate(size);
        *(int*)resource = 1;
        *(dratavex.ResourceManager.Type*)((byte*)resource + 4) = type;
        NativeHelpers.SetResourceId(resource, (uint)++lastResourceId);
        SetString((dratavex.String*)((byte*)resource + 12), name);
        SetString((dratavex.String*)((byte*)resource + 44), fileName);
        Add(table, resource);
        return resource;
    }

    // Drops one reference; the last one removes the resource from its table and frees it.
    internal static void Release(dratavex.ResourceTable* table, dratavex.Resource* resource)
    {
        if (--*(int*)resource == 0)
        {
            Remove(table, resource);
            DestroyResource(resource);
        }
    }

    internal static void DestroyResource(dratavex.Resource* resource)
    {
        NativeHelpers.DestroyString((dratavex.String*)((byte*)resource + 12));
        NativeHelpers.DestroyString((dratavex.String*)((byte*)resource + 44));
        Free(resource);
    }

    private static int lastResourceId;
}
