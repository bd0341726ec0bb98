/*
 * Opens the isolated-storage database, creating it on first run and seeding one fake entry with
 * zero points.
 */
using System.Data.Linq;
using CatchEggsClassicModel.Tables;

namespace CatchEggsClassicModel
{
    public class StatisticsRepository
    {
        /// <summary>
        /// The isostore: prefix places the local database file in isolated storage.
        /// </summary>
        private const string ConnectionString = "Data Source=isostore:/SampleDB.sdf";

        public StatisticsContext DB;

        public StatisticsRepository()
        {
            DB = new StatisticsContext(ConnectionString);

            // Creation and seeding run only while no database exists, so the seed row is added
            // once.
            if (!DB.DatabaseExists())
            {
                DB.CreateDatabase();

                DB.Fakes.InsertOnSubmit(new FakeEntry { StatisticsEntryId = 1, Points = 0 });
                DB.SubmitChanges();
            }
        }
    }
}
