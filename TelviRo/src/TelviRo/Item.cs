/*
 * Holds one item's name, type, comment, image path and two cost strings, and raises
 * PropertyChanged so bound views refresh. The image path and both costs are derived from the name.
 * The three-argument constructor and the ItemName setter both recompute them, looking the costs up
 * in ProgramControl.ItemCostList. Setting ImagePath or a cost directly overrides the derived value
 * until the name is set again.
 */
using System;
using System.ComponentModel;

namespace TelviRo
{
    /// <summary>
    /// 物品数据结构
    /// </summary>
    public class Item:INotifyPropertyChanged
    {
        private string _itemName;
        private string _itemType;
        private string _itemComment;
        private string _imagePath;
        private string _itemCostTotal;
        private string _itemCostRecipe;

        /// <summary>
        /// Leaves every field null, including the derived path and costs, until ItemName is
        /// assigned.
        /// </summary>
        public Item()
        {
        }

        public Item(String name, String comment, String type)
        {
            this._itemName = name;
            this._itemComment = comment;
            this._itemType = type;
            // No notifications are raised here because nothing can have subscribed yet.
            this._imagePath=this.updateImagePath(name);
            this._itemCostTotal = this.updateCostTotal(name);
            this._itemCostRecipe = this.updateCostRecipe(name);
        }

        public String ItemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                this._itemName = value;
                this._imagePath=this.updateImagePath(value.ToString());
                this._itemCostTotal=this.updateCostTotal(value.ToString());
                this._itemCostRecipe = this.updateCostRecipe(value.ToString());
                // Notifications fire only after all four fields are updated, so a handler reading
                // any dependent property sees values for the new name.
                this.NotifyPropertyChanged("ItemName");
                this.NotifyPropertyChanged("ImagePath");
                this.NotifyPropertyChanged("ItemCostTotal");
                this.NotifyPropertyChanged("ItemCostRecipe");
            }
        }

        public String ItemCostTotal
        {
            get
            {
                return this._itemCostTotal;
            }
            set
            {
                this._itemCostTotal = value;
                this.NotifyPropertyChanged("ItemCostTotal");
            }
        }

        public String ItemCostRecipe
        {
            get
            {
                return this._itemCostRecipe;
            }
            set
            {
                this._itemCostRecipe = value;
                this.NotifyPropertyChanged("ItemCostRecipe");
            }
        }

        public String ItemType
        {
            get
            {
                return this._itemType;
            }
            set
            {
                this._itemType = value;
                this.NotifyPropertyChanged("ItemType");
            }
        }

        public String ItemComment
        {
            get
            {
                return this._itemComment;
            }
            set
            {
                this._itemComment = value;
                this.NotifyPropertyChanged("ItemComment");
            }
        }

        public String ImagePath
        {
            get
            {
                return this._imagePath;
            }
            set
            {
                this._imagePath = value;
                this.NotifyPropertyChanged("ImagePath");
            }
        }

        private String updateImagePath(String name)
        {
            // Builds a relative path from the name, so "Potion" gives
            // ./..\Images\Items\Potion.gif.
            return @"./..\Images\Items\" + name + ".gif";
        }
        private String updateCostTotal(String name)
        {
            // Any exception from the lookup, such as a name absent from the list, is swallowed and
            // yields an empty string rather than null.
            try
            {
                return ProgramControl.ItemCostList[name].ItemCostTotal;
            }
            catch
            {
                return "";
            }
        }
        private String updateCostRecipe(String name)
        {
            try
            {
                return ProgramControl.ItemCostList[name].ItemCostRecipe;
            }
            catch
            {
                return "";
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by every setter; with no subscribers, setting a property only stores the value.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }


}
