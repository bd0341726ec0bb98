/*
 * Maps a table row holding an auto-numbered identity key and a points value.
 */
using System.Data.Linq.Mapping;

namespace CatchEggsClassicModel.Tables
{
    [Table]
    public class FakeEntry
    {
        /// <summary>
        /// The database generates the key, and AutoSync copies it back into the object after
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "INT NOT NULL Identity", CanBeNull = false, AutoSync = AutoSync.OnInsert)]
        public int StatisticsEntryId { get; set; }

        [Column]
        public int Points { get; set; }
    }
}
