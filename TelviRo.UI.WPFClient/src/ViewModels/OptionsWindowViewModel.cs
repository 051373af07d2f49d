/*
 * Drives an options window built from a fixed tree of option headings. When the view sets
 * SelectedOption, the header text is mapped to a control type, and that control is created once on
 * its first selection and exposed as CurrentOptionControl. Every created control is kept in
 * optionControls, so Save and Cancel act only on pages that were opened. Save reports its result
 * in a message box. Cancel cancels each control and then raises CloseViewRequested. Save does not
 * set changesCancelled, so closing after a save still runs Cancel.
 */
using TelviRo.Business.Components.Exceptions;
using TelviRo.UI.WPFClient.Commands;
using TelviRo.UI.WPFClient.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;

namespace TelviRo.UI.WPFClient.ViewModels
{
	public class OptionsWindowViewModel : ViewModelBase
	{
		#region Fields
		private DelegateCommand saveCommand;
		private DelegateCommand cancelCommand;
		private TreeViewItem selectedOption;
		private FrameworkElement currentOptionControl;
		/// <summary>
		/// Holds only the top-level nodes; child nodes live in their parent's Items.
		/// </summary>
		private IList<TreeViewItem> optionsList = new List<TreeViewItem>();

		/// <summary>
		/// Each of these holds one instance per page, filled through ref by AddOptionControl; null
		/// means the page has not been opened yet.
		/// </summary>
		private IOptionsControl heroesCollectionControl;
		private IOptionsControl tavernsCollectionControl;
		private IOptionsControl itemsCollectionControl;
		private IOptionsControl copyItemBuildControl;
		private IOptionsControl copySkillBuildControl;
		private IOptionsControl updateOptionsControl;
		private IOptionsControl restoreDefaultSettingsControl;
		private IOptionsControl keyBindingsControl;

		/// <summary>
		/// Holds every control created so far, in order of first selection; Save and Cancel iterate
		/// this list.
		/// </summary>
		private IList<IOptionsControl> optionControls = new List<IOptionsControl>();
		/// <summary>
		/// Set only by Cancel, so HandleViewClosing can tell whether cancelling has already
		/// happened.
		/// </summary>
		private bool changesCancelled = false;

		#endregion

		#region Events

		public event EventHandler CloseViewRequested;
		#endregion

		#region Properties

		public IList<TreeViewItem> Options
		{
			get
			{
				return optionsList;
			}
		}

		public TreeViewItem SelectedOption
		{
			get
			{
				return selectedOption;
			}
			set
			{
				selectedOption = value;
				ChangeCurrentOptionControl();
			}
		}
		public FrameworkElement CurrentOptionControl
		{
			get
			{
				return currentOptionControl;
			}
		}

		/// <summary>
		/// The command is created on first access and then reused, so every binding gets the same
		/// instance.
		/// </summary>
		public DelegateCommand SaveCommand
		{
			get
			{
				if (saveCommand == null)
				{
					saveCommand = new DelegateCommand(Save);
				}
				return saveCommand;
			}
		}
		public DelegateCommand CancelCommand
		{
			get
			{
				if (cancelCommand == null)
				{
					cancelCommand = new DelegateCommand(Cancel);
				}
				return cancelCommand;
			}
		}
		#endregion

