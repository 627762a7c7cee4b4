/*
 * Loads the game's data tables through MgrRefData and checks that the level table answers chapter,
 * level and ID queries consistently.
 */
using Xunit;

namespace Game.Tests
{
    public class RefDataTests
    {
        [Fact]
        public void TablesLoadThroughMgrRefDataAndAnswerTheLevelQueries()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            MgrRefData refData = new MgrRefData();
            refData.Init();
            bool loaded = false;
            // loaded is checked straight after this call, so the test expects the load to finish
            // and call back before StartLoad2 returns.
            refData.StartLoad2(() => loaded = true);

            Assert.True(loaded);
            RefLevelList levels = BaseRefDataSingleton<RefLevelList, LevelData>.Instance;
            Assert.True(levels.GetChapterCount() >= 2);
            // Looking up level 2 of chapter 1 and then fetching by its Id must give the same entry
            // back.
            Assert.Equal(levels.Get(1, 2).Id, levels.Get(levels.Get(1, 2).Id).Id);
            Assert.True(levels.GetLevelCount(1) >= 2);
        }
    }
}
