/*
 * Read-only result types for a leaderboard query: a table that wraps an array of rows, each row
 * holding a user ID, score, date and rank. Values are set only through the constructors.
 */
using System;

namespace DraneTro.Social
{
    public class SocialLeaderboardTable
    {
        /// <summary>
        /// Holds the array passed to the constructor as is, so whoever built it can still change
        /// its rows.
        /// </summary>
        public SocialLeaderboardTableItem[] items { get; private set; }

        public SocialLeaderboardTable(SocialLeaderboardTableItem[] items)
        {
            this.items = items;
        }
    }

    public class SocialLeaderboardTableItem
    {
        public string userID { get; private set; }
        public long score { get; private set; }
        public DateTime date { get; private set; }
        public int rank { get; private set; }

        public SocialLeaderboardTableItem(string userID, long score, DateTime date, int rank)
        {
            this.userID = userID;
            this.score = score;
            this.date = date;
            this.rank = rank;
        }
    }
}