		#region Constructors
		public OptionsWindowViewModel()
		{
			AddOptions();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called when the view closes; skipping Cancel when it already ran stops
		/// CloseViewRequested from being raised a second time.
		/// </summary>
		public void HandleViewClosing()
		{
			if (!changesCancelled)
			{
				Cancel();
			}
		}

		/// <summary>
		/// These headers must match the strings in ChangeCurrentOptionControl's switch after
		/// trimming. The parent nodes Collections and Copy Build have no case there.
		/// </summary>
		private void AddOptions()
		{
			var collectionsNode = new TreeViewItem
			{
				Header = "Collections",
				IsExpanded = true
			};

			var heroesNode = new TreeViewItem
			{
				Header = "Heroes"
			};

			var itemsNode = new TreeViewItem
			{
				Header = "Items"
			};

			var tavernsNode = new TreeViewItem
			{
				Header = "Taverns"
			};


			collectionsNode.Items.Add(heroesNode);
			collectionsNode.Items.Add(itemsNode);
			collectionsNode.Items.Add(tavernsNode);

			var copyBuildNode = new TreeViewItem
			{
				Header = "Copy Build",
				IsExpanded = true
			};

			var itemBuildNode = new TreeViewItem
			{
				Header = "Item Build"
			};

			var skillBuildNode = new TreeViewItem
			{
				Header = "Skill Build"
			};
			
			copyBuildNode.Items.Add(itemBuildNode);
			copyBuildNode.Items.Add(skillBuildNode);

			var updatesNode = new TreeViewItem
			{
				Header = "Updates"
			};
			var restoreSettingsNode = new TreeViewItem
			{
				Header = "Restore settings"
			};

			var keyBindingsNode = new TreeViewItem
			{
				Header = "Key bindings"
			};

			optionsList.Add(collectionsNode);
			optionsList.Add(copyBuildNode);
			optionsList.Add(updatesNode);
			optionsList.Add(restoreSettingsNode);
			optionsList.Add(keyBindingsNode);
		}

		private void ChangeCurrentOptionControl()
		{
			// For example, selecting "Item Build" shows CopyItemBuildControl, while selecting
			// "Collections" falls to default and keeps the previous control on screen.
			var selectedOptionText = selectedOption.Header.ToString().Trim();
			switch (selectedOptionText)
			{
				case "Heroes":
					AddOptionControl(ref heroesCollectionControl, typeof(HeroesCollectionControl));
					break;
				case "Taverns":
					AddOptionControl(ref tavernsCollectionControl, typeof(TavernsCollectionControl));
					break;
				case "Items":
					AddOptionControl(ref itemsCollectionControl, typeof(ItemsCollectionControl));
					break;
				case "Item Build":
					AddOptionControl(ref copyItemBuildControl, typeof(CopyItemBuildControl));
					break;
				case "Skill Build":
					AddOptionControl(ref copySkillBuildControl, typeof(CopySkillBuildControl));
					break;
				case "Updates":
					AddOptionControl(ref updateOptionsControl, typeof(UpdateOptionsControl));
					break;
				case "Restore settings":
					AddOptionControl(ref restoreDefaultSettingsControl, typeof(RestoreDefaultSettingsControl));
					break;
				case "Key bindings":
					AddOptionControl(ref keyBindingsControl, typeof(KeyBindingsControl));
					break;
				default:
					break;
			}
		}

		//Using ref argument because we need to save changes in the variable what was passed to method
		private void AddOptionControl(ref IOptionsControl control, Type controlType)
		{
			// On first selection the page is built through its public parameterless constructor
			// and registered for Save and Cancel. Later selections reuse the stored instance, so a
			// page keeps its state when the user switches away and back.
			if (control == null)
			{
				var constructor = controlType.GetConstructor(new Type[] { });
				control = constructor.Invoke(null) as IOptionsControl;
				optionControls.Add(control);
			}

			// This cast requires each option control type to derive from FrameworkElement.
			currentOptionControl = (FrameworkElement)control;
			OnPropertyChanged("CurrentOptionControl");
		}

		private void Save()
		{
			// Only a false return from a control marks failure, and it skips the remaining
			// controls. An exception is passed to HandleExceptions.UIPolicy without changing
			// saveSuccessful, and the loop then continues with the next control.
			bool saveSuccessful = true;
			foreach (var optionControl in optionControls)
			{
				try
				{
					if (!optionControl.Save())
					{
						saveSuccessful = false;
						break;
					}
				}
				catch (Exception ex)
				{
					HandleExceptions.UIPolicy(ex);
				}
			}
			if (saveSuccessful)
			{
				CustomMessageBox.Show("Saved successful.", "Information");
			}
			else
			{
				CustomMessageBox.Show("Saved unsuccessful.", "Error");
			}
		}

		private void Cancel()
		{
			// Each exception is handled per control, so one failing control does not stop the
			// others from cancelling.
			foreach (var optionControl in optionControls)
			{
				try
				{
					optionControl.Cancel();
				}
				catch (Exception ex)
				{
					HandleExceptions.UIPolicy(ex);
				}
			}
			// This is set before the event is raised, so a closing handler triggered by that event
			// sees it and does not call Cancel again.
			changesCancelled = true;
			OnViewCloseRequested();
		}

		private void OnViewCloseRequested()
		{
			if (CloseViewRequested != null)
			{
				CloseViewRequested(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
