using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Holds a hero's item and skill builds, keeps build names unique within each list, and tracks
	/// one current build of each kind whose contents are exposed as CurrentItems and CurrentSkills.
	/// </summary>
	public class Hero : AbstractHero
	{
		private ObservableCollection<ItemBuild> _itemBuilds = new ObservableCollection<ItemBuild>();
		private ObservableCollection<ItemHero> _currentItems = new ObservableCollection<ItemHero>();
		private ObservableCollection<SkillBuild> _skillBuilds = new ObservableCollection<SkillBuild>();
		private ObservableCollection<Skill> _currentSkills = new ObservableCollection<Skill>();
		/// <summary>
		/// Upper bound reported through MaxNumberOfSkills; nothing in this class enforces it when
		/// skills are added.
		/// </summary>
		private const Int32 maxNumberOfSkills = 25;

		/// <summary>
		/// Данные об авторе и комментариях, которые он оставил о герое
		/// </summary>
		private string _author;
		private string _comments;

		/// <summary>
		/// Дата последнего обновления
		/// </summary>
		private DateTime lastUpdateDate;

		/// <summary>
		/// Версия Dota, на которой был создан этот герой
		/// </summary>
		private string dotaVersion;

		/// <summary>
		/// Текущий билд предметов
		/// </summary>
		private ItemBuild currentItemBuild;

		/// <summary>
		/// Текущий билд скиллов
		/// </summary>
		private SkillBuild _currentSkillBuild;

		private String _currentItemBuildName;
		private String _currentSkillBuildName;
		private Boolean canAddNewSkill = false;		

		#region Additional properties

		/// <summary>
		/// Получает или задает версию Dota, на которой был создан данный герой
		/// </summary>
		public String DotaVersion
		{
			get
			{
				// Both null and an empty string read back as "unknown", so the stored value and
				// the returned value can differ.
				if (String.IsNullOrEmpty(dotaVersion))
					return "unknown";

				return dotaVersion;
			}
			set 
			{
				dotaVersion = value;
			}
		}

		/// <summary>
		/// Получает или задает дату последнего обновления этого героя
		/// </summary>
		public DateTime LastUpdateDate
		{
			get { return lastUpdateDate; }
			set { lastUpdateDate = value; }
		}

		/// <summary>
		/// Получает или задает автора данного героя
		/// </summary>
		public String Author
		{
			get { return this._author; }
			set
			{
				this._author = value;
				OnPropertyChanged("Author");
			}
		}

		/// <summary>
		/// Получает или задает комментарии об этом герое, оставленные автором
		/// </summary>
		public String Comments
		{
			get { return this._comments; }
			set
			{
				this._comments = value;
				OnPropertyChanged("Comments");
			}
		}

		/// <summary>
		/// Получает билды предметов героя
		/// </summary>
		public ObservableCollection<ItemBuild> ItemBuilds
		{
			get { return _itemBuilds; }
		}
	
		/// <summary>
		/// Количество билдов текущего героя
		/// </summary>
		public Int32 ItemBuildsCount
		{
			get
			{
				return _itemBuilds.Count;
			}
		}

		/// <summary>
		///  Билды текущего героя
		/// </summary>
		[XmlIgnore]
		public String[] ItemBuildsNames
		{
			get 
			{
				// Reading this property also makes the first build current, as a side effect of
				// GetItemBuildsNames.
				return GetItemBuildsNames();
			}
		}

		[XmlIgnore]
		public String CurrentItemBuildName
		{
			get
			{
				return _currentItemBuildName;
			}
			set 
			{
				// A null assignment is ignored, so the previous name and build stay current.
				if (value != null)
				{
					this._currentItemBuildName = value;
					SetCurrentItemBuild(value.ToString());
					OnPropertyChanged("CurrentItemBuildName");
				}
			}
		}

		/// <summary>
		/// Задает или получает базовый билд текущего героя
		/// </summary>
		[XmlIgnore]
		public ItemBuild CurrentItemBuild 
		{
			get { return currentItemBuild; }
			set 
			{
				if (value != null)
				{
					// SetCurrentItemBuild runs before the field is assigned, so CurrentItems
					// follows the build's name. If two builds could share a name, SingleOrDefault
					// would throw.
					SetCurrentItemBuild(value.Name);
					this.currentItemBuild = value;
				}
				else
				{
					//Clear CurrentItems and CurrentItemBuild
					_currentItems = new ObservableCollection<ItemHero>();
					this.OnPropertyChanged("CurrentItems");
					this.currentItemBuild = null;
				}

				this.OnPropertyChanged("CurrentItemBuild");
			}
		}

		/// <summary>
		/// Получает итемы из текущего билда
		/// </summary>
		[XmlIgnore]
		public IList<ItemHero> CurrentItems 
		{ 
			get {return _currentItems; } 
		}

		public ObservableCollection<SkillBuild> SkillBuilds
		{
			get { return _skillBuilds; }
		}

			[XmlIgnore]
		public SkillBuild CurrentSkillBuild
		{
			get { return _currentSkillBuild; }
			set 
			{
				if (value != null)
				{
					this._currentSkillBuild = value;
					SetCurrentSkillBuild(value.Name);
				}
				else
				{
					// As in the item case, the previously selected build's Skills collection is
					// left intact and replaced by a separate empty one.
					if (this._currentSkills != null)
						this._currentSkills.CollectionChanged -= _currentSkills_CollectionChanged;
					this._currentSkills = new ObservableCollection<Skill>();
					this.OnPropertyChanged("CurrentSkills");
					this._currentSkillBuild = null;
				}
			}
		}

		/// <summary>
		/// Получает максимальное количество скиллов, которые может изучить герой
		/// </summary>
		[XmlIgnore]
		public Int32 MaxNumberOfSkills
		{
			get { return maxNumberOfSkills; }
		}

		/// <summary>
		/// Может ли пользователь добавить новый скилл
		/// </summary>
		[XmlIgnore]
		public Boolean CanAddNewSkill 
		{ 
			get { return canAddNewSkill; }			
		}

		/// <summary>
		/// Возвращает наименования скилл-билдов для данного героя
		/// </summary>
		[XmlIgnore]
		public String[] SkillBuildsNames
		{
			get
			{
				// Reading this property makes the first skill build current, which renumbers
				// nothing but resubscribes the listener.
				return GetSkillBuildsNames();
			}
		}

		/// <summary>
		/// Задает или получает наименование текущего скилл-билда
		/// </summary>
		[XmlIgnore]
		public String CurrentSkillBuildName
		{
			get
			{
				return _currentSkillBuildName;
			}
			set 
			{
				if (value != null)
				{
					_currentSkillBuildName = value;
					SetCurrentSkillBuild(value.ToString());
					OnPropertyChanged("CurrentSkillBuildName");
				}
			}
		}

		/// <summary>
		/// Получает коллекцию скиллов текущего скилл-билда
		/// </summary>
		[XmlIgnore]
		public ObservableCollection<Skill> CurrentSkills
		{
			get { return _currentSkills; }
		}
		#endregion
		
		public Hero()
			: base()
		{
			// These handlers attach the rename checks that keep build names unique within each
			// list.
			this._itemBuilds.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_itemBuilds_CollectionChanged);
			this._skillBuilds.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_skillBuilds_CollectionChanged);
		}

		#region Methods

		/// <summary>
		/// Clears in place and raises a notice for each cleared property. The current build fields
		/// are not reset, so CurrentItemBuild and CurrentSkillBuild can still point at builds that
		/// were removed.
		/// </summary>
		public void Clear()
		{
			this._author = "";
			this._comments = "";
			this._itemBuilds.Clear();
			this._currentItems.Clear();
			this._currentItemBuildName = "";
			this._skillBuilds.Clear();
			this._currentSkills.Clear();
			this._currentSkillBuildName = "";

			OnPropertyChanged("Author");
			OnPropertyChanged("Comments");
			OnPropertyChanged("ItemBuilds");
			OnPropertyChanged("CurrentItemBuildName");
			OnPropertyChanged("SkillBuilds");
			OnPropertyChanged("CurrentSkills");
			OnPropertyChanged("CurrentItems");
			OnPropertyChanged("CurrentSkillBuildName");
		}

		public void AddNewItemBuild()
		{
			string defBuildName = "ItemBuild";
			// The suffix counts existing names that contain "ItemBuild". With ItemBuild1 and
			// ItemBuild2 present, the result is ItemBuild3. After ItemBuild1 is deleted, the count
			// is 1, so the number is raised past ItemBuild2, which is still taken.
			int number = _itemBuilds.Where(b => b.Name.Contains(defBuildName)).Count() + 1;
			while (_itemBuilds.Any(b => b.Name == defBuildName + number.ToString()))
				number++;
			defBuildName += number.ToString();
			_itemBuilds.Add(new ItemBuild() { Name = defBuildName});
		}

		public void AddNewSkillBuild()
		{
			string defBuildName = "SkillBuild";
			int number = _skillBuilds.Where(b => b.Name.Contains(defBuildName)).Count() + 1;
			while (_skillBuilds.Any(b => b.Name == defBuildName + number.ToString()))
				number++;
			defBuildName += number.ToString();
			_skillBuilds.Add(new SkillBuild() { Name = defBuildName});
		}

		/// <summary>
		/// Получает наименования билдов текущего героя и делает текущим первый из них
		/// </summary>
		/// <returns></returns>
		private string[] GetItemBuildsNames()
		{
            String[] res = (from b in _itemBuilds
                            select b.Name).ToArray();
			if (res.Length > 0)
			{
				// Goes through the property setter, so reading the names raises
				// CurrentItemBuildName and CurrentItems notifications.
				CurrentItemBuildName = res[0];
			}
			return res;
		}

		/// <summary>
		/// Получает наименования скилл-билдов текущего героя и делает текущим первый из них
		/// </summary>
		private string[] GetSkillBuildsNames()
		{
			String[] res = (from b in _skillBuilds
					select b.Name).ToArray();
			if (res.Length > 0)
			{
				CurrentSkillBuildName = res[0];
			}
			return res;
		}

		/// <summary>
		/// Устанавливает текущий билд, где имя равно name
		/// </summary>
		/// <param name="name"></param>
		private void SetCurrentItemBuild(String name)
		{
			// The field is replaced by the build's own Items collection, which is not copied.
			// Edits through CurrentItems change the build. An unknown name leaves the field null.
			_currentItems = _itemBuilds
								.Where(b => b.Name == name)
								.Select(b => b.Items)
								.SingleOrDefault();
			
			if (_currentItems != null)
				this.OnPropertyChanged("CurrentItems");
		}

		private void SetCurrentSkillBuild(String name)
		{
			// The old collection is unsubscribed first so that a build which is no longer current
			// stops renumbering levels.
			if (_currentSkills != null)
			{
				_currentSkills.CollectionChanged -= _currentSkills_CollectionChanged;
			}
			// SingleOrDefault relies on names being unique; a duplicate would throw. When no build
			// matches, the field becomes null and later reads of CurrentSkills return null.
			_currentSkills = _skillBuilds
				.Where(b => b.Name == name)
				.Select(b  => b.Skills)
				.SingleOrDefault();
			if (_currentSkills != null)
			{
				_currentSkills.CollectionChanged += _currentSkills_CollectionChanged;
				this.OnPropertyChanged("CurrentSkills");
			}
		}		

		/// <summary>
		/// Следит за добавлением скилл-билдов и подписывается на изменения их свойств
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _skillBuilds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				// Only single-item adds are handled, through NewStartingIndex. Builds that are
				// removed or replaced keep their handler.
				this._skillBuilds[e.NewStartingIndex].PropertyChanged += 
					new System.ComponentModel.PropertyChangedEventHandler(skillBuild_PropertyChanged);
			}
		}

		void _itemBuilds_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				this._itemBuilds[e.NewStartingIndex].PropertyChanged +=
					new System.ComponentModel.PropertyChangedEventHandler(itemBuild_PropertyChanged);
			}
		}

		void itemBuild_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				ItemBuild build = (ItemBuild)sender;
				// A rename that produces a duplicate is undone at once. The count includes the
				// renamed build itself, so a count greater than 1 means a clash.
				if (_itemBuilds.Where(b => b.Name == build.Name).Count() > 1)
				{
					build.RestoreOldName();
				}
			}
		}

		void skillBuild_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				SkillBuild build = (SkillBuild) sender;
				if (_skillBuilds.Where(b => b.Name == build.Name).Count() > 1)
				{
					build.RestoreOldName();
				}
			}
		}

		private void _currentSkills_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			ReNumerateSkills();
		}

		private void ReNumerateSkills()
		{
			// Levels are rewritten 1, 2, 3… in list order after any change, so inserting at the
			// front shifts every later level by one.
			int LineNumber = 1;
			foreach (Skill skill in _currentSkills)
			{
				skill.Level = (LineNumber++).ToString();
			}
		}
		#endregion
	}
}
