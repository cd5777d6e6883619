/*
 * Plain data record for one list entry shown on the main page.
 */
namespace App2
{
    public class Student
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public string Sex { get; set; }
    }
}
