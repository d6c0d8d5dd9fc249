/*
 * Base record for a control placed on a layout, carrying its GUID, name, mandatory flag and
 * rectangle. All four are set at construction and exposed read-only. Subclasses read and write
 * these protected fields in their own serialization code and override Validate to report problems.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex;
using System.Windows.Forms;

namespace Dratavex.IO
{
    [Serializable()]
	public class LayoutControlFileData
	{
        protected Guid uid;
        protected string name;
        protected bool mandatory;
        protected Rectangle bounds;

        public LayoutControlFileData()
        {
        }

        public LayoutControlFileData(Guid uid, string name, bool mandatory, Rectangle bounds)
        {
            this.uid = uid;
            this.name = name;
            this.mandatory = mandatory;
            this.bounds = bounds;
        }

        /// <summary>
        /// Does nothing here, so a plain control adds no errors. Overrides append messages to
        /// errors rather than throwing, so one pass can collect problems from many controls.
        /// </summary>
        public virtual void Validate(List<string> counterNames, List<string>errors)
        {
        }

        public Guid UID
        {
            get { return uid; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool Mandatory
        {
            get { return mandatory; }
        }
        
        public Rectangle Bounds
        {
            get { return bounds; }
        }
	}
}
