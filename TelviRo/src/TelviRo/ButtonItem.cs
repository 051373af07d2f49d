/*
 * A WPF Button that also carries a free-form ItemName string, held in a plain field with no change
 * notification.
 */
using System.Windows.Controls;
namespace TelviRo
{
    public class ButtonItem : Button
    {
        #region Private Fields
        private string _itemName;
        #endregion Private Fields
        #region Public Properties
        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }
        #endregion Public Properties
    }
}
