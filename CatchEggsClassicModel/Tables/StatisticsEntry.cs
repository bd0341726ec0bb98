/*
 * Maps one statistics row: a generated identity key, a date, points and a level.
 */
using System;
using System.Data.Linq.Mapping;

namespace CatchEggsClassicModel.Tables
{
    [Table]
    public class StatisticsEntry
    {
        private int _statisticsEntryId;
        private DateTime _statisticsDate;

        /// <summary>
        /// This is an identity column. The database assigns the id on insert, and AutoSync writes
        /// it back through the setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "INT NOT NULL Identity", CanBeNull = false, AutoSync = AutoSync.OnInsert)]
        public int StatisticsEntryId
        {
            get { return _statisticsEntryId; }
            set
            {
                // Assigns only on change, so setting an equal value leaves the field untouched.
                if ((_statisticsEntryId != value))
                {
                    _statisticsEntryId = value;
                }
            }
        }

        [Column]
        public DateTime StatisticsDate
        {
            get { return _statisticsDate; }
            set
            {
                // Same change check as the id setter.
                if ((_statisticsDate != value))
                {
                    _statisticsDate = value;
                }
            }
        }

        [Column]
        public int Points { get; set; }

        [Column]
        public int Level { get; set; }
    }
}
