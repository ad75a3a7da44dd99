namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// Kind of a catalogue entry: 1 penalty, 2 bonus. Filled in code, not stored as a table.
    /// </summary>
    public class Type_Error_Bonus
    {
        public int Id { get; set; }
        public string Type_Name { get; set; }
    }
}
