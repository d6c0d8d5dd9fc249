/*
 * Exposes fields of a native entity definition as properties by reading and writing at fixed byte
 * offsets from the inherited Resource pointer. Text fields are native String objects, turned into
 * a new managed string on each get. Only Model, Geometry and IdleAnimation can be set, through
 * SetString, which copies the value into the native String. The movement floats are read and
 * written in place, so a set is seen at once by every holder of the same native object.
 */
using System;

namespace Dratavex.Engine
{
    /// <summary>
    /// Holds no state beyond the inherited resource_ pointer, so two wrappers made from one native
    /// pointer read and write the same memory.
    /// </summary>
    unsafe public class EntityDefinition : Resource
    {
        /// <summary>
        /// The pointer is cast to Resource for the base constructor, which throws
        /// NullReferenceException when it is null, so every property here can rely on resource_
        /// being set.
        /// </summary>
        unsafe public EntityDefinition(dratavex.EntityDefinition* rawEntityDefinition) : base((dratavex.Resource*)rawEntityDefinition)
        { }

        #region get_Strings
        /// <summary>
        /// The pointer is cast to a byte pointer before the offset is added, so the offsets are
        /// bytes and the full pointer is kept. Example: base + 0x68 is the
        /// String 104 bytes in.
        /// </summary>
        unsafe public string DisplayNameStringID { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x68))); } }
        /// <summary>
        /// Offsets 0x68, 0x94 and 0xC0 are 0x2C (44) bytes apart, while the slots from 0xC0 through
        /// 0x280 are 0x20 (32) bytes apart; reusing an offset would make two properties alias one
        /// String.
        /// </summary>
        unsafe public string DescriptionStringID { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x94))); } }
        unsafe public string Description2StringID { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0xC0))); } }
        unsafe public string Thumbnail { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0xE0))); } }
        /// <summary>
        /// Getter and setter use the same offset 0x100, so a value written here reads back through
        /// this getter.
        /// </summary>
        unsafe public string Model { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x100))); } set { SetString(0x100, value); } }
        unsafe public string Geometry { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x120))); } set { SetString(0x120, value); } }
        /// <summary>
        /// Declared before HUDSceneGraph2D but stored after it (0x160 against 0x140), so the order
        /// of these properties is not their memory order.
        /// </summary>
        unsafe public string InventorySceneGraph2D { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x160))); } }
        unsafe public string HUDSceneGraph2D { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x140))); } }
        /// <summary>
        /// IdleAnimation is the only animation slot with a setter; the other animation strings,
        /// from 0x1A0 to 0x280, are read-only here.
        /// </summary>
        unsafe public string IdleAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x180))); } set { SetString(0x180, value); } }
        unsafe public string WalkAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x1A0))); } }
        unsafe public string TurnLeftAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x1C0))); } }
        unsafe public string TurnRightAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x1E0))); } }
        unsafe public string RunAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x200))); } }
        unsafe public string BackstepAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x220))); } }
        unsafe public string StepAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x240))); } }
        unsafe public string PickupAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x260))); } }
        unsafe public string PutdownAnimation { get { return new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)resource_ + 0x280))); } }
        #endregion
        #region movment
        /// <summary>
        /// Each Lower/Upper pair is two adjacent 4-byte floats, and pairs start 0xC (12) bytes
        /// apart, leaving 4 bytes between pairs that this class does not touch: 0x2A8 and 0x2AC,
        /// then 0x2B4.
        /// </summary>
        unsafe public float LowerAccelerationRate { get { return *(float*)((byte*)resource_ + 0x2A8); } set { *(float*)((byte*)resource_ + 0x2A8) = value; } }
        unsafe public float UpperAccelerationRate { get { return *(float*)((byte*)resource_ + 0x2AC); } set { *(float*)((byte*)resource_ + 0x2AC) = value; } }
        unsafe public float LowerDecelerationRate { get { return *(float*)((byte*)resource_ + 0x2B4); } set { *(float*)((byte*)resource_ + 0x2B4) = value; } }
        unsafe public float UpperDecelerationRate { get { return *(float*)((byte*)resource_ + 0x2B8); } set { *(float*)((byte*)resource_ + 0x2B8) = value; } }
        unsafe public float LowerAngularAccelerationRate { get { return *(float*)((byte*)resource_ + 0x2C0); } set { *(float*)((byte*)resource_ + 0x2C0) = value; } }
        unsafe public float UpperAngularAccelerationRate { get { return *(float*)((byte*)resource_ + 0x2C4); } set { *(float*)((byte*)resource_ + 0x2C4) = value; } }
        unsafe public float LowerAngularDecelerationRate { get { return *(float*)((byte*)resource_ + 0x2CC); } set { *(float*)((byte*)resource_ + 0x2CC) = value; } }
        unsafe public float UpperAngularDecelerationRate { get { return *(float*)((byte*)resource_ + 0x2D0); } set { *(float*)((byte*)resource_ + 0x2D0) = value; } }
        /// <summary>
        /// Setters store the float as given with no range check, so a Lower value above its Upper
        /// partner, a negative speed or NaN goes straight into native memory.
        /// </summary>
        unsafe public float LowerWalkSpeed { get { return *(float*)((byte*)resource_ + 0x2D8); } set { *(float*)((byte*)resource_ + 0x2D8) = value; } }
        unsafe public float UpperWalkSpeed { get { return *(float*)((byte*)resource_ + 0x2DC); } set { *(float*)((byte*)resource_ + 0x2DC) = value; } }
        unsafe public float LowerRunSpeed { get { return *(float*)((byte*)resource_ + 0x2E4); } set { *(float*)((byte*)resource_ + 0x2E4) = value; } }
        unsafe public float UpperRunSpeed { get { return *(float*)((byte*)resource_ + 0x2E8); } set { *(float*)((byte*)resource_ + 0x2E8) = value; } }
        unsafe public float LowerSidestepSpeed { get { return *(float*)((byte*)resource_ + 0x2F0); } set { *(float*)((byte*)resource_ + 0x2F0) = value; } }
        unsafe public float UpperSidestepSpeed { get { return *(float*)((byte*)resource_ + 0x2F4); } set { *(float*)((byte*)resource_ + 0x2F4) = value; } }
        unsafe public float LowerBackstepSpeed { get { return *(float*)((byte*)resource_ + 0x2FC); } set { *(float*)((byte*)resource_ + 0x2FC) = value; } }
        unsafe public float UpperBackstepSpeed { get { return *(float*)((byte*)resource_ + 0x300); } set { *(float*)((byte*)resource_ + 0x300) = value; } }
        unsafe public float LowerTurnSpeed { get { return *(float*)((byte*)resource_ + 0x308); } set { *(float*)((byte*)resource_ + 0x308) = value; } }
        unsafe public float UpperTurnSpeed { get { return *(float*)((byte*)resource_ + 0x30C); } set { *(float*)((byte*)resource_ + 0x30C) = value; } }
        unsafe public float LowerMovementAnimationSpeed { get { return *(float*)((byte*)resource_ + 0x314); } set { *(float*)((byte*)resource_ + 0x314) = value; } }
        unsafe public float UpperMovementAnimationSpeed { get { return *(float*)((byte*)resource_ + 0x318); } set { *(float*)((byte*)resource_ + 0x318) = value; } }
        /// <summary>
        /// A single float at 0x31C, directly after UpperMovementAnimationSpeed at 0x318, with no
        /// Lower/Upper partner.
        /// </summary>
        unsafe public float InteractionDistance { get { return *(float*)((byte*)resource_ + 0x31C); } set { *(float*)((byte*)resource_ + 0x31C) = value; } }
        #endregion
        //
        // conversion
        //
        unsafe public dratavex.EntityDefinition* GetRawEntityDefinition() { return (dratavex.EntityDefinition*)resource_; }

        /// <summary>
        /// Copies value into the native String at the byte offset; the native string keeps its own
        /// copy, so the ANSI buffer is freed straight after.
        /// </summary>
        unsafe private void SetString(int offset, string value)
        {
            // The RawCharString lives on the stack, so its address can be taken without pinning;
            // it holds the converted buffer until it is freed below.
            NativeHelpers.RawCharString rawString;
            NativeHelpers.SetRawCharString(&rawString, value);
            // The offset is added to a byte pointer, as in the getters, so the same offset names
            // the same String. SetStringValue gets the raw char pointer while the buffer is still
            // alive.
            NativeHelpers.SetStringValue((dratavex.String*)((byte*)resource_ + offset), NativeHelpers.GetRawCharPointer(&rawString));
            // Freeing must come after SetStringValue; if the buffer were released earlier, the
            // native side would be handed a pointer to freed memory.
            NativeHelpers.FreeRawCharString(&rawString);
        }

    }
}
