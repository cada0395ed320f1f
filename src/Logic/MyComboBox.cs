/*
 * A combo box that empties its items and its text in one call.
 */
using System.Windows.Forms;

namespace ExcelCytetia.Logic
{
    public class MyComboBox : ComboBox
    {
        public void Clear()
        {
            Items.Clear();
            Text = "";
        }
    }
}
