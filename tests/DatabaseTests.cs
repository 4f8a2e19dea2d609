/*
 * Checks the GoldenLotto Database class against a real db.sdf. Each test gets its own copy in a
 * fresh temporary folder, named by MainWindow.GLOBALDIR, and that folder is deleted afterwards.
 * The constructor creates one game and one draw that all tests share. Most calls use a new
 * Database instance, so every check reads back what an earlier call stored rather than state kept
 * in one object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GoldenLotto.Data;
using Xunit;
using static GoldenLotto.Data.Core;

namespace GoldenLotto { public class MainWindow { public static string GLOBALDIR; } }

namespace GoldenLotto.Tests
{
    public class DatabaseTests : IDisposable
    {
        readonly Database db;
        readonly Guid game;
        readonly Guid draw;

        public DatabaseTests()
        {
            // Polish culture makes dates pass through a culture-specific format on their way into
            // SQL and back.
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            // A new Guid folder per test keeps tests from sharing or clobbering each other's
            // database file.
            MainWindow.GLOBALDIR = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(MainWindow.GLOBALDIR);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "db.sdf"), Path.Combine(MainWindow.GLOBALDIR, "db.sdf"));
            db = new Database();
            game = new Database().NewGame("Lotto", "6 z 49");
            new Database().NewDraw(1, 49, 6, game);
            // The draw id is read back from the only listed game, since NewDraw returns nothing
            // here.
            draw = db.GetGames().Single().idDraw;
        }

        public void Dispose()
        {
            Directory.Delete(MainWindow.GLOBALDIR, true);
        }

        void Add(int day, MoonPhases phase, params int[] numbers)
        {
            // Every result falls in January 2024, so day alone identifies each one in the tests
            // below.
            new Database().AddResult(numbers.ToList(), game, draw, new DateTime(2024, 1, day), phase);
        }

        List<Results> All()
        {
            // The range from 2000 to the present covers every date that Add writes.
            return new Database().GetResults(new DateTime(2000, 1, 1), DateTime.Now, game);
        }

        [Fact]
        public void UserLogsInWithHisPasswordOnly()
        {
            Assert.True(db.AddUser("jan", "tajne"));
            Assert.True(new Database().login("jan", "tajne"));
            Assert.False(new Database().login("jan", "zle"));
            // Shows that an unknown user with an empty password is refused.
            Assert.False(new Database().login("nikt", ""));
        }

        [Fact]
        public void NewGameWithItsDrawIsListed()
        {
            Game g = db.GetGames().Single();
            Assert.Equal(game, g.id);
            Assert.Equal("Lotto", g.name);
            Assert.Equal("6 z 49", g.desc);
            Assert.Equal(new[] { 1, 49, 6 }, new[] { g.from, g.to, g.numbers });

            // The game is created without a draw and must still be listed.
            Guid bare = new Database().NewGame("Bez losowania", "");
            Assert.Contains(new Database().GetGames(), x => x.id == bare);
        }

        [Fact]
        public void DeletedGameIsNotListed()
        {
            db.DeleteGame(game);
            Assert.Empty(new Database().GetGames());
        }

        [Fact]
        public void DrawsAreReadByDateRange()
        {
            Add(5, MoonPhases.P, 30, 2, 17, 5, 44, 9);
            Add(10, MoonPhases.N, 1, 2, 3, 4, 5, 6);
            Add(20, MoonPhases.W, 7, 8, 9, 10, 11, 12);

            // Both bounds count: days 5 and 10 are returned, and day 20 is not.
            List<Results> res = db.GetResults(new DateTime(2024, 1, 5), new DateTime(2024, 1, 10), game);

            Assert.Equal(2, res.Count);
            Results first = res.Single(r => r.date == new DateTime(2024, 1, 5));
            // Numbers come back sorted: 30, 2, 17, 5, 44, 9 reads as 2, 5, 9, 17, 30, 44.
            Assert.Equal(new[] { 2, 5, 9, 17, 30, 44 }, first.res);
            Assert.Equal(MoonPhases.P, first.phase);
            Assert.Contains(res, r => r.date == new DateTime(2024, 1, 10) && r.phase == MoonPhases.N);
        }

        [Fact]
        public void DrawIsEditedAndDeleted()
        {
            Add(5, MoonPhases.O, 1, 2, 3, 4, 5, 6);
            Add(6, MoonPhases.O, 7, 8, 9, 10, 11, 12);
            Results r = All().Single(x => x.date.Day == 5);

            // Updating moves the day 5 result to day 7 and keeps the total at two.
            db.UpdateResult(new List<int> { 6, 5, 4, 3, 2, 40 }, game, draw, new DateTime(2024, 1, 7), MoonPhases.Z, r.id);
            Results edited = All().Single(x => x.date.Day == 7);
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 40 }, edited.res);
            Assert.Equal(MoonPhases.Z, edited.phase);
            Assert.Equal(2, All().Count);

            new Database().DeleteResult(edited.id);
            Assert.Equal(6, All().Single().date.Day);
        }

        [Fact]
        public void FirstDrawDateIsTheEarliest()
        {
            Add(20, MoonPhases.O, 1, 2, 3, 4, 5, 6);
            Add(3, MoonPhases.O, 1, 2, 3, 4, 5, 6);
            Add(11, MoonPhases.O, 1, 2, 3, 4, 5, 6);
            // Results are added out of date order, so the earliest must be found rather than the
            // first inserted.
            Assert.Equal(new DateTime(2024, 1, 3), db.GetFirstGameDateTime(game));
        }
    }
}
