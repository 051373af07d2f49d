/*
 * This is the code-behind of a window for editing one hero's saved build: an author, a comment, an
 * ordered item list and an ordered skill list. The constructor binds the hero as the layout's
 * DataContext, so the two data grids and the other controls edit its ItemBuild and SkillBuild
 * collections directly. The author drop-down either reloads an existing build or resets to a blank
 * one. Save writes the build to an XML file named after side, hero and author, and Delete removes
 * that file. Mouse-move and selection-change handlers share per-grid fields to let rows be dragged
 * into a new order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Xml;
using System.Windows.Input;
using System.IO;
using Microsoft.Windows.Controls;

namespace TelviRo
{
    public partial class WindowEdit : Window
    {
        #region Layout variables

        /// <summary>
        /// Drag state for the item grid. MouseMove and SelectedCellsChanged read and set these
        /// fields in turn: the captured row object, whether a selection change has armed a one-step
        /// move, whether the next selection change should be treated as a drop, whether the next
        /// selection should be captured as the dragged row, and the dragged and current row
        /// indexes.
        /// </summary>
        private object _item_cellToMove;
        private bool _item_moveCell;
        private bool _item_setSelectedItem;
        private bool _item_setCellToMove;
        private int _item_indexCellToMove;
        private int _item_indexCurrentCell;

        /// <summary>
        /// The same drag state as the _item_ fields, kept separately for the skill grid so that
        /// dragging in one grid does not disturb the other.
        /// </summary>
        private object _skill_cellToMove;
        private bool _skill_moveCell;
        private bool _skill_setSelectedItem;
        private bool _skill_setCellToMove;
        private int _skill_indexCellToMove;
        private int _skill_indexCurrentCell;
        #endregion

        /// <summary>
        /// Reads and writes the hero through LayoutRoot's DataContext rather than a backing field,
        /// so assigning it rebinds every control under LayoutRoot. The result is null if the
        /// DataContext holds anything other than a Hero.
        /// </summary>
        public Hero h
        {
            get { return LayoutRoot.GetValue(FrameworkElement.DataContextProperty) as Hero; }
            set { LayoutRoot.SetValue(FrameworkElement.DataContextProperty, value); }
        }

        public WindowEdit(Hero hero)
        {
            // InitializeComponent must run first because the h setter and the following lines use
            // LayoutRoot and other named controls that it creates.
            this.InitializeComponent();
            this.h = hero;
            imageHero.Source = h.getHeroImage();
            // The author list is filled by the hero, and only then is "New Build..." appended, so
            // that option comes after the authors that h.checkAuthors supplies.
            h.checkAuthors(ComboBoxAuthor);
            ComboBoxAuthor.Text = h.Author;
            ComboBoxAuthor.Items.Add("New Build...");
            RichTextBoxComments.Document = ProgramControl.SetComment(h.Comments);
            // Both grids get a trailing placeholder row, which the selection and key handlers
            // later check through CheckEmptyItemChanged and RemoveEmptyItemAfterCellChange.
            h.AddEmptyItem("Item");
            h.AddEmptyItem("Skill");
        }

        #region ComboBoxAuthor

        /// <summary>
        /// Event handler body for read file and set Items and Skills for new Author
        /// </summary>
        private void comboBoxAuthor_DropDownClosed(object sender, EventArgs e)
        {
            // DropDownClosed also fires when the list is closed without a new choice, so the code
            // acts on whatever is currently selected and does nothing when nothing is selected.
            if (ComboBoxAuthor.SelectedItem != null)
            {
                if (ComboBoxAuthor.SelectedItem.ToString() == "New Build...")
                {
                    // Choosing "New Build..." blanks the author, both lists and the comment. The
                    // author is left empty, so Save refuses until a name is typed.
                    h.Author = string.Empty;
                    h.ItemBuild.Clear();
                    h.SkillBuild.Clear();
                    RichTextBoxComments.Document = ProgramControl.SetComment(string.Empty);
                    h.AddEmptyItem("Item");
                    h.AddEmptyItem("Skill");
                }
                else
                {
                    // Any other entry is treated as an author name. The hero reloads that author's
                    // build, and the comment box is refilled from the reloaded h.Comments.
                    h.Author = ComboBoxAuthor.SelectedItem.ToString();
                    h.getInfo();
                    h.updateItemBuild();
                    RichTextBoxComments.Document = ProgramControl.SetComment(h.Comments);
                    h.AddEmptyItem("Item");
                    h.AddEmptyItem("Skill");
                }
            }
        }

        #region ButtonSave_Click

        /// <summary>
        /// Save ItemBuild to XML file and show messge box about result
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // The non-short-circuit | evaluates both comparisons, which is harmless here. A null
            // or empty author stops the save with an error dialog.
            if ((h.Author == null) | (h.Author == ""))
            {
                customMessageBox cm = new customMessageBox("Error", "You have to enter author name.", EnumMessageBox.customMessageBoxButtons.Ok);
                cm.Owner = this;
                cm.ShowDialog();
                return;
            }
            // A true result from ProgramControl.checkAuthorName is taken as a rejected name,
            // matching the dialog's list of characters that are not allowed in a file name.
            if (ProgramControl.checkAuthorName(h.Author))
            {
                customMessageBox cm = new customMessageBox("Error", "You can not use fallow chars in author name: \n/ \\ : ? > < | \"", EnumMessageBox.customMessageBoxButtons.Ok);
                cm.Owner = this;
                cm.ShowDialog();
                return;
            }
            // The file name combines side, hero name and author. For example, Name "A", Author "B"
            // and Side "S" give <current directory>\Heroes\S\A by B.xml. Delete builds the same
            // path, so the two must stay in step.
            string strFilePath = Environment.CurrentDirectory + "\\Heroes\\" + h.Side + "\\" + h.Name + " by " + h.Author + ".xml";

            // Any existing file for this hero and author is removed first, so the save replaces
            // the old build rather than merging with it.
            if (File.Exists(strFilePath))
            {
                File.Delete(strFilePath);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("    ");
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.CloseOutput = false;
            settings.OmitXmlDeclaration = false;
            // The writer is created before the try block, so only failures while writing reach the
            // error dialog. Flush and Close in finally then run whether or not writing succeeded.
            XmlWriter xml = XmlWriter.Create(strFilePath, settings);

            try
            {
                xml.WriteStartDocument();
                xml.WriteStartElement("Hero");


                xml.WriteElementString("Name", h.Name);
                xml.WriteElementString("Side", h.Side);
                xml.WriteElementString("Author", h.Author);
                // Only the plain text of the RichTextBox is stored, so any formatting in the
                // comment is not saved.
                TextRange textRange = new TextRange(RichTextBoxComments.Document.ContentStart, RichTextBoxComments.Document.ContentEnd);
                xml.WriteElementString("Comments", textRange.Text);


                xml.WriteStartElement("ItemBuild");

                // Rows are written in collection order, so the order set by dragging becomes the
                // order in the file. Rows whose name is exactly seven spaces are left out.
                foreach (Item Item in h.ItemBuild)
                {
                    if ((Item.ItemName != "       "))
                    {
                        xml.WriteStartElement("Item");
                        xml.WriteElementString("ItemName", Item.ItemName);
                        xml.WriteElementString("ItemType", Item.ItemType);
                        xml.WriteElementString("ItemComment", Item.ItemComment);
                        xml.WriteEndElement();
                    }
                }
                xml.WriteEndElement();


                xml.WriteStartElement("SkillBuild");

                // Skills are written by name only and in list order. Rows named with exactly seven
                // spaces are skipped, as they are for items.
                foreach (Skill Skill in h.SkillBuild)
                {
                    if ((Skill.SkillName != "       "))
                    {
                        xml.WriteStartElement("Skill");
                        xml.WriteElementString("SkillName", Skill.SkillName);
                        xml.WriteEndElement();
                    }
                }
                xml.WriteEndElement();
                // This closes the Hero root element. The success dialog then appears before
                // finally flushes and closes the writer.
                xml.WriteEndElement();
                customMessageBox cm = new customMessageBox("Information", "Item Build saved succesful.", EnumMessageBox.customMessageBoxButtons.Ok);
                cm.Owner = this;
                cm.ShowDialog();

            }
            catch (System.Exception ex)
            {
                customMessageBox cm = new customMessageBox("Error", ex.Message, EnumMessageBox.customMessageBoxButtons.Ok);
                cm.Owner = this;
                cm.ShowDialog();
            }
            finally
            {
                xml.Flush();
                xml.Close();
            }
            // After the save, the author list is refreshed, "New Build..." is appended again, and
            // the text is reset to the saved author so the combo box shows the build just written.
            h.checkAuthors(ComboBoxAuthor);
            ComboBoxAuthor.Items.Add("New Build...");
            ComboBoxAuthor.Text = h.Author;
        }
        #endregion

        #region ButtonDelete_Click

        /// <summary>
        /// Delete ItemBuild and show message box about result
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion is offered only when an existing author entry is selected. It is not
            // offered for the "New Build..." entry or when nothing is selected.
            if (ComboBoxAuthor.SelectedItem != null && ComboBoxAuthor.SelectedItem.ToString() != "New Build...")
            {
                customMessageBox cm = new customMessageBox("Confirm delete", "Are you sure delete Build for: " + h.Name + " by " + h.Author, EnumMessageBox.customMessageBoxButtons.YesNo);
                cm.Owner = this;
                // The confirmation dialog's result decides the action, and only a true result
                // deletes the file.
                bool dr = cm.ShowDialog().Value;
                if (dr == true)
                {
                    // Uses the same path formula as ButtonSave_Click. The grids keep their current
                    // contents after the file is gone, and only the author list is refreshed.
                    string strFilePath = Environment.CurrentDirectory + "\\Heroes\\" + h.Side + "\\" + h.Name + " by " + h.Author + ".xml";
                    File.Delete(strFilePath);
                    cm = new customMessageBox("Information", "Item Build deleted.", EnumMessageBox.customMessageBoxButtons.Ok);
                    cm.Owner = this;
                    cm.ShowDialog();
                    h.checkAuthors(ComboBoxAuthor);
                    ComboBoxAuthor.Items.Add("New Build...");
                }
            }
        }
        #endregion
        #endregion

        #region ButtonClear_Click

        /// <summary>
        /// Event handler check what is checked (CheckBox) and clear ItemBuild or SkillBuild (CollectionView and List)
        /// </summary>
        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked == true already excludes null. If both boxes are checked, only the item
            // list is cleared, because the skill branch is an else-if.
            if ((checkBoxItem.IsChecked == true) && (checkBoxItem.IsChecked != null))
            {
                h.ItemBuild.Clear();
                // After clearing, a placeholder row is added back so the grid keeps the same
                // trailing row it had after construction.
                h.AddEmptyItem("Item");
            }
            else if ((checkBoxSkill.IsChecked == true) && (checkBoxSkill.IsChecked != null))
            {
                h.SkillBuild.Clear();
                h.AddEmptyItem("Skill");
            }
        }
        #endregion

        #region ButtonItem_Click

        /// <summary>
        ///  Event handler body for add item to CollectionView on button click
        /// </summary>
        private void ButtonItem_Click(object sender, RoutedEventArgs e)
        {
            // Each item button adds a new entry that has the button's name, an empty type and an
            // empty comment.
            Item Item = new Item((sender as ButtonItem).ItemName, string.Empty, string.Empty);
            h.ItemBuild.Add(Item);
            DataGridItem.ScrollIntoView(Item);
            // The new entry is appended after the existing placeholder. MoveEmptyRow and
            // RemoveEmptyItemAfterCellChange are then called on the item list, with the
            // placeholder being moved back to the end.
            h.MoveEmptyRow("Item");
            h.RemoveEmptyItemAfterCellChange("Item");
        }
        #endregion
        #region DataGrid event handlers

        #region DataGridItem_MouseMove
        /// <summary>
        /// While the left button is held, each mouse move marks the next selection change as a drop
        /// and refreshes the index of the captured row. If a selection change has armed
        /// _item_moveCell, the captured row is shifted one place: up when it sits below the current
        /// row, otherwise down.
        /// </summary>
        private void DataGridItem_MouseMove(object sender, MouseEventArgs e)
        {
            switch (e.LeftButton)
            {
                case MouseButtonState.Pressed:
                    _item_setSelectedItem = true;
                    // IndexOf is taken on the captured object each time, so the index follows the
                    // row after earlier moves.
                    _item_indexCellToMove = h.ItemBuild.IndexOf(_item_cellToMove as Item);

                    if (_item_moveCell)
                    {
                        // Disarming here means each selection change allows at most one
                        // single-step shift. The next selection change re-arms it.
                        _item_moveCell = false;
                        _item_setCellToMove = true;

                        // Example: the captured row is at index 4 and the current row is at 2, so
                        // 4 > 2 and the row moves from 4 to 3 and is reselected there. Index 0
                        // cannot move up, and the last index cannot move down.
                        if (_item_indexCellToMove > _item_indexCurrentCell)
                        {
                            int j = h.ItemBuild.IndexOf(_item_cellToMove as Item);
                            if (j != 0)
                            {
                                try
                                {
                                    h.ItemBuild.Move(j, j - 1);
                                    (DataGridItem as Selector).SelectedItem = h.ItemBuild[j - 1];
                                }
                                catch
                                {
                                }
                                ;
                            }
                        }
                        else
                        {
                            int j = h.ItemBuild.IndexOf(_item_cellToMove as Item);
                            if (j != h.ItemBuild.Count - 1)
                            {
                                try
                                {
                                    h.ItemBuild.Move(j, j + 1);
                                    (DataGridItem as Selector).SelectedItem = h.ItemBuild[j + 1];
                                }
                                catch
                                {
                                }
                                ;
                            }
                        }
                    }
                    break;
                // Releasing the button ends the drag. The next selection change is not a drop, and
                // it will capture the newly selected row as the next row to drag.
                case MouseButtonState.Released:
                    _item_setSelectedItem = false;
                    _item_setCellToMove = true;
                    break;
            }
        }
        #endregion
        #region DataGridItem_SelectedCellsChanged

        /// <summary>
        /// Event handler body for remove empty row and changed position cell in CollectionView:
        /// 1) Remove empty row in ItemBuild/SkillBuild on any changed cell
        /// 2) Call checked empty row changes
        /// 3) Changeing value by index
        /// 4) if the cell hasn`t been moved, set _CellToMove(_SkillCellToMove) and False _SkiilMove (MoveCell)
        /// </summary>
        private void DataGridItem_SelectedCellsChanged_1(object sender, Microsoft.Windows.Controls.SelectedCellsChangedEventArgs e)
        {
            // Every selection change first runs the placeholder-row upkeep, before any drag
            // handling.
            h.RemoveEmptyItemAfterCellChange("Item");
            h.CheckEmptyItemChanged("Item");

            // Drag handling is skipped when the grid has no selected item.
            if ((DataGridItem as Selector).SelectedItem != null)
            {
                // A drop applies only when a mouse move with the left button down has set
                // _item_setSelectedItem. The flag is cleared at once, so one selection change
                // consumes it.
                if (_item_setSelectedItem == true)
                {
                    _item_setSelectedItem = false;
                    object ob = (DataGridItem as Selector).SelectedItem;
                    int i = 0;
                    try
                    {
                        i = h.ItemBuild.IndexOf(ob as Item);
                    }
                    catch
                    {
                    }
                    _item_indexCurrentCell = i;

                    // If the rows are more than one apart, the captured row is moved directly to
                    // the current index. Example: dragged row at 5 and current row at 2 gives l =
                    // 3, so Move(5, 2) runs and index 2 is selected. At distance 1, nothing moves,
                    // and the selection is set back to the dragged row's index (i + 1), leaving
                    // the single-step shift to MouseMove.
                    if (_item_indexCellToMove > _item_indexCurrentCell)
                    {
                        int l = _item_indexCellToMove - _item_indexCurrentCell;
                        try
                        {
                            if (l != 1)
                            {
                                h.ItemBuild.Move(_item_indexCellToMove, _item_indexCurrentCell);
                                (DataGridItem as Selector).SelectedItem = h.ItemBuild[_item_indexCurrentCell];
                            }
                            else
                            {
                                (DataGridItem as Selector).SelectedItem = h.ItemBuild[i + 1];
                            }
                        }
                        catch
                        {
                        }
                        ;
                    }
                    else
                    {
                        // Mirror case for dragging downward. Example: dragged row at 1 and current
                        // row at 4 gives l = 3, so Move(1, 4) runs. At distance 1, index i - 1 is
                        // reselected, which is again the dragged row.
                        int l = _item_indexCurrentCell - _item_indexCellToMove;
                        try
                        {
                            if (l != 1)
                            {
                                h.ItemBuild.Move(_item_indexCellToMove, _item_indexCurrentCell);
                                (DataGridItem as Selector).SelectedItem = h.ItemBuild[_item_indexCurrentCell];
                            }
                            else
                            {
                                (DataGridItem as Selector).SelectedItem = h.ItemBuild[i - 1];
                            }
                        }
                        catch
                        {
                        }
                        ;
                    }
                }

                // Arms MouseMove for one single-step shift, unless the block below captures a
                // fresh row instead.
                _item_moveCell = true;

                // After a release, this capture runs on the next selection change. The selected
                // row becomes the drag source, and the move stays disarmed until a later selection
                // change.
                if (_item_setCellToMove == true)
                {
                    _item_cellToMove = (DataGridItem as Selector).SelectedItem;
                    _item_setCellToMove = false;
                    _item_moveCell = false;
                }
            }
        }
        #endregion
        #region DataGridSkill_SelectedCellsChanged

        /// <summary>
        /// Event handler body for remove empty row and changed position cell in CollectionView:
        /// 1) Remove empty row in ItemBuild/SkillBuild on any changed cell
        /// 2) Call checked empty row changes
        /// 3) Changeing value by index
        /// 4) if the cell hasn`t been moved, set _CellToMove(_SkillCellToMove) and False _SkiilMove (MoveCell)
        /// </summary>
        private void DataGridSkill_SelectedCellsChanged(object sender, Microsoft.Windows.Controls.SelectedCellsChangedEventArgs e)
        {
            // The same drop, arm and capture sequence as the item grid, applied to SkillBuild.
            // This version has no check for a null selection, so IndexOf runs on whatever
            // SelectedItem holds.
            h.RemoveEmptyItemAfterCellChange("Skill");
            h.CheckEmptyItemChanged("Skill");
            if (_skill_setSelectedItem == true)
            {
                _skill_setSelectedItem = false;
                object ob = (DataGridSkill as Selector).SelectedItem;
                int i = 0;
                try
                {
                    i = h.SkillBuild.IndexOf(ob as Skill);
                }
                catch
                {
                }
                _skill_indexCurrentCell = i;

                // Example: dragged skill at 3 and current row at 0 gives l = 3, so Move(3, 0)
                // runs. At distance 1, the dragged row at i + 1 is reselected instead.
                if (_skill_indexCellToMove > _skill_indexCurrentCell)
                {
                    int l = _skill_indexCellToMove - _skill_indexCurrentCell;
                    try
                    {
                        if (l != 1)
                        {
                            h.SkillBuild.Move(_skill_indexCellToMove, _skill_indexCurrentCell);
                            (DataGridSkill as Selector).SelectedItem = h.SkillBuild[_skill_indexCurrentCell];
                        }
                        else
                        {
                            (DataGridSkill as Selector).SelectedItem = h.SkillBuild[i + 1];
                        }
                    }
                    catch
                    {
                    }
                    ;
                }
                else
                {
                    int l = _skill_indexCurrentCell - _skill_indexCellToMove;
                    try
                    {
                        if (l != 1)
                        {
                            h.SkillBuild.Move(_skill_indexCellToMove, _skill_indexCurrentCell);
                            (DataGridSkill as Selector).SelectedItem = h.SkillBuild[_skill_indexCurrentCell];
                        }
                        else
                        {
                            (DataGridSkill as Selector).SelectedItem = h.SkillBuild[i - 1];
                        }
                    }
                    catch
                    {
                    }
                    ;
                }
            }
            _skill_moveCell = true;
            if (_skill_setCellToMove == true)
            {
                _skill_cellToMove = (DataGridSkill as Selector).SelectedItem;
                _skill_setCellToMove = false;
                _skill_moveCell = false;
            }
        }
        #endregion
        #region DataGridSkill_MouseMove
        /// <summary>
        /// The same single-step drag as DataGridItem_MouseMove, applied to skills. Each shift is
        /// followed by ReNumerateSkills.
        /// </summary>
        private void DataGridSkill_MouseMove(object sender, MouseEventArgs e)
        {
            switch (e.LeftButton)
            {
                case MouseButtonState.Pressed:
                    _skill_setSelectedItem = true;
                    _skill_indexCellToMove = h.SkillBuild.IndexOf(_skill_cellToMove as Skill);

                    if (_skill_moveCell)
                    {
                        _skill_moveCell = false;
                        _skill_setCellToMove = true;

                        if (_skill_indexCellToMove > _skill_indexCurrentCell)
                        {
                            int j = h.SkillBuild.IndexOf(_skill_cellToMove as Skill);
                            if (j != 0)
                            {
                                try
                                {
                                    h.SkillBuild.Move(j, j - 1);
                                    (DataGridSkill as Selector).SelectedItem = h.SkillBuild[j - 1];
                                    // Skills are renumbered after every shift here. The item move
                                    // paths make no equivalent call.
                                    h.ReNumerateSkills();
                                }
                                catch
                                {
                                }
                                ;
                            }
                        }
                        else
                        {
                            int j = h.SkillBuild.IndexOf(_skill_cellToMove as Skill);
                            if (j != h.SkillBuild.Count - 1)
                            {
                                try
                                {
                                    h.SkillBuild.Move(j, j + 1);
                                    (DataGridSkill as Selector).SelectedItem = h.SkillBuild[j + 1];
                                    h.ReNumerateSkills();
                                }
                                catch
                                {
                                }
                                ;
                            }
                        }
                    }
                    break;
                // Release ends the skill drag in the same way as for items. The next selection
                // change captures the selected skill.
                case MouseButtonState.Released:
                    _skill_setSelectedItem = false;
                    _skill_setCellToMove = true;
                    break;
            }
        }
        #endregion
        #region DataGridItem_KeyUp

        /// <summary>
        /// Event handler body for checking empty row changes
        /// </summary>
        private void DataGridItem_KeyUp_1(object sender, KeyEventArgs e)
        {
            // A key release can mean a cell edit has finished, so the placeholder row is rechecked
            // after typing as well as on selection changes.
            h.CheckEmptyItemChanged("Item");
        }
        #endregion

        #region DataGridSkill_KeyUp

        /// <summary>
        /// Event handler body for checking empty row changes and renumbering skills
        /// </summary>
        private void DataGridSkill_KeyUp(object sender, KeyEventArgs e)
        {
            // The placeholder check runs before renumbering, so any row the check adds or changes
            // is counted by ReNumerateSkills.
            h.CheckEmptyItemChanged("Skill");
            h.ReNumerateSkills();
        }
        #endregion
        #endregion

        #region ButtonItem_MouseEnter, ButtonItem_MouseLeave, ButtonItem_MouseMove

        /// <summary>
        /// Event handler body when mouse over item 
        /// </summary>
        private void ButtonItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // The width of the hover panel depends on the name length. Names of up to 19
            // characters get 160 units, and longer names get 215.
            string Itemname = (sender as ButtonItem).ItemName;

            if (Itemname.Length <= 19)
            {
                GridRect.Width = 160;
            }
            else
            {
                GridRect.Width = 215;
            }

            GridItemDetails.Visibility = Visibility.Visible;
            LabelName.Content = (sender as ButtonItem).ItemName;
            // Both costs are looked up in ProgramControl.ItemCostList using the button's item name
            // as the key.
            LabelTotalCost.Content = ProgramControl.ItemCostList[(sender as ButtonItem).ItemName].ItemCostTotal;
            LabelRecipeCost.Content = ProgramControl.ItemCostList[(sender as ButtonItem).ItemName].ItemCostRecipe;
        }
        #region Layout(ButtonItem_MouseLeave, ButtonItem_MouseMove)
        /// <summary>
        /// Hides the hover panel that ButtonItem_MouseEnter showed.
        /// </summary>
        private void ButtonItem_MouseLeave(object sender, MouseEventArgs e)
        {
            GridItemDetails.Visibility = Visibility.Hidden;
        }

        private void ButtonItem_MouseMove(object sender, MouseEventArgs e)
        {
            // The panel is placed up and to the left of the pointer, so its bottom-right corner
            // sits one unit off the cursor. Example: with the pointer at X 400 and a width of 160,
            // the left margin is 400 - 160 - 1 = 239.
            Point relativePoint = e.GetPosition(this);
            GridItemDetails.Margin = new Thickness(relativePoint.X - GridRect.Width - 1, relativePoint.Y - GridRect.Height - 1, 0, 0);
        }
        #endregion
        #endregion

        #region internal controls
        /// <summary>
        /// Closes the edit window without saving.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Minimizes the window from its own button.
        /// </summary>
        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// DragMove may only be called while the left button is down. Checking both the changed
        /// button and its state keeps a right or middle click on the border from calling it.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                DragMove();
        }
        #endregion
    }
}
