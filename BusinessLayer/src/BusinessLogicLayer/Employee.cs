using System.Data;
using BusinessLayer.Common;

namespace BusinessLogicLayer
{
    /// <summary>The three-tier demo pages' employees (table employee): add, delete, list.</summary>
    public class Employee
    {
        /// <summary>Adds the employee; gives the rows added (0 when the number is taken).</summary>
        public int AddEmployee(BusinessObjects.Employee emp)
        {
            return DBHelper.Execute("INSERT IGNORE INTO employee (eno, ename, salary) VALUES (@eno, @ename, @salary)", "@eno", emp.Eno, "@ename", emp.Ename, "@salary", emp.Salary);
        }

        /// <summary>Deletes the employee of that number; gives the rows deleted.</summary>
        public int DeleteEmployee(BusinessObjects.Employee emp)
        {
            return DBHelper.Execute("DELETE FROM employee WHERE eno = @eno", "@eno", emp.Eno);
        }

        /// <summary>Every employee, by number.</summary>
        public DataSet GetEmps()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(DBHelper.Table("SELECT eno AS Eno, ename AS Ename, salary AS Salary FROM employee ORDER BY eno"));
            return ds;
        }
    }
}
