namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// How a salary is counted: 1 monthly, 2 hourly. Filled in code, not stored as a table.
    /// </summary>
    public class Type_Salary
    {
        public int Id { get; set; }
        public string Type_Salary_Name { get; set; }
    }
}
