using System.Linq;
using Billiards_Manage_Software.Models;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// The embedded model loads with the connection string of App.config, and every set of the
        /// context maps its class onto its dbo table, so each query of the program can be built.
        /// </summary>
        [Fact]
        public void EverySetOfTheContextMapsToItsTable()
        {
            BilliardsCEEntities data = new BilliardsCEEntities();
            foreach (var property in typeof(BilliardsCEEntities).GetProperties().Where(p => p.PropertyType.IsGenericType))
            {
                string sql = property.GetValue(data).ToString();
                Assert.Contains("FROM [dbo].[" + property.Name + "]", sql);
            }
            Assert.Contains("WHERE ([Extent1].[End_Time] IS NULL) AND (3 = [Extent1].[Id_Table])",
                data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == 3).ToString());
        }
    }
}
