using System.Collections.Generic;
using System.Windows.Forms;

namespace Excel4Cytetia.Logic
{
    /// <summary>
    /// One entry of the field tree shown by AutoCompletePopup: its text, the value it stands for
    /// and its children.
    /// </summary>
    public class ListObject
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public int level { get; set; }
        public bool Expanded { get; set; }
        public List<ListObject> SubList { get; set; }
        public TreeNode Node { get; set; }
        public int Priority { get; set; }

        public ListObject()
        {
            SubList = new List<ListObject>();
        }
    }
}
