using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The TANESCO height limit as the administrator's height screens name it: Tanesco_Height (table tanesco_height) under this name.</summary>
    public class Zallalin_Height : Tanesco_Height
    {
        public new Zallalin_Height EditHeight(long id)
        {
            return DBHelper.One<Zallalin_Height>("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE t.sno = @key", "@key", id);
        }
    }
}
