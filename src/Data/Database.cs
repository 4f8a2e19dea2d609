/*
 * Wraps a SQL Server Compact database file (db.sdf) for games, their draws, dated number results
 * and user logins. Every public method follows the same pattern: call Connect to open the one
 * shared connection, build and run one or two commands, then close the connection before
 * returning. Because the connection is closed at the end of each call, the methods can be called
 * in any order and the next Connect reopens it. Results are stored as one comma-separated string
 * of numbers per row and turned back into sorted integer lists when read.
 */
namespace GoldenLotto.Data
{
    using System.Collections.Generic;
    using System;
    using System.Data.SqlServerCe;
    using System.Linq;
    using System.Windows;


    public class Database
    {
        /// <summary>
        /// Single connection shared by all methods; it is opened by Connect and closed by each
        /// method before it returns.
        /// </summary>
        SqlCeConnection conn;

        public Database()
        {
            // The database file path is built from MainWindow.GLOBALDIR, so that value must be set
            // before a Database is constructed.
            conn = new SqlCeConnection("Data Source=" + MainWindow.GLOBALDIR + "\\db.sdf");
        }
  
        #region "Connection"
        /// <summary>
        /// Recreates the connection if it has been cleared and opens it only when it is not already
        /// open, so calling it twice in a row is harmless.
        /// </summary>
        private void Connect()
        {
            if (conn == null)
                conn = new SqlCeConnection("Data Source=" + MainWindow.GLOBALDIR + "\\db.sdf");

            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();
        }
        #endregion

        #region "DeleteResult & DeleteGame"

