/*
 * Holds a node property that refers to one Flash resource by its Guid, with Guid.Empty meaning
 * nothing is chosen. The user picks a resource through a modal form in Edit. Both Edit and
 * RemoveDeadReferences clear the Guid once the main form's Flash package no longer holds that
 * resource. ToString shows the resource's name or {None}, and the class writes its fields by key
 * for .NET serialization and reads them back in the protected constructor.
 */
namespace JalleNix
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml.Schema;
    using Dratavex.Asset;
    using Dratavex.IO;
    using Dratavex.Maths;
    using Dratavex.Resource;
    using Dratavex.Utils;

    [Serializable]
    public class FlashResourceProperty : NodeProperty, ISerializable
    {
        private Guid selectedFlashGuid;

        /// <summary>
        /// Written under the key versionNumber by GetObjectData; the reading constructor does not
        /// look it up.
        /// </summary>
        public const uint CurrentVersion = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlashResourceProperty(string name)
            : base(name, "Flash Resource", false)
        {
            this.selectedFlashGuid = Guid.Empty;
        }

        /// <summary>
        /// Reads back what GetObjectData writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected FlashResourceProperty(SerializationInfo info, StreamingContext context)
        {
            // Keys must stay identical to those written in GetObjectData, or reading a saved
            // property fails on the missing entry.
            this.name = info.GetString("name");
            this.propertyName = info.GetString("propertyName");
            this.customDraw = info.GetBoolean("customDraw");
            // The Guid is stored as an object value, so it is read back with GetValue and unboxed.
            this.selectedFlashGuid = (Guid)info.GetValue("selectedFlashGuid", typeof(Guid));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("versionNumber", FlashResourceProperty.CurrentVersion);
            info.AddValue("name", this.name);
            info.AddValue("propertyName", this.propertyName);
            info.AddValue("customDraw", this.customDraw);
            info.AddValue("selectedFlashGuid", this.selectedFlashGuid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DialogResult Edit()
        {
            DialogResult dialogResult;

            using (FlashResourcePropertyForm flashResourcePropertyForm = new FlashResourcePropertyForm(this))
            {
                dialogResult = flashResourcePropertyForm.ShowDialog();

                // On OK the form's choice is taken as it is, even when it is Guid.Empty.
                if (dialogResult == DialogResult.OK)
                {
                    this.selectedFlashGuid = flashResourcePropertyForm.SelectedFlashGuid;
                }
                else if ((this.selectedFlashGuid != Guid.Empty) && (!MainForm.FlashPackagePair.ResourceExists(this.selectedFlashGuid)))
                {
                    this.selectedFlashGuid = Guid.Empty;
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                }
            }

            return dialogResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RemoveDeadReferences()
        {
            // Same check as the non-OK path in Edit, but the scene is not marked dirty here.
            if ((this.selectedFlashGuid != Guid.Empty) && (!MainForm.FlashPackagePair.ResourceExists(this.selectedFlashGuid)))
            {
                this.selectedFlashGuid = Guid.Empty;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (this.selectedFlashGuid != Guid.Empty)
            {
                // The name is looked up in the package on every call rather than cached.
                return MainForm.FlashPackagePair.GetResourceEntry(this.selectedFlashGuid).Name;
            }
            else
            {
                return "{None}";
            }
        }

        #region Property Accessors
        public Guid SelectedFlashGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectedFlashGuid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The Guid is set as given, with no check that the resource exists.
                this.selectedFlashGuid = value;
            }
        }
        #endregion
    }
}
