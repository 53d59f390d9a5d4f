using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void Stage_tables_keep_good_rows_and_leave_out_short_or_non_numeric_ones()
    {
        var stages = ScriptableObject.CreateInstance<DB_B001>();
        stages.Add("1,1,5,40,5,30,1,1,0,13,0,1".Split(','));
        // A row that is too short is dropped.
        stages.Add("2,0,5".Split(','));
        // A row with a non-numeric field is dropped.
        stages.Add("3,x,5,40,5,30,1,1,0,13,0,1".Split(','));
        // This row has 11 fields and is still kept, but iBossStage stays false.
        stages.Add("4,0,5,120,5,30,2,1,0,14,1".Split(','));
        Assert.Equal(2, stages.list.Count);
        Assert.False(stages[2].iBossStage);
        // enemyHP stays a string.
        Assert.Equal((1, 5, "40", 30f, 13, true), (stages[1].storyNo, stages[1].numEnemy, stages[1].enemyHP, stages[1].timeLimit, stages[1].bossID, stages[1].iBossStage));

        var lists = ScriptableObject.CreateInstance<DB_B002>();
        // Entries are read up to the first non-number: only 4 and 5 are kept, and [1] is 5.
        lists.Add("1,4,5,x,6".Split(','));
        lists.Add("2,y".Split(','));
        Assert.Single(lists.list);
        Assert.Equal(2, lists[1].GetCount());
        Assert.Equal(5, lists[1][1]);

        var names = ScriptableObject.CreateInstance<DB_B003>();
        names.Add("1,スライム".Split(','));
        // A name row without a name is dropped.
        names.Add(new[] { "2" });
        Assert.Equal("スライム", names[1]);
        Assert.Single(names.list);
    }

    [Fact]
    public void Texts_cover_every_index_read_and_every_tutorial_ends()
    {
        Game.New();
        Game.Run("wait 0.1");
        // These counts must cover every index the game reads.
        Assert.Equal(88, Game_Main.UI_Names.list.Count);
        Assert.Equal(55, Game_Main.Dialog_text.list.Count);
        for (int r = 2; r <= 5; r++) Assert.Contains(Game_Main.g_tbl1.list, g => g.rank == r);
        for (int i = 1; i <= 8; i++)
        {
            var t = Resources.Load<DB_N6>("ScriptableObject/N6_tutorial" + i.ToString("000"));
            // A last row with flg 100 ends each tutorial.
            Assert.Equal(100, t.list[t.list.Count - 1].flg);
        }
    }
}