        public void DeleteResult(Guid idResult)
        {
            Connect();
            string sqlstr = "delete from results where id='" + idResult.ToString() + "'";
            // The connection is already open from the first Connect, so this second call does
            // nothing.
            Connect();
            SqlCeCommand cmd = new SqlCeCommand(sqlstr, conn);
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Returns true when the stored password for the given user equals the supplied one,
        /// compared as exact, case-sensitive strings.
        /// </summary>
        public bool login(string user, string pass)
        {
            string DbPass = null;
            Connect();
            string sqlstr = "SELECT pass from users where [user]=@user";
            SqlCeCommand cmd = new SqlCeCommand(sqlstr, conn);
            cmd.Parameters.AddWithValue("@user", user ?? "");
            SqlCeDataReader reader = cmd.ExecuteReader();
            // If several rows match the user name, the password from the last row read is the one
            // compared.
            while (reader.Read())
            {
                DbPass = reader.GetString(0);
            }
            conn.Close();
            
            if (DbPass == pass)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the earliest result date for the game, or the current time if the game has no
        /// results yet.
        /// </summary>
        public DateTime GetFirstGameDateTime(Guid idGame)
        {
            Connect();
            string sql = "select [date] from [results] where id_game='" + idGame.ToString() + "' order by [date]";
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            SqlCeDataReader reader = cmd.ExecuteReader();
            DateTime date = DateTime.Now;
            while (reader.Read())
            {
                date = reader.GetDateTime(0);
                // Rows are ordered by date ascending, so the first row read is the earliest and
                // the loop stops there.
                break;
            }
            conn.Close();
            return date;
        }

        public bool AddUser(string user, string pass)
        {
            Connect();
            // The new row's key is generated here and written into the SQL text, while the user
            // name and password go in as parameters.
            Guid id = Guid.NewGuid();


            string sql = "INSERT INTO users ([id], [user], [pass]) values ('##id', @login, @pass)";
            sql = sql.Replace("##id", id.ToString());

            SqlCeCommand com = new SqlCeCommand(sql, conn);
            com.Parameters.AddWithValue("@login", user ?? "");
            com.Parameters.AddWithValue("@pass", pass ?? "");

            int rows = com.ExecuteNonQuery();

            if (rows > 0)
            {
                conn.Close();
                return true;
            }
            else
            {
                conn.Close();
                return false;
            }

        }

        public void DeleteGame(Guid id)
        {
            Connect();
            string sqlstr = "delete from games where id='" + id.ToString() + "'";
            SqlCeCommand cmd = new SqlCeCommand(sqlstr, conn);
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        #endregion

        #region "NewGame & NewDraw"

        /// <summary>
        /// Inserts a game with candel set to 1 and deleted set to 0, and returns its new id, or
        /// Guid.Empty when no row was inserted.
        /// </summary>
        public Guid NewGame(string name, string desc)
        {
            Connect();
            Guid id = Guid.NewGuid();


            string sql = "INSERT INTO games ([id], [name], [desc], [candel], [deleted]) values ('##id', @name, @desc, 1, 0)";
            sql = sql.Replace("##id", id.ToString());

            SqlCeCommand com = new SqlCeCommand(sql, conn);
            com.Parameters.AddWithValue("@name", name ?? "");
            com.Parameters.AddWithValue("@desc", desc ?? "");

            int rows = com.ExecuteNonQuery();

            if (rows > 0)
            {
                conn.Close();
                return id;
            }
            else
            {
                conn.Close();
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Stores the number range and how many numbers are drawn for a game, e.g. from 1 to 49
        /// with count 6.
        /// </summary>
        public bool NewDraw(int from, int to, int count, Guid idGame)
        {
            Connect();
            Guid id = Guid.NewGuid();


            string sql = @"INSERT INTO draws ([id], [from], [to], [count], [id_game]) 
                            values ('##id', '##from', '##to', '##count', '##game')";
            sql = sql.Replace("##id", id.ToString());
            sql = sql.Replace("##from", from.ToString());
            sql = sql.Replace("##to", to.ToString());
            sql = sql.Replace("##count", count.ToString());
            sql = sql.Replace("##game", idGame.ToString());

            SqlCeCommand com = new SqlCeCommand(sql, conn);


            SqlCeTransaction trans = conn.BeginTransaction();
            int rows = com.ExecuteNonQuery();


            if (rows > 0)
            {
                // The transaction is committed only when the insert reports at least one affected
                // row.
                trans.Commit();
                conn.Close();
                return true;
            }
            else
            {
                conn.Close();
                return false;
            }

        }
        #endregion

        #region "GetGames & GetResults"

        /// <summary>
        /// Loads every game with its draw settings in a single query.
        /// </summary>
        public List<Game> GetGames()
        {
            Connect();
            // The left join keeps games that have no draw, but a game with several draws comes
            // back once per draw.
            string sql = @"select games.id, games.name, games.[desc], draws.[from], draws.[to], draws.[count], draws.[id] as idDraw from [games]
                            left join draws on
                            draws.id_game = games.id";

            List<Game> games = new List<Game>();
            SqlCeCommand com = new SqlCeCommand(sql, conn);
            SqlCeDataReader reader = com.ExecuteReader();

            while (reader.Read())
            {
                Guid id = new Guid(reader.GetString(0));
                string name = reader.GetString(1);
                string desc = reader.GetString(2);
                // Draw columns are null for games without a draw, so they fall back to 0 and
                // idDraw to Guid.Empty.
                int from = reader.IsDBNull(3) ? 0 : reader.GetInt32(3);
                int to = reader.IsDBNull(4) ? 0 : reader.GetInt32(4);
                int count = reader.IsDBNull(5) ? 0 : reader.GetInt32(5);
                Guid idDraw = reader.IsDBNull(6) ? Guid.Empty : new Guid(reader.GetString(6));

                Game g = new Game();
                g.id = id;
                g.name = name;
                g.desc = desc;
                g.from = from;
                g.to = to;
                g.numbers = count;
                g.idDraw = idDraw;
  

                games.Add(g);
            }

            conn.Close();
            return games;
        }

        /// <summary>
        /// Reads results for one game between two dates, inclusive because of BETWEEN.
        /// </summary>
        public List<Results> GetResults(DateTime? start, DateTime? end, Guid gameId)
        {
            Connect();
            List<Results> res = new List<Results>();
            // Dates are written into the SQL with ToString, so their text format follows the
            // current culture; a null date becomes an empty string.
            string sql = @"select id, date, results, moon from results where date between '" + start.ToString() + "' and '"
                                + end.ToString() + "' and id_game='" + gameId.ToString() + "'";

            SqlCeCommand com = new SqlCeCommand(sql, conn);
            SqlCeDataReader reader = com.ExecuteReader();

            while (reader.Read())
            {
                Results r = new Results();
                r.id = new Guid(reader.GetString(0));
                r.date = reader.GetDateTime(1);
                string rs = reader.GetString(2);


                // The stored text such as "42,3,17" is split on commas and each part converted; an
                // empty or non-numeric part makes Convert.ToInt32 throw.
                string[] rss = rs.Trim().Split(new char[] { ',' });
                r.res = new List<int>();
                foreach (string s in rss)
                {
                    r.res.Add(Convert.ToInt32(s));
                }

                r.phase = Core.StringToPhase(reader.GetString(3));
                // Numbers are sorted ascending, so "42,3,17" is returned as 3, 17, 42.
                var sortedResult = r.res.OrderBy(l => l);
                r.res = sortedResult.ToList();
                res.Add(r);
            }
            conn.Close();
            return res;
        }


        /// <summary>
        /// Looks up rows for the game whose date equals the given value, with the date formatted
        /// the same way AddResult stores it.
        /// </summary>
        public bool isResultExists(DateTime? date, Guid gameId)
        {
            string sql = @"select * from results where id_game='##idgame' and date='##date'";
            sql = sql.Replace("##idgame", gameId.ToString());
            sql = sql.Replace("##date", date.ToString());

            Connect();            
            SqlCeCommand com = new SqlCeCommand(sql, conn);
            SqlCeDataReader reader = com.ExecuteReader();
            if (reader.Read())
            {
                conn.Close();
                return false;
            }
            else
            {
                 conn.Close();
                return true;
            }
           
        }
        #endregion

        #region "Add & Update Result"

        /// <summary>
        /// Inserts one result row; the numbers are joined into a comma-separated string before
        /// being placed in the SQL.
        /// </summary>
        public bool AddResult(List<int> results, Guid idGame, Guid idDraw, DateTime? date, Core.MoonPhases phase)
        {
            Connect();    
            string sql = @"INSERT INTO results (id, results, date, moon, id_game, id_draw)
                            values ('##id', '##results', '##date', '##moon', '##game', '##draw')";
            string res = "";
            foreach (int i in results)
            {
                res = res + i.ToString() + ",";
            }
            // Drops the trailing comma: [3, 17, 42] builds "3,17,42," and becomes "3,17,42". An
            // empty list leaves no comma, so LastIndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException.
            res = res.Remove(res.LastIndexOf(","));
            sql = sql.Replace("##id", Guid.NewGuid().ToString());
            sql = sql.Replace("##results", res);
            sql = sql.Replace("##date", date.ToString());
            // The moon phase is stored by its enum name, which GetResults turns back into a phase
            // with Core.StringToPhase.
            sql = sql.Replace("##moon", phase.ToString());
            sql = sql.Replace("##game", idGame.ToString());
            sql = sql.Replace("##draw", idDraw.ToString());


            SqlCeCommand com = new SqlCeCommand(sql, conn);

            SqlCeTransaction trans = conn.BeginTransaction();
            int rows = com.ExecuteNonQuery();


            if (rows > 0)
            {
                trans.Commit();
                conn.Close();
                return true;               
            }
            else
            {

                trans.Rollback();
                conn.Close();
                return false;
            }
        }


        /// <summary>
        /// Replaces a result by deleting the row with idResult and inserting a new row with a
        /// freshly generated id, so the updated result gets a new id.
        /// </summary>
        public bool UpdateResult(List<int> results, Guid idGame, Guid idDraw, DateTime? date, Core.MoonPhases phase, Guid idResult)
        {
            string delete = "DELETE FROM results WHERE id='" + idResult.ToString() + "'";

            Connect();
            string sql = @"INSERT INTO results (id, results, date, moon, id_game, id_draw)
                            values ('##id', '##results', '##date', '##moon', '##game', '##draw')";
            string res = "";
            foreach (int i in results)
            {
                res = res + i.ToString() + ",";
            }
            // Same trailing-comma removal as in AddResult, with the same exception on an empty
            // list.
            res = res.Remove(res.LastIndexOf(","));
            sql = sql.Replace("##id", Guid.NewGuid().ToString());
            sql = sql.Replace("##results", res);
            sql = sql.Replace("##date", date.ToString());
            sql = sql.Replace("##moon", phase.ToString());
            sql = sql.Replace("##game", idGame.ToString());
            sql = sql.Replace("##draw", idDraw.ToString());


            // The delete and the insert both run after the transaction is started, and Commit is
            // called only when the insert affects a row.
            SqlCeTransaction trans = conn.BeginTransaction();
            SqlCeCommand comDel = new SqlCeCommand(delete, conn);
            comDel.ExecuteNonQuery();
            SqlCeCommand com = new SqlCeCommand(sql, conn);
            int rows = com.ExecuteNonQuery();


            if (rows > 0)
            {
                trans.Commit();
                conn.Close();
                return true;

            }
            else
            {

                trans.Rollback();
                conn.Close();
                return false;
            }
        }

        #endregion
    }
}
