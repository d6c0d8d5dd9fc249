using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using JalleNix.Properties;

namespace JalleNix
{
    /// <summary>
    /// The most recently used journeys, newest first, kept in the LastOpenedJourneysList setting
    /// and shown as the items of the Recent Files menu.
    /// </summary>
    internal class MRUContainer
    {
        private int size;
        private ToolStripMenuItem menu;
        private EventHandler itemClick;
        private List<string> files = new List<string>();

        /// <param name="size">Most journeys kept.</param>
        /// <param name="menu">Menu whose drop-down lists the journeys.</param>
        /// <param name="itemClick">Handler of a click on a listed journey; the item's Tag holds its path.</param>
        public MRUContainer(int size, ToolStripMenuItem menu, EventHandler itemClick)
        {
            this.size = size;
            this.menu = menu;
            this.itemClick = itemClick;

            if (Settings.Default.LastOpenedJourneysList != null)
            {
                foreach (string file in Settings.Default.LastOpenedJourneysList)
                {
                    if (files.Count < size)
                    {
                        files.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the journey to the top of the list, dropping the oldest beyond the size.
        /// </summary>
        public void SetMostRecentFile(string path)
        {
            files.RemoveAll(delegate(string file) { return String.Equals(file, path, StringComparison.OrdinalIgnoreCase); });
            files.Insert(0, path);

            if (files.Count > size)
            {
                files.RemoveRange(size, files.Count - size);
            }

            Save();
            BuildList();
        }

        /// <summary>
        /// Refills the menu with one item per journey.
        /// </summary>
        public void BuildList()
        {
            menu.DropDownItems.Clear();

            foreach (string file in files)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(file);
                item.Tag = file;
                item.Click += itemClick;
                menu.DropDownItems.Add(item);
            }

            menu.Enabled = files.Count > 0;
        }

        /// <summary>
        /// Stores the list in the settings.
        /// </summary>
        public void Save()
        {
            StringCollection list = new StringCollection();
            list.AddRange(files.ToArray());
            Settings.Default.LastOpenedJourneysList = list;
        }
    }
}
