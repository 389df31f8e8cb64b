using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Id and Name pair for an oral language grade.
    /// </summary>
    public class OralGrade
    {
        public int Id { get; set; }
        public String Name { get; set; }
    }
}
