/*
 * Maps two entity tables onto one LINQ to SQL database opened from the given connection string.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using CatchEggsClassicModel.Tables;

namespace CatchEggsClassicModel
{
    public class StatisticsContext : DataContext
    {
        /// <summary>
        /// The DataContext base fills these Table fields itself when constructed.
        /// </summary>
        public Table<StatisticsEntry> Statistics;
        public Table<FakeEntry> Fakes;

        public StatisticsContext(string connectionString) : base(connectionString)
        {}
    }
}
