/*
 * Exposes the copy-build settings as bindable properties. Each getter and setter reads or writes
 * CopyItemBuildSettings.Default directly, so an edit changes the in-memory settings at once.
 * SaveCommand persists the current values. CancelCommand reloads the stored values, which discards
 * every edit made since the last save. The view model keeps no state of its own apart from the two
 * lazily created commands.
 */
namespace PresentationLayer.ViewModels
{
    using System.Collections.Generic;

    using Commands;

    using DataAccessLayer.Properties;
    using System.Windows;
    using System.Drawing;
    using System.Windows.Controls;

    public class CopyItemBuildViewModel
    {
        #region Fields

        /// <summary>
        /// Created on first access and reused afterwards, so every binding receives the same
        /// command instance.
        /// </summary>
        private DelegateCommand _saveCommand;
        private DelegateCommand _cancelCommand;

        #endregion

        #region Properties

        public DelegateCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new DelegateCommand(Save);

                return _saveCommand;
            }
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new DelegateCommand(Cancel);

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Like the properties below it, this has no backing field; two instances of the view model
        /// share the same values.
        /// </summary>
        public string StartBracket
        {
            get
            {
                return CopyItemBuildSettings.Default.StartBracket;
            }
            set
            {
                CopyItemBuildSettings.Default.StartBracket = value;
            }
        }

        public string EndBracket
        {
            get
            {
                return CopyItemBuildSettings.Default.EndBracket;
            }
            set
            {
                CopyItemBuildSettings.Default.EndBracket = value;
            }
        }

        public string SyntaxWord
        {
            get
            {
                return CopyItemBuildSettings.Default.SyntaxWord;
            }
            set
            {
                CopyItemBuildSettings.Default.SyntaxWord = value;
            }
        }

        public string Orientation
        {
            get
            {
                return CopyItemBuildSettings.Default.Orientation;
            }
            set
            {
                CopyItemBuildSettings.Default.Orientation = value;
            }
        }

        /// <summary>
        /// Fixed choices offered for Orientation; the iterator yields the same two strings on each
        /// enumeration.
        /// </summary>
        public IEnumerable<string> OrientationList
        {
            get
            {
                yield return "Horizontal";
                yield return "Vertical";
            }
        }

        public string CopyAs
        {
            get
            {
                return CopyItemBuildSettings.Default.CopyAs;
            }
            set
            {
                CopyItemBuildSettings.Default.CopyAs = value;
            }
        }

        /// <summary>
        /// Fixed choices offered for CopyAs.
        /// </summary>
        public IEnumerable<string> CopyAsList
        {
            get
            {
                yield return "Image";
                yield return "Text";
            }
        }

        /// <summary>
        /// Bound name differs from the stored setting name, Numerate.
        /// </summary>
        public bool NumerateItems
        {
            get
            {
                return CopyItemBuildSettings.Default.Numerate;
            }
            set
            {
                CopyItemBuildSettings.Default.Numerate = value;
            }
        }

        public string Separator
        {
            get
            {
                return CopyItemBuildSettings.Default.Separator;
            }
            set
            {
                CopyItemBuildSettings.Default.Separator = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the current settings to storage; until this runs, edits live only in memory.
        /// </summary>
        private void Save()
        {
            CopyItemBuildSettings.Default.Save();
        }

        /// <summary>
        /// Reload replaces the in-memory values with the stored ones, undoing any unsaved edits.
        /// </summary>
        private void Cancel()
        {
            CopyItemBuildSettings.Default.Reload();
        }

        #endregion
    }
}
