using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TablesTests
    {
        /// <summary>Points the engine at the repository's assets folder, where the tables' data is.</summary>
        static void UseAssets()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "assets", "data")))
                dir = Path.GetDirectoryName(dir);
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir, "assets"));
        }

        [Fact]
        public void SystemConfigLoadedFromItsDataFileAnswersItsLookups()
        {
            UseAssets();
            var table = (Config_t_system_config)EngineLoop.LoadAsset("data/t_system_config.u", typeof(Config_t_system_config));

            Assert.Equal("bgm_login", table.GetConfig(216).f_value);
            Assert.Null(table.GetConfig(999999));
            // A named setting is the row whose f_ClassName names it, parsed by its type.
            Assert.Equal(new uint[] { 10, 30 }, System.Array.ConvertAll(table.BubbleComboRank, r => r.combo));
            Assert.Equal(150u, table.BubbleComboRank[1].ratio);
            Assert.Equal(8, table.BubbleJudgeRange.Length);
        }

        [Fact]
        public void EveryTableDataFileLoadsAsTheTableItNames()
        {
            UseAssets();
            foreach (string file in Directory.GetFiles(Path.Combine(Application.dataPath, "data"), "t_*.u"))
            {
                UnityEngine.Object table = EngineLoop.LoadAsset("data/" + Path.GetFileName(file), typeof(UnityEngine.Object));
                Assert.True(table is ScriptableObject, file);
                // a table of rows holds them; t_game_config holds its settings as fields
                System.Reflection.FieldInfo rows = table.GetType().GetField("Array");
                Assert.True(rows == null || rows.GetValue(table) != null, file);
            }
        }

        [Fact]
        public void LevelLockListsTheFunctionsAboveTheOldLevelUpToTheNewOne()
        {
            var table = ScriptableObject.CreateInstance<Config_t_levellock>();
            table.Array = new[]
            {
                new Item_t_levellock { f_FuncID = 1, f_UnlockLevel = 5 },
                new Item_t_levellock { f_FuncID = 2, f_UnlockLevel = 6 },
                new Item_t_levellock { f_FuncID = 3, f_UnlockLevel = 8 },
            };
            var opened = new System.Collections.Generic.List<Item_t_levellock> { table.Array[2] };

            Assert.True(table.IsOpenNewFunc(5, 7, opened));
            Assert.Equal(new uint[] { 2 }, opened.ConvertAll(f => f.f_FuncID));
            Assert.False(table.IsOpenNewFunc(8, 9, opened));
            Assert.Empty(opened);
        }

        [Fact]
        public void FloorStyleTabListsTheFloorMatsAndWallStyleTabTheWallpapers()
        {
            var table = ScriptableObject.CreateInstance<Config_t_home_furniture>();
            table.Array = new[]
            {
                new Item_t_home_furniture { f_ItemID = 1, f_FurnitureType = (byte)Room.FurnitureType.FloorMat, f_FurnitureSize = "1,1" },
                new Item_t_home_furniture { f_ItemID = 2, f_FurnitureType = (byte)Room.FurnitureType.WallPaper, f_FurnitureSize = "1,1" },
            };
            var counts = new System.Collections.Generic.Dictionary<uint, int>();

            Assert.Equal(new uint[] { 1 }, table.GetFurnitureInfosByType(Room.FurnitureShow.StyleFloor, Room.FurnitureFilter.CanNotBuy, Room.FurnitureSort.Default, counts, 1, 1));
            Assert.Equal(new uint[] { 2 }, table.GetFurnitureInfosByType(Room.FurnitureShow.StyleWall, Room.FurnitureFilter.CanNotBuy, Room.FurnitureSort.Default, counts, 1, 1));
        }

        [Fact]
        public void WishPoolRaisesItsOddsOnTheListedWeekdaysWithSundayAsSeven()
        {
            var pool = new Item_t_wish_pool { f_CoverageType = 1, f_CoverageDate = "6|7", f_OpenTimePeriod = "10:00:00,12:00:00" };
            // 1 June 2024 is a Saturday, the 2nd a Sunday, the 3rd a Monday
            Func<int, int> at11 = day => (int)Common.CommonFunc.ConvertDateTimeInt(new DateTime(2024, 6, day, 11, 0, 0, DateTimeKind.Local));

            Assert.True(pool.IsInUpProbabilityTime(at11(1)));
            Assert.True(pool.IsInUpProbabilityTime(at11(2)));
            Assert.False(pool.IsInUpProbabilityTime(at11(3)));
        }
    }
}
