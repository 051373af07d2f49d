using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the templates screen (one row of table language_templates).</summary>
    public class Language_Templates
    {
        public string Templates { get; set; }

        public bool ValidateTemplates()
        {
            return DBHelper.Exists("SELECT sno FROM language_templates");
        }

        public Language_Templates GetTemplates()
        {
            // The lowest sno wins if more than one row was ever added.
            return DBHelper.One<Language_Templates>("SELECT `templates` AS `Templates` FROM language_templates ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Templates x)
        {
            // Adds a row even when one exists; ValidateTemplates tells whether one does.
            DBHelper.Execute("INSERT INTO language_templates (`templates`) VALUES (@p0)",
                "@p0", x.Templates);
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Templates x)
        {
            // There is no WHERE clause, so all rows change.
            DBHelper.Execute("UPDATE language_templates SET `templates` = @p0",
                "@p0", x.Templates);
        }
    }
}
