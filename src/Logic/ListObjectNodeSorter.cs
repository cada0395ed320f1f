/*
 * Orders tree nodes for a search. Nodes whose ListObject has the higher Priority come first, then
 * those where SearchText appears earlier in the text, then shorter text. When SearchText is empty,
 * every pair compares as equal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Excel4Cytetia.Logic
{
    class ListObjectNodeSorter : IComparer
    {

        public string SearchText { get; set; }

        public int Compare(object x, object y)
        {
            if (SearchText == "") return 0;

            var xPrio = ((x as TreeNode).Tag as ListObject).Priority;
            var yPrio = ((y as TreeNode).Tag as ListObject).Priority;

            if(xPrio != yPrio)
            {
                // yPrio - xPrio puts a node with Priority 3 ahead of one with Priority 1.
                return yPrio - xPrio;
            }
            else
            {
                string xText = (x as TreeNode).Text;
                string yText = (y as TreeNode).Text;

                // Text without a match gives -1, the largest value once unsigned, so it sorts
                // after any match.
                if (xText.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase) !=
                    yText.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase))
                    return ((uint)xText.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase)).CompareTo(
                        (uint)yText.IndexOf(SearchText, StringComparison.InvariantCultureIgnoreCase));

                // Nodes with the same match position sort by length, so "Name" (4 characters)
                // comes before "Names" (5).
                return (x as TreeNode).Text.Length - (y as TreeNode).Text.Length;
            }
        }
    }
}
