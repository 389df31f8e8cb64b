/*
 * Links a job to a board by their ids, with a status code and a URL.
 */
namespace Garlavik.Ats.Model
{
    public class JobJobboard
    {
        public int Id { get; set; }
        public int JobId { get; set; }
        public int BoardId { get; set; }

        public int Status { get; set; }
        public string Url { get; set; }
    }
}
