/*
 * Pairs a numeric ID with a skill name.
 */
using System;

namespace Garlavik.Portal.Model
{
    public class Skill
    {
        public int Id { get; set; }
        public String Name { get; set; }
    }
}
