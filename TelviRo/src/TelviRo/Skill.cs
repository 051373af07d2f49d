/*
 * Pairs a skill name with a level, both kept as strings, and raises PropertyChanged with the
 * property's name whenever either is set, so bound views refresh. The constructors assign the
 * fields directly without notifying.
 */
using System;
using System.ComponentModel;

namespace TelviRo
{
    /// <summary>
    /// 技能数据结构
    /// </summary>
    public class Skill:INotifyPropertyChanged
    {
        private string _skillName;
        private string _skillLevel;

        public Skill()
        {
        }

        public Skill(String name, String level)
        {
            this._skillName = name;
            this._skillLevel = level;
        }

        public String SkillName
        {
            get
            {
                return this._skillName;
            }
            set
            {
                this._skillName = value;
                this.NotifyPropertyChanged("SkillName");
            }
        }

        public String SkillLevel
        {
            get
            {
                return this._skillLevel;
            }
            set
            {
                this._skillLevel = value;
                this.NotifyPropertyChanged("SkillLevel");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers before invoking, so a set with no listeners only stores the
        /// value.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

    }
}
