/*
 * Event data carrying one Item, set through the constructor and still writable afterwards.
 */
namespace TelviRo.UI.WPFClient
{
    using System;

    using TelviRo.Business.Entities;

    public class ButtonItemClickedEventArgs : EventArgs
    {
        public Item Item { get; set; }

        public ButtonItemClickedEventArgs(Item item)
        {
            Item = item;
        }
    }
}
