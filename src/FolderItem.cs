/*
 * Describes one remote folder: its id, display name, total tree size and an optional list of child
 * folders.
 */
using System;
using System.Collections.Generic;

namespace EvriNia
{
    class FolderItem
    {
        public string id;
        public string disp;
        public long treesize;

        public FolderItem(string id, string disp, String treesize)
        {
            this.id = id;
            this.disp = disp;
            try
            {
                // If the treesize text is null or not a number, treesize stays 0.
                this.treesize = long.Parse(treesize);
            }
            catch { }
        }
        public List<FolderItem> subs;
    }
}
