using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A cargo mass range and whether it needs a document (table mass_weight).</summary>
    public class MassWeight
    {
        public long SNO { get; set; }
        public string MWeight { get; set; }
        public decimal Weight_From { get; set; }
        public decimal Weight_To { get; set; }
        public string Doc1_Required { get; set; }

        public void AddWeight(MassWeight x)
        {
            // Neither the order of the two ends nor overlap is checked here; ValidateWeight covers
            // overlap.
            DBHelper.Execute("INSERT INTO mass_weight (mweight, weight_from, weight_to, doc1_required) VALUES (@mweight, @weight_from, @weight_to, @doc1_required)", "@mweight", x.MWeight, "@weight_from", x.Weight_From, "@weight_to", x.Weight_To, "@doc1_required", x.Doc1_Required);
        }

        public void UpdateCategory(MassWeight x)
        {
            DBHelper.Execute("UPDATE mass_weight SET mweight = @mweight, weight_from = @weight_from, weight_to = @weight_to, doc1_required = @doc1_required WHERE sno = @key", "@mweight", x.MWeight, "@weight_from", x.Weight_From, "@weight_to", x.Weight_To, "@doc1_required", x.Doc1_Required, "@key", x.SNO);
        }

        public void DeleteCategory(int id)
        {
            DBHelper.Execute("DELETE FROM mass_weight WHERE sno = @key", "@key", id);
        }

        public MassWeight EMassWeight(long id)
        {
            return DBHelper.One<MassWeight>("SELECT t.sno AS `SNO`, t.mweight AS `MWeight`, t.weight_from AS `Weight_From`, t.weight_to AS `Weight_To`, t.doc1_required AS `Doc1_Required` FROM mass_weight t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetMassWeight()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.mweight AS `MWeight`, t.weight_from AS `Weight_From`, t.weight_to AS `Weight_To`, t.doc1_required AS `Doc1_Required` FROM mass_weight t WHERE 1 = 1 ORDER BY t.sno");
        }

        /// <summary>True when the range overlaps a range already set.</summary>
        public bool ValidateWeight(decimal from, decimal to)
        {
            // Two closed ranges overlap when each starts no later than the other ends. With 0 to
            // 10 set, 10 to 20 counts as overlapping (10 <= 10 and 20 >= 0), so the next range has
            // to start above 10.
            return DBHelper.Exists("SELECT sno FROM mass_weight WHERE weight_from <= @t AND weight_to >= @f", "@f", from, "@t", to);
        }

        /// <summary>The range a mass falls in, or null.</summary>
        public MassWeight CheckMassWeight(decimal mass)
        {
            // BETWEEN includes both ends; ranges kept apart by ValidateWeight give at most one
            // match, and a mass in a gap between ranges gives none.
            return DBHelper.One<MassWeight>("SELECT t.sno AS SNO, t.mweight AS MWeight, t.weight_from AS Weight_From, t.weight_to AS Weight_To, t.doc1_required AS Doc1_Required FROM mass_weight t WHERE @m BETWEEN t.weight_from AND t.weight_to", "@m", mass);
        }
    }
}
