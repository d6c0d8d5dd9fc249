/*
 * Holds the settings and outcome of one texture conversion: source path and format, target path
 * and format, quality and mipmap count. Every value is read through an internal property. Status
 * is the only one with a setter outside the class, so code that runs the task can record Success
 * or Failed. The other setters are private, so those values can change only inside this class.
 * Until they are set, the strings are null, the numbers are 0, and each enum holds its first
 * member: DDS, PVR and NotExecuted.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.Forms;
using Dratavex.Maths;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Asset;

#endregion // Using Directives

namespace JalleNix
{
#region TextureConversionTask

    internal class TextureConversionTask
    {
        #region SourceFormatType

            /// <summary>
            /// These are the source formats the task can record.
            /// </summary>
            internal enum SourceFormatType { DDS, PAA }
        #endregion
        #region TargetFormatType

            /// <summary>
            /// PVR is the only target format.
            /// </summary>
            internal enum TargetFormatType { PVR }
        #endregion
        #region GenerateMipMapsType

            internal enum GenerateMipMapsType { No, Yes }
            #endregion
        #region StatusType

            /// <summary>
            /// NotExecuted is the default value, so a new task reports NotExecuted until its Status
            /// is assigned.
            /// </summary>
            internal enum StatusType { 
                                        NotExecuted,            
                                        Success,
                                        Failed
                                        }
        #endregion


        #region SourcePathName : string

            /// <summary>
            /// Backing field for SourcePathName; it is null until assigned.
            /// </summary>
            string m_sourcePathName;

            internal string SourcePathName
            {
                get { return m_sourcePathName; }
            
                private set
                {
                    m_sourcePathName = value;
                }
            }
        #endregion

        #region SourceFormat : SourceFormatType

            /// <summary>
            /// Without an assignment this field stays DDS, the enum's first member.
            /// </summary>
            SourceFormatType m_sourceFormat;

            internal SourceFormatType SourceFormat
            {
                get { return m_sourceFormat; }
            
                private set
                {
                    m_sourceFormat = value;
                }
            }
        #endregion

        #region TargetPathName : string

            string m_targetPathName;

            internal string TargetPathName
            {
                get { return m_targetPathName; }
            
                private set
                {
                    m_targetPathName = value;
                }
            }
        #endregion

        #region TargetFormat : TargetFormatType

            /// <summary>
            /// PVR is the only member of TargetFormatType, so this field always holds PVR.
            /// </summary>
            TargetFormatType m_targetFormat;

            internal TargetFormatType TargetFormat
            {
                get { return m_targetFormat; }
            
                private set
                {
                    m_targetFormat = value;
                }
            }
        #endregion

        #region Quality : uint

            /// <summary>
            /// Unsigned, so the quality can never be negative; it is 0 until assigned.
            /// </summary>
            uint m_quality;

            internal uint Quality
            {
                get { return m_quality; }
            
                private set
                {
                    m_quality = value;
                }
            }
        #endregion

        #region NumMipMaps : int

            /// <summary>
            /// A signed int: nothing in this class checks that the value is non-negative.
            /// </summary>
            int m_numMipMaps;

            internal int NumMipMaps
            {
                get { return m_numMipMaps; }
            
                private set
                {
                    m_numMipMaps = value;
                }
            }
        #endregion

        #region Status : StatusType

            StatusType m_status;

            internal StatusType Status
            {
                get { return m_status; }
            
                // This setter is not private, unlike the others, so code outside the class can
                // move the task from NotExecuted to Success or Failed.
                set
                {
                    m_status = value;
                }
            }
        #endregion
    }

#endregion // TextureConversionTask
}
