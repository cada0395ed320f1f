/*
 * Orders tree nodes as leaves first, then parents whose text contains SearchText, then other
 * parents. Each text is prefixed with its rank digit, so "0Zeta" (a leaf) comes before "2Alpha" (a
 * parent).
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Excel4Cytetia.Logic
{
    public class NodeSorter : IComparer
    {
        public string SearchText { private get; set; }
        
        #region IComparer Members

        public int Compare(object x, object y)
        {
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;
            
            var rankX = tx.Nodes.Count == 0 ? 0 : tx.Text.ToLower().Contains(SearchText) ? 1 : 2;
            var rankY = ty.Nodes.Count == 0 ? 0 : ty.Text.ToLower().Contains(SearchText) ? 1 : 2;
            return String.Compare(rankX.ToString() + tx.Text, rankY.ToString() + ty.Text);
            
        }

        #endregion
    }
}
