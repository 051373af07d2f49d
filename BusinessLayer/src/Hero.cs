/*
 * Holds a hero's build data for editing: author, comments, and observable lists of item builds and
 * skill builds. It also keeps a "current" item list and skill list, which become the list returned
 * by the selected build's Items or Skills. Selecting a build by name or by object looks it up with
 * Single, swaps the current list and raises a notification so bound views re-read it. Each added
 * build is hooked so that a rename to a name another build already has is reverted. Any change to
 * the current skill list renumbers every skill's Level from 1.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Linq;

namespace BusinessLayer
{
	public class Hero : AbstractHero
	{
		private string _author;
		private string _comments;
		private ObservableCollection<ItemBuild> _itemBuilds = new ObservableCollection<ItemBuild>();
		private ObservableCollection<SkillBuild> _skillBuilds = new ObservableCollection<SkillBuild>();
		/// <summary>
		/// Not initialised here, so Authors stays null until something assigns it; Clear leaves it
		/// alone.
		/// </summary>
		private ObservableCollection<string> _authors;
		private ObservableCollection<ItemHero> _currentItems = new ObservableCollection<ItemHero>();
		private ObservableCollection<Skill> _currentSkills = new ObservableCollection<Skill>();
		
		private string _currentItemBuildName;
		private string _currentSkillBuildName;
				
		/// <summary> Name of owner.
		/// PROPERTY </summary>
		public string Author
		{
			get
			{
				return _author;
			}
			set
			{
				_author = value;

				NotifyPropertyChanged("Author");
			}
		}

		[XmlIgnore]
		public ObservableCollection<string> Authors
		{
			get
			{
				return _authors;
			}
			set
			{
				_authors = value;

				NotifyPropertyChanged("Authors");
			}
		}
		
		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				_comments = value;

				NotifyPropertyChanged("Comments");
			}
		}
		
		public ObservableCollection<ItemBuild> ItemBuilds
		{
			get
			{
				return _itemBuilds;
			}
		}

		[XmlIgnore]
		public string[] ItemBuildsNames
		{
			get
			{
				return GetItemBuildsNames();
			}
		}

		[XmlIgnore]
		public string CurrentItemBuildName
		{
			get
			{
				return _currentItemBuildName;
			}
			set
			{
				// value must not be null, since ToString is called on it below; the name is stored
				// even when no build matches it.
				_currentItemBuildName = value;

				SetCurrentItemBuild(value.ToString());
				NotifyPropertyChanged("CurrentItemBuildName");
			}
		}

		/// <summary>
		/// Write-only, and it does not update CurrentItemBuildName, so a build picked here is not
		/// reflected in the name.
		/// </summary>
		[XmlIgnore]
		public ItemBuild CurrentItemBuild
		{
			set
			{
				// A null build throws on value.Name and ends up showing an empty item list.
				try
				{
					SetCurrentItemBuild(value.Name);
				}
				catch (NullReferenceException)
				{
					_currentItems = new ObservableCollection<ItemHero>();
					NotifyPropertyChanged("CurrentItems");
				}
			}
		}

		[XmlIgnore]
		public ObservableCollection<ItemHero> CurrentItems
		{
			get 
			{ 
				return _currentItems;
			}
		}

		public ObservableCollection<SkillBuild> SkillBuilds
		{
			get
			{
				return _skillBuilds;
			}
		}

		[XmlIgnore]
		public SkillBuild CurrentSkillBuild
		{
			set
			{
				try
				{
					SetCurrentSkillBuild(value.Name);
				}
				catch (NullReferenceException)
				{
					// The handler is detached from the old list before it is dropped, so edits to
					// that build's skills stop renumbering through this hero; removal with a new
					// delegate works because delegates compare equal by target and method.
					_currentSkills.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_currentSkills_CollectionChanged);
					_currentSkills = new ObservableCollection<Skill>();
					NotifyPropertyChanged("CurrentSkills");
				}
			}
		}

		[XmlIgnore]
		public string[] SkillBuildsNames
		{
			get
			{
				return GetSkillBuildsNames();
			}
		}

		[XmlIgnore]
		public string CurrentSkillBuildName
		{
			get
			{
				return _currentSkillBuildName;
			}
			set
			{
				// As with CurrentItemBuildName, a null value throws on ToString.
				_currentSkillBuildName = value;

				SetCurrentSkillBuild(value.ToString());
				NotifyPropertyChanged("CurrentSkillBuildName");
			}
		}

		[XmlIgnore]
		public ObservableCollection<Skill> CurrentSkills
		{
			get
			{
				return _currentSkills;
			}
		}

		public Hero()
		{
			_itemBuilds.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_itemBuilds_CollectionChanged);
			_skillBuilds.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_skillBuilds_CollectionChanged);
		}
		
		/// <summary>
		/// Fields are written directly rather than through the setters, so no build lookup runs for
		/// the empty names; the notifications at the end tell bindings to re-read.
		/// </summary>
		public void Clear()
		{
			_author = "";
			_comments = "";

			_itemBuilds.Clear();
			_currentItems.Clear();
			_currentItemBuildName = "";

			_skillBuilds.Clear();
			_currentSkills.Clear();
			_currentSkillBuildName = "";

			NotifyPropertyChanged("Author");
			NotifyPropertyChanged("Comments");
			NotifyPropertyChanged("ItemBuilds");
			NotifyPropertyChanged("CurrentItemBuildName");
			NotifyPropertyChanged("SkillBuilds");
			NotifyPropertyChanged("CurrentSkills");
			NotifyPropertyChanged("CurrentItems");
			NotifyPropertyChanged("CurrentSkillsBuildName");
		}

		public void AddNewItemBuild()
		{
			string itemBuildName = "ItemBuild";
			// Takes the lowest number not already used. With ItemBuild1 and ItemBuild2
			// already present, the new build is named ItemBuild3.
			int number = 1;
			while (_itemBuilds.Any(b => b.Name == itemBuildName + number.ToString()))
				number++;
			itemBuildName += number.ToString();

			// Adding raises _itemBuilds_CollectionChanged, which attaches the duplicate-name check
			// to the new build.
			_itemBuilds.Add(new ItemBuild { Name = itemBuildName });
		}

		public void AddNewSkillBuild()
		{
			string skillBuildName = "SkillBuild";
			int number = 1;
			// Same lowest-free-number rule as item builds; with only SkillBuild2 present, the new
			// build is SkillBuild1.
			while (_skillBuilds.Any(b => b.Name == skillBuildName + number.ToString()))
				number++;
			skillBuildName += number.ToString();

			_skillBuilds.Add(new SkillBuild { Name = skillBuildName });
		}

		private string[] GetItemBuildsNames()
		{
			// Reading ItemBuildsNames has a side effect: when any build exists, it selects the
			// first one through CurrentItemBuildName and replaces CurrentItems; with no builds the
			// selection is unchanged.
			string[] names = _itemBuilds.Select(b => b.Name).ToArray();

			if (names.Length > 0)
			{
				CurrentItemBuildName = names[0];
			}

			return names;
		}

		private string[] GetSkillBuildsNames()
		{
			string[] names = _skillBuilds.Select(b => b.Name).ToArray();

			if (names.Length > 0)
			{
				CurrentSkillBuildName = names[0];
			}

			return names;
		}

		private void SetCurrentItemBuild(string name)
		{
			try
			{
				// Single throws when no build or several builds have this name; the empty catch
				// then keeps the previous CurrentItems and raises no notification.
				_currentItems = _itemBuilds.Where(b => b.Name == name).Select(b => b.Items).Single();
				NotifyPropertyChanged("CurrentItems");
			}
			catch
			{

			}
		}

		private void SetCurrentSkillBuild(string name)
		{
			try
			{
				// The handler is detached from the outgoing list and attached to the incoming one,
				// so after a successful swap only the new list renumbers; Skills returns the
				// build's own collection, so Level is written on that build's skills.
				_currentSkills.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_currentSkills_CollectionChanged);

				_currentSkills = _skillBuilds.Where(b => b.Name == name).Select(b => b.Skills).Single();

				_currentSkills.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_currentSkills_CollectionChanged);
				NotifyPropertyChanged("CurrentSkills");
			}
			catch
			{

			}
		}

		void _skillBuilds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only Add is handled; an Add from ObservableCollection carries one item at
			// NewStartingIndex, whose PropertyChanged is hooked for the rename check.
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				_skillBuilds[e.NewStartingIndex].PropertyChanged += new PropertyChangedEventHandler(skillBuild_PropertyChanged);
			}
		}

		void _itemBuilds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				_itemBuilds[e.NewStartingIndex].PropertyChanged += new PropertyChangedEventHandler(itemBuild_PropertyChanged);
			}
		}

		void itemBuild_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Renaming ItemBuild2 to ItemBuild1 while ItemBuild1 exists gives a count of 2, so
			// RestoreOldName puts back ItemBuild2.
			if (e.PropertyName == "Name")
			{
				ItemBuild build = (ItemBuild)sender;

				if (_itemBuilds.Where(b => b.Name == build.Name).Count() > 1)
				{
					build.RestoreOldName();
				}
			}
		}

		void skillBuild_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				SkillBuild build = (SkillBuild)sender;

				// RestoreOldName sets the name back to _oldName and raises Name again, so this
				// handler runs a second time, finds the restored name on one build if names were
				// unique before, and stops.
				if (_skillBuilds.Where(b => b.Name == build.Name).Count() > 1)
				{
					build.RestoreOldName();
				}
			}
		}

		void _currentSkills_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			ReNumerateSkills();
		}

		/// <summary>
		/// Level is the 1-based position as a string: after the middle one of three skills is
		/// removed, the other two become "1" and "2".
		/// </summary>
		private void ReNumerateSkills()
		{
			int i = 1;

			foreach (Skill skill in _currentSkills)
			{
				skill.Level = (i++).ToString();
			}
		}
	}
}
