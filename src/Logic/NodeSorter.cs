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
            
            var imageX = tx.Nodes.Count == 0 ? 0 : tx.Text.ToLower().Contains(SearchText) ? 1 : 2;
            var imageY = ty.Nodes.Count == 0 ? 0 : ty.Text.ToLower().Contains(SearchText) ? 1 : 2;
            return String.Compare(imageX.ToString() + tx.Text, imageY.ToString() + ty.Text);
            
        }

        #endregion
    }
}
