using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the registration screens (one row of table language_reg).</summary>
    public class Language_Reg
    {
        public string Address2 { get; set; }
        public string Cancel { get; set; }
        public string Captcha { get; set; }
        public string City { get; set; }
        public string Company_Name { get; set; }
        public string Contact_Person { get; set; }
        public string Country { get; set; }
        public string Email_ID { get; set; }
        public string Home { get; set; }
        public string Land { get; set; }
        public string Mobile { get; set; }
        public string Pobox { get; set; }
        public string Register { get; set; }
        public string Registration { get; set; }
        public string TIN { get; set; }
        public string Title { get; set; }
        public string Transporter { get; set; }
        public string Transporter_Type { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// True when the table holds any row at all; the captions themselves are not checked.
        /// </summary>
        public bool ValidateReg()
        {
            return DBHelper.Exists("SELECT sno FROM language_reg");
        }

        public Language_Reg GetRegDetails()
        {
            // Reads the row with the lowest sno, so if AddUser has run more than once the later
            // rows are never shown.
            return DBHelper.One<Language_Reg>("SELECT `address2` AS `Address2`, `cancel` AS `Cancel`, `captcha` AS `Captcha`, `city` AS `City`, `company_name` AS `Company_Name`, `contact_person` AS `Contact_Person`, `country` AS `Country`, `email_id` AS `Email_ID`, `home` AS `Home`, `land` AS `Land`, `mobile` AS `Mobile`, `pobox` AS `Pobox`, `register` AS `Register`, `registration` AS `Registration`, `tin` AS `TIN`, `title` AS `Title`, `transporter` AS `Transporter`, `transporter_type` AS `Transporter_Type`, `zip` AS `Zip` FROM language_reg ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Reg x)
        {
            // Adds a row whether or not one exists; ValidateReg tells first whether UpdateContact
            // is the call to make.
            DBHelper.Execute("INSERT INTO language_reg (`address2`, `cancel`, `captcha`, `city`, `company_name`, `contact_person`, `country`, `email_id`, `home`, `land`, `mobile`, `pobox`, `register`, `registration`, `tin`, `title`, `transporter`, `transporter_type`, `zip`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Reg x)
        {
            // There is no WHERE clause, so every row takes these values.
            DBHelper.Execute("UPDATE language_reg SET `address2` = @p0, `cancel` = @p1, `captcha` = @p2, `city` = @p3, `company_name` = @p4, `contact_person` = @p5, `country` = @p6, `email_id` = @p7, `home` = @p8, `land` = @p9, `mobile` = @p10, `pobox` = @p11, `register` = @p12, `registration` = @p13, `tin` = @p14, `title` = @p15, `transporter` = @p16, `transporter_type` = @p17, `zip` = @p18", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Reg x)
        {
            // Name and value alternate; @pN must match the Nth column in both the INSERT and the
            // UPDATE, so a new caption needs a pair here and a placeholder in both statements.
            return new object[]
            {
                "@p0", x.Address2,
                "@p1", x.Cancel,
                "@p2", x.Captcha,
                "@p3", x.City,
                "@p4", x.Company_Name,
                "@p5", x.Contact_Person,
                "@p6", x.Country,
                "@p7", x.Email_ID,
                "@p8", x.Home,
                "@p9", x.Land,
                "@p10", x.Mobile,
                "@p11", x.Pobox,
                "@p12", x.Register,
                "@p13", x.Registration,
                "@p14", x.TIN,
                "@p15", x.Title,
                "@p16", x.Transporter,
                "@p17", x.Transporter_Type,
                "@p18", x.Zip
            };
        }
    }
}
