namespace BusinessObjects
{
    /// <summary>An employee of the three-tier demo pages (AddeEmployee, DeleteEmployee): number, name and salary.</summary>
    public class Employee
    {
        public int Eno { get; set; }
        public string Ename { get; set; }
        public double Salary { get; set; }
    }
}
