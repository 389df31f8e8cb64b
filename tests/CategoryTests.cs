using Garlavik.Resume.NewParser.Util;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// The completion score's route: 038 BoostUtil → 016 ConvertUtil → the Parse* string methods → 002 category
    /// caches → 003 readers → the category database the build makes from 003's shipped script.
    /// </summary>
    public class CategoryTests
    {
        // Ids of the shipped category rows (003 sql/GarlavikCategory.sql, sql/GarlavikAtsCommon.sql).
        private const int Beijing = 1, Chaoyang = 101;

        [Fact]
        public void ParseAreaGivesTheCategoryIdOfACityAndOfADistrict()
        {
            Assert.Equal(Beijing, "北京".ParseArea());
            Assert.Equal(Chaoyang, "朝阳区".ParseArea());
        }
    }
}
