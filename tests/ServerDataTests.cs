/*
 * Tests the dirty flags of PlayerData, CharacterData and ItemData: one bit per field, set by a
 * setter only when the value changes, tested with HaveFlag and cleared with RemoveFlag or
 * ClearDirtyFlag.
 */
using OBRERIX.CW.SharedLibrary;
using Xunit;

public class ServerDataTests
{
    [Fact]
    public void SettersFlagOnlyARealChange()
    {
        var player = new PlayerData();
        // The values 1, -1 and 0 below are what new objects already hold, so these assignments
        // leave them clean.
        player.UseCharacterId = 1;
        Assert.False(player.IsDirty());
        player.Money = 100;
        Assert.Equal((int)PlayerData.DirtyFlag.Money, player._flag);

        var character = new CharacterData();
        character.EquipSlot1 = -1;
        Assert.False(character.IsDirty());
        character.Exp = 5;
        Assert.Equal((int)CharacterData.DirtyFlag.Exp, character._flag);

        var item = new ItemData();
        item.Count = 0;
        Assert.False(item.IsDirty());
        item.Count = 3;
        Assert.Equal((int)ItemData.DirtyFlag.Count, item._flag);
    }

    [Fact]
    public void FlagsAreRemovedOneByOneOrCleared()
    {
        var player = new PlayerData();
        player.Money = 1;
        player.TotalMoney = 1;
        const int both = (int)(PlayerData.DirtyFlag.Money | PlayerData.DirtyFlag.TotalMoney);
        Assert.True(player.HaveFlag(both));

        player.RemoveFlag((int)PlayerData.DirtyFlag.Money);
        // HaveFlag needs every bit of the mask, so removing Money makes the pair fail.
        Assert.False(player.HaveFlag(both));
        Assert.True(player.HaveFlag((int)PlayerData.DirtyFlag.TotalMoney));

        player.ClearDirtyFlag();
        Assert.False(player.IsDirty());
    }

    [Fact]
    public void AddSkillIgnoresASkillIdItHasAlready()
    {
        var character = new CharacterData();
        character.AddSkill(7, 1);
        Assert.True(character.HaveFlag((int)CharacterData.DirtyFlag.SkillData));
        character.ClearDirtyFlag();

        // Same id: no flag, no second entry, and the level stays 1.
        character.AddSkill(7, 2);
        Assert.False(character.IsDirty());
        Assert.Single(character.SkillList);
        Assert.Equal(1, character.SkillList[0].SkillLevel);
    }

    [Fact]
    public void DeleteFlagSetsEveryFlag()
    {
        var item = new ItemData();
        item.SetFlag((int)ItemData.DirtyFlag.Delete);

        Assert.True(item.HaveFlag((int)ItemData.DirtyFlag.Delete));
        // Setting Delete makes HaveFlag true for All as well, and ClearDirtyFlag removes it.
        Assert.True(item.HaveFlag((int)ItemData.DirtyFlag.All));
        item.ClearDirtyFlag();
        Assert.False(item.HaveFlag((int)ItemData.DirtyFlag.Delete));
    }
}
